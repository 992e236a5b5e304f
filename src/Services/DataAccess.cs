/*
 * Keeps saved credentials in the local SQLite Token table, using a connection from the platform's
 * ISQLite implementation. The constructor creates the table before any query runs, so each method
 * can assume the table exists.
 */
using System;
using ZensaNex.CydeLio.App.Models;
using SQLite;
using System.Linq;
using Xamarin.Forms;

namespace ZensaNex.CydeLio.App.Services
{
    class DataAccess
    {
        SQLiteConnection dbConn;

        public DataAccess()
        {
            dbConn = DependencyService.Get<SQLiteEx.ISQLite>().GetConnection();
            dbConn.CreateTable<UserTokenModel>();
        }

        /// <summary>
        /// Returns null when the table is empty.
        /// </summary>
        public UserTokenModel GetToken()
        {
            return dbConn.Query<UserTokenModel>("SELECT * FROM Token").FirstOrDefault();
        }

        public void AddToken( UserTokenModel token) 
        {
            // Clearing the table first keeps one row as long as rows are written only through this
            // method, so GetToken returns the latest one.
            DeleteToken();
            dbConn.Insert(token);
        }

        public UserTokenModel UpdateToken(UserTokenModel token)
        {
            UserTokenModel objOut = new UserTokenModel();
            // If email or password is empty, the table is left untouched and a blank
            // UserTokenModel is returned. Otherwise the UPDATE has no WHERE clause, so it rewrites
            // every row.
            if (!String.IsNullOrEmpty(token.email) && !String.IsNullOrEmpty(token.password))
            {
                objOut = dbConn.Query<UserTokenModel>("UPDATE Token SET email = ?, password = ?", token.email, token.password).FirstOrDefault();
            }
            return objOut;
      }

      public void DeleteToken()
      {
            dbConn.Query<UserTokenModel>("DELETE FROM Token");
      }
    }
}
