/*
 * Row of email, card number and birth date in the ForgotPassword table that
 * DataAccessForgotPassword manages.
 */
using SQLite;

namespace ZensaNex.CydeLio.App.Models
{
    [TableAttribute("ForgotPassword")]
    class UserForgotPassword
    {
        public string Email { get; set; }
        public string cardNumber { get; set; }
        public string birthDate { get; set; }
    }
}
