/*
 * Runs without logging in and checks three things. The app must open on the log-in page. Activate
 * must open the activation page in the browser stub. A password with no e-mail must leave a
 * required-field message without crashing.
 */
using Xunit;

namespace ZensaNex.CydeLio.App.Tests
{
    public class LogInPageTests : PhoneTest
    {
        [Fact]
        public void TheAppOpensOnTheLogInPage()
        {
            Assert.StartsWith("== MainPage ==", Screen);
            Assert.Contains("button: Entrar", Screen);
        }

        [Fact]
        public void RegisterOpensTheActivationPageInTheBrowser()
        {
            Press("button: Activate");

            Assert.Contains("browser: https://members.example/activacion.html", Phone.Transcript);
        }

        [Fact]
        public void AnEmptyEmailIsRequired()
        {
            Press("entry: (Contraseña)", "Secreta1!");
            Press("button: Entrar");

            Assert.Contains("Campo requerido", Screen);
            AssertNoCrash();
        }
    }
}
