/*
 * Drives the nearby-places screens for a logged-in member and checks the map pin counts and place
 * details in the screen dump. The constructor sets the process-wide CYDELIO_GPS variable, and the
 * base class has already started the phone by then, before it logs in. Three routes are covered:
 * the general Estoy Aquí map, the benefits map and the medical map. Each asserts which places show
 * up and which don't, then opens one pin. Other tests repeat the pins under a comma-decimal
 * culture and open the map with the GPS variable cleared.
 */
using System;
using Xunit;

namespace ZensaNex.CydeLio.App.Tests
{
    /// <summary>The GPS stands in Mexico City's Roma Norte, near places of stubs/Server/data.json.</summary>
    public class NearMeTests : PhoneTest
    {
        public NearMeTests()
        {
            // The variable is set before LogIn and before any map is opened, and Dispose clears it
            // again so later tests start without it.
            Environment.SetEnvironmentVariable("CYDELIO_GPS", "19.42,-99.16");
            // LogIn fills the first two entries on the log-in page, so every test here starts from
            // the page shown after logging in.
            LogIn("ana.lopez@correo.example", "Cydelio#2026");
        }

        [Fact]
        public void EstoyAquiShowsAllPlacesNearbyAndTheirDetails()
        {
            Press("tap: Estoy Aquí");

            Assert.Contains("map: 8 pins", Screen);
            // The whole pin line is asserted, so the name, address and coordinate formatting are
            // all checked together.
            Assert.Contains("pin: Clínica San Rafael - Dr. Balmis 148, Doctores (19.4183, -99.1437)", Screen);
            Assert.DoesNotContain("Café Aroma", Screen);

            // Press finds the screen line holding this label and sends its bracketed number, which
            // taps the pin.
            Press("pin: La Cocina de Lupita");
            Assert.StartsWith("== EstoyAqui ==", Screen);
            // The trailing newline makes the name match a whole line rather than the start of a
            // longer one.
            Assert.Contains("La Cocina de Lupita\n", Screen);
            Assert.Contains("15% de descuento en el total de tu consumo.", Screen);
            Assert.Contains("Av. Álvaro Obregón 120, Roma Norte", Screen);
        }

        [Fact]
        public void BenefitsNearbyShowTheProvidersAndTheirDetails()
        {
            Press("tap: Beneficios Comerciales");
            Press("tap: Cerca de ti");

            Assert.Contains("map: 4 pins", Screen);
            Assert.DoesNotContain("Clínica San Rafael", Screen);

            Press("pin: Cinemas Luna");
            // Benefit pins open ProviderHere, while the medical pins below open ImHereDetails and
            // Estoy Aquí pins open EstoyAqui.
            Assert.StartsWith("== ProviderHere ==", Screen);
            Assert.Contains("Boleto a precio de miércoles todos los días.", Screen);
            Assert.Contains("Paseo de la Reforma 222, Juárez", Screen);
        }

        [Fact]
        public void MedicalServicesNearbyShowTheMedicalPlacesAndTheirDetails()
        {
            Press("tap: Servicios Médicos");
            Press("tap: Cerca de ti");

            Assert.Contains("map: 4 pins", Screen);
            Assert.DoesNotContain("La Cocina de Lupita", Screen);

            Press("pin: Laboratorio Clínico Vida");
            Assert.StartsWith("== ImHereDetails ==", Screen);
            Assert.Contains("40% de descuento en estudios de laboratorio.", Screen);
            Assert.Contains("Calle Córdoba 60, Roma Norte", Screen);
        }

        [Fact]
        public void WithACommaForDecimalsEveryPinStillShowsItsDetails()
        {
            // InCulture restores the previous culture in a finally block, even when an assertion
            // inside throws.
            InCulture("es-ES", () =>
            {
                Press("tap: Estoy Aquí");
                Press("pin: La Cocina de Lupita");
                Assert.Contains("15% de descuento en el total de tu consumo.", Screen);

                // Phone.Do returns null on success; going back from the detail page and then the
                // map reaches the screen that offers Beneficios Comerciales.
                Assert.Null(Phone.Do("back"));
                Assert.Null(Phone.Do("back"));
                Press("tap: Beneficios Comerciales");
                Press("tap: Cerca de ti");
                Press("pin: Cinemas Luna");
                Assert.Contains("Boleto a precio de miércoles todos los días.", Screen);

                // The benefits route is one page deeper (list, map, detail), so it takes three
                // backs.
                Assert.Null(Phone.Do("back"));
                Assert.Null(Phone.Do("back"));
                Assert.Null(Phone.Do("back"));
                Press("tap: Servicios Médicos");
                Press("tap: Cerca de ti");
                Press("pin: Laboratorio Clínico Vida");
                Assert.Contains("40% de descuento en estudios de laboratorio.", Screen);
            });
        }

        [Fact]
        public void WithTheGpsOffTheMapAsksForIt()
        {
            // It is cleared after login, so only the location is missing.
            Environment.SetEnvironmentVariable("CYDELIO_GPS", null);

            Press("tap: Estoy Aquí");

            // The warning is looked for in Phone.Transcript, while the absence of a map is checked
            // on the current Screen.
            Assert.Contains("Debes activar tu ubicación GPS.", Phone.Transcript);
            Assert.DoesNotContain("map:", Screen);
            AssertNoCrash();
        }

        public override void Dispose()
        {
            // Clearing it keeps the location from carrying into later tests.
            Environment.SetEnvironmentVariable("CYDELIO_GPS", null);
            base.Dispose();
        }
    }
}
