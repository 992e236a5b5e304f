/*
 * Shape of the token reply that ApiService.CreateToken deserializes; every field is kept as a
 * string, including expires_in.
 */
namespace ZensaNex.CydeLio.App.Models
{
    public class UserToken
    {
        public string access_token { get; set; }

        public string token_type { get; set; }

        public string expires_in { get; set; }

        public string userName { get; set; }
        public string issued { get; set; }

        public string expires { get; set; }

    }
}
