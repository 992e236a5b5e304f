/*
 * Logs in as a stored member and checks two detail pages. The roadside assistance page must show
 * its text, dial the club through the dialer stub and return to the list from its header. The
 * accident insurance page must open one of its documents in the browser stub and dial its own
 * number.
 */
using Xunit;

namespace ZensaNex.CydeLio.App.Tests
{
    public class AssistanceAndInsuranceTests : PhoneTest
    {
        /// <summary>
        /// xUnit builds a new instance for each fact, so every test here starts logged in as this
        /// member.
        /// </summary>
        public AssistanceAndInsuranceTests() => LogIn("ana.lopez@correo.example", "Cydelio#2026");

        [Fact]
        public void AnAssistancePageShowsItsTextAndCalls()
        {
            Press("tap: Asistencias");
            Press("tap: Vial");

            Assert.StartsWith("== AsistenciaVial ==", Screen);
            Assert.Contains("web: Se brindará la asesoría ilimitada", Screen);
            Assert.Contains("Cambio de llanta", Screen);

            Press("button: Llamar");
            Assert.Contains("call: 5550100000 CydeLio", Phone.Transcript);

            Press("tap: Asistencia Vial");
            Assert.StartsWith("== Asistencias ==", Screen);
        }

        [Fact]
        public void AnInsurancePageOpensItsDocumentsAndCalls()
        {
            Press("tap: Seguros");
            Press("tap: Gastos Médicos por Accidente");

            Assert.StartsWith("== GastosMedicos ==", Screen);
            Assert.Contains("Pan American", Screen);

            Press("tap: 2. Informe Médico");
            // The space and the accented é in the document's name reach the browser
            // percent-encoded as UTF-8: %20 for the space and %C3%A9 for é.
            Assert.Contains("browser: https://club-portal.example/data/tmpuploads/seguros/Informe%20M%C3%A9dico.pdf", Phone.Transcript);

            Press("button: Llamar");
            Assert.Contains("call: 5500000000 CydeLio", Phone.Transcript);
        }
    }
}
