/*
 * Holds an email and password pair; the two-argument constructor fills both, and the empty
 * constructor leaves them null.
 */
namespace ZensaNex.CydeLio.App.Models
{
    class ApiParameter
    {
        
        public string usr_email { get; set; }
        public string usr_password { get; set; }




        public ApiParameter() { }

        public ApiParameter( string usr_email, string usr_password)
        {
            this.usr_email = usr_email;
            this.usr_password = usr_password;
        }
    }

  }
