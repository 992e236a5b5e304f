/*
 * Row in the Token table that DataAccess reads and writes.
 */
using SQLite;

namespace ZensaNex.CydeLio.App.Models
{
    [TableAttribute("Token")]
    class UserTokenModel
    {
        public string email { get; set; }
        public string password { get; set; }
        public string nombres { get; set; }
        public string numeroSerie { get; set; }
    }
}
