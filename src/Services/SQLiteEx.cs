/*
 * Holds the nested ISQLite contract that the DataAccess classes resolve through DependencyService.
 */
using SQLite;

namespace ZensaNex.CydeLio.App.Services
{
    class SQLiteEx
    {
        public interface ISQLite
        {
            SQLiteConnection GetConnection();
        }
    }

}
