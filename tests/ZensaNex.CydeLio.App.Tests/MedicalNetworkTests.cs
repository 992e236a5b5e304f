/*
 * Logs in and opens the medical services menu, then checks the medical network and the contact
 * page. The network filters providers by type, specialty, state and municipality, and its search
 * narrows the list. A provider page shows its branches, links and a branch map, and the pages must
 * reopen after going back. The contact page calls and e-mails through the dialer and mail stubs.
 */
using Xunit;

namespace ZensaNex.CydeLio.App.Tests
{
    public class MedicalNetworkTests : PhoneTest
    {
        /// <summary>
        /// xUnit runs this before each fact, so every test starts on the Servicios Médicos menu as
        /// a logged-in member.
        /// </summary>
        public MedicalNetworkTests()
        {
            LogIn("ana.lopez@correo.example", "Cydelio#2026");
            Press("tap: Servicios Médicos");
        }

        [Fact]
        public void TheNetworkListsTheProvidersAsked()
        {
            Press("tap: Red Médica");
            // The pickers numbered 2 and 3 take the provider type and the specialty. The state
            // goes to the picker chosen without a number.
            Press("picker:", "Médico Especialista", 2);
            Press("picker:", "Cardiología", 3);
            Press("picker:", "Jalisco");
            Press("button: Buscar");

            // A provider row joins its name, type and specialty with " | ", and only the Jalisco
            // cardiologist may remain.
            Assert.Contains("row: Dr. Luis Herrera | Médico Especialista | Cardiología", Screen);
            Assert.DoesNotContain("Dra. Elena Vázquez", Screen);
            Assert.DoesNotContain("Dental Sonrisa", Screen);

            // Lower-case "san rafael" must match the clinic and replace the rows shown before.
            Press("search:", "san rafael");
            Assert.Contains("row: Clínica San Rafael", Screen);
            Assert.DoesNotContain("Dr. Luis Herrera", Screen);

            Press("search:", "hospital");
            Assert.Contains("No se encontraron resultados", Screen);

            // After an empty result, a search that matches again must remove the empty-result
            // message.
            Press("search:", "herrera");
            Assert.DoesNotContain("No se encontraron resultados", Screen);
            Assert.Contains("row: Dr. Luis Herrera", Screen);
        }

        [Fact]
        public void HealthProvidersInAPlaceLeaveOutAestheticsSpaAndWellness()
        {
            Press("tap: Red Médica");
            Press("picker:", "Proveedores de Salud", 2);
            Press("picker:", "Jalisco");
            Press("button: Buscar");

            Assert.Contains("row: Óptica Visión Clara", Screen);
            Assert.Contains("row: Laboratorio Clínico Vida", Screen);
            Assert.DoesNotContain("Estética Bella Piel", Screen);

            // After the logo tap the provider type must still be chosen, so only the municipality
            // is picked before searching again.
            Press("tap: logo_mm.png");
            Assert.Contains("picker: Proveedores de Salud selected", Screen);
            Press("picker:", "Zapopan", 1);
            Press("button: Buscar");
            Assert.Contains("row: Laboratorio Clínico Vida", Screen);
            Assert.DoesNotContain("Estética Bella Piel", Screen);
        }

        [Fact]
        public void AProviderShowsItsBranchesAndMapAndCloses()
        {
            Press("tap: Red Médica");
            Press("search:", "san rafael");
            Press("row: Clínica San Rafael");

            Assert.StartsWith("== PomotionDetailServices ==", Screen);
            Assert.Contains("Médico de Primer Contacto-Medicina General", Screen);
            // A branch row holds its name, its address, a Teléfonos label with both numbers and a
            // Horarios label with the hours, all joined with " | ".
            Assert.Contains("row: Clínica San Rafael Doctores | Dr. Balmis 148, Doctores | Teléfonos: | 5558002001 | 5558002002 | Horarios: | Lunes 8:00 - 20:00", Screen);
            Assert.Contains("row: Clínica San Rafael Centro", Screen);

            // The icon numbered 1 is the branch's own link. The trailing newline keeps a longer
            // link that starts the same way from passing.
            Press("tap: facebook.png", nth: 1);
            Assert.Contains("browser: https://facebook.example/sanrafaelcentro\n", Phone.Transcript);

            Press("row: Clínica San Rafael Centro");
            // The pin carries the provider's name and the Centro branch's coordinates.
            Assert.Contains("pin: Clínica San Rafael -  (19.4326, -99.1332)", Screen);

            // The same branch, then the same provider, open again after coming back.
            Assert.Null(Phone.Do("back"));
            Press("row: Clínica San Rafael Centro");
            Assert.StartsWith("== MapsPromotionDetails ==", Screen);
            Assert.Null(Phone.Do("back"));
            // The arrow goes from the provider page back to the network list, which must then
            // reopen the same provider.
            Press("tap: arrow.png");
            Assert.StartsWith("== RedPrestadoresSrviciosMedicos ==", Screen);
            Press("row: Clínica San Rafael");
            Assert.StartsWith("== PomotionDetailServices ==", Screen);
            AssertNoCrash();
        }

        [Fact]
        public void MoreInformationCallsAndWrites()
        {
            Press("tap: Más Información");
            Press("tap: Llamada Telefónica");
            Press("tap: Enviar un Correo");

            // The dialer stub writes the number and then the name, and the mail stub writes only
            // the recipient, so these lines are all that can be checked.
            Assert.Contains("call: 5500000100 Atención a Socios", Phone.Transcript);
            Assert.Contains("email: contacto@servicios.example", Phone.Transcript);
        }
    }
}
