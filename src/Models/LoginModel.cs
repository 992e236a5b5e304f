/*
 * Email and password pair that sqlite-net maps to a table named User.
 */
using SQLite;

namespace ZensaNex.CydeLio.App.Models
{
    [TableAttribute("User")]
    public class LoginModel
    {
        public string usr_email { get; set; }
        public string usr_password { get; set; }
    }
}
