/*
 * Stores forgot-password details in the local ForgotPassword table through the shared ISQLite
 * connection, mirroring DataAccess. The constructor creates the table first, so each later query
 * can rely on it existing.
 */
using System;
using ZensaNex.CydeLio.App.Models;
using SQLite;
using System.Linq;
using Xamarin.Forms;

namespace ZensaNex.CydeLio.App.Services
{
    class DataAccessForgotPassword
    {
        SQLiteConnection dbConn;

        public DataAccessForgotPassword()
        {
            dbConn = DependencyService.Get<SQLiteEx.ISQLite>().GetConnection();
            dbConn.CreateTable<UserForgotPassword>();
        }

        public UserForgotPassword GetToken()
        {
            return dbConn.Query<UserForgotPassword>("SELECT * FROM ForgotPassword").FirstOrDefault();
        }

        public void AddToken(UserForgotPassword token)
        {
            // Deleting before inserting keeps a single row when writes go through here, so
            // GetToken's first row is the latest one.
            DeleteToken();
            dbConn.Insert(token);
        }

        public UserForgotPassword UpdateToken(UserForgotPassword token)
        {
            UserForgotPassword objOut = new UserForgotPassword();
            // All three fields must be non-empty before the table is touched; otherwise a blank
            // UserForgotPassword is returned. The UPDATE has no WHERE clause and so rewrites every
            // row.
            if (!String.IsNullOrEmpty(token.Email) && !String.IsNullOrEmpty(token.cardNumber) && !String.IsNullOrEmpty(token.birthDate))
            {
                objOut = dbConn.Query<UserForgotPassword>("UPDATE ForgotPassword SET email = ?, cardNumber = ?, birthDate = ?", token.Email, token.cardNumber, token.birthDate).FirstOrDefault();
            }
            return objOut;
        }

        public void DeleteToken()
        {
            dbConn.Query<UserForgotPassword>("DELETE FROM ForgotPassword");
        }
    }
}
