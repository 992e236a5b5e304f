namespace ZensaNex.CydeLio.App.Models
{
    /// <summary>
    /// Each instance becomes one Email=…&amp;CardNumber=…&amp;BirthDate=…&amp; segment, its values
    /// URL-encoded, in ApiService's query string.
    /// </summary>
    class ApiParameterPassword
    {

        public string Email { get; set; }
        public string CardNumber { get; set; }
        public string BirthDate { get; set; }




        public ApiParameterPassword() { }

        public ApiParameterPassword( string Email, string CardNumber, string BirthDate)
        {
            this.Email = Email;
            this.CardNumber = CardNumber;
            this.BirthDate = BirthDate;
        }
    }

  }
