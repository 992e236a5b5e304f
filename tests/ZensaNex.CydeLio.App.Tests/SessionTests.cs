/*
 * Checks logging in and out against both the screen and the app's local SQLite database in the
 * phone's storage. StoredSessions counts the rows of the Token table in the database file under
 * Storage/Documents. The tests expect one row after a login, and no row only after the logout is
 * confirmed.
 */
using System.IO;
using SQLite;
using Xunit;

namespace ZensaNex.CydeLio.App.Tests
{
    public class SessionTests : PhoneTest
    {
        int StoredSessions()
        {
            // A new connection is opened on each call and disposed by using, so the test doesn't
            // keep the file open.
            using var db = new SQLiteConnection(Path.Combine(Storage, "Documents", "LocalDBCydeLioV01.db3"));
            return db.ExecuteScalar<int>("SELECT count(*) FROM Token");
        }

        [Fact]
        public void AMemberLogsInToTheMenu()
        {
            LogIn("jorge.ramirez@correo.example", "Beneficio$77");

            Assert.StartsWith("== AppMenu ==", Screen);
            Assert.Contains("¡Bienvenid@ Jorge Ramírez!", Screen);
            Assert.Contains("Socio: CL-000456", Screen);
            Assert.Equal(1, StoredSessions());
        }

        [Fact]
        public void AWrongPasswordStaysOnTheLogInPage()
        {
            // The password differs from the right one only in its last character.
            LogIn("jorge.ramirez@correo.example", "Beneficio$78");

            Assert.StartsWith("== MainPage ==", Screen);
            Assert.Contains("Usuario y/o contraseña incorrecta", Screen);
            AssertNoCrash();
        }

        [Fact]
        public void LogOutAsksFirstAndForgetsTheSession()
        {
            LogIn("ana.lopez@correo.example", "Cydelio#2026");

            Press("button: Cerrar Sesión");
            Assert.Contains("alert: Cerrar Sesión", Screen);
            // "n" answers no to the confirmation, so the session row must stay.
            Assert.Null(Phone.Do("n"));
            Assert.StartsWith("== AppMenu ==", Screen);
            Assert.Equal(1, StoredSessions());

            Press("button: Cerrar Sesión");
            // "y" confirms, and the Token row is removed along with the return to the log-in page.
            Assert.Null(Phone.Do("y"));
            Assert.StartsWith("== MainPage ==", Screen);
            Assert.Equal(0, StoredSessions());
        }
    }
}
