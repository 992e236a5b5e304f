/*
 * Holds an email, a card number, a birth date and a status flag as plain settable properties. It
 * performs no requests.
 */
using System.Net.Http;

namespace ZensaNex.CydeLio.App.Services
{
    class ApiPassword
    {
        public bool Status
        {
            get;
            set;
        }
        public string Email
        {
            get;
            set;
        }

        public string CardNumber
        {
            get;
            set;
        }

        public string BirthDate
        {
            get;
            set;
        }
    }
}
