using System;
using System.IO;
using ZensaNex.CydeLio.App.Services;
using SQLite;
using Xamarin.Forms;

[assembly: Dependency(typeof(SqliteService))]
namespace ZensaNex.CydeLio.App.Services
{
    /// <summary>
    /// Registered by the assembly attribute above so DependencyService.Get&lt;ISQLite&gt; resolves
    /// it.
    /// </summary>
    public class SqliteService : SQLiteEx.ISQLite
    {
        public SqliteService()
        {
        }

        /// <summary>
        /// Each call opens a new connection to the same file in the documents folder.
        /// </summary>
        public SQLiteConnection GetConnection()
        {
            var sqliteFilename = "LocalDBCydeLioV01.db3";
            var documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            var path = Path.Combine(documentsPath, sqliteFilename);
            if (!File.Exists(path))
            {
                // The stream returned by File.Create is disposed at the end of this block, so
                // the file handle is closed before the connection opens the file.
                using var s = File.Create(path);
            }

            return new SQLiteConnection(path, true);
        }
    }
}
