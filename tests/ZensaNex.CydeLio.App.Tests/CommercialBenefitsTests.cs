/*
 * Logs in and opens the commercial benefits menu, then checks several of its pages. The explore
 * page filters companies by state, municipality and category, and its search narrows the list
 * further. A company page shows its branches, social links and a branch map, and pages must open
 * again after going back. The promotions carousel and the code scanner, reached from two pages,
 * are checked as well.
 */
using Xunit;

namespace ZensaNex.CydeLio.App.Tests
{
    public class CommercialBenefitsTests : PhoneTest
    {
        /// <summary>
        /// xUnit runs this before each fact, so every test starts on the Beneficios Comerciales
        /// menu as a logged-in member.
        /// </summary>
        public CommercialBenefitsTests()
        {
            LogIn("ana.lopez@correo.example", "Cydelio#2026");
            Press("tap: Beneficios Comerciales");
        }

        /// <summary>
        /// The state goes to the picker chosen without a number and the category to the one
        /// numbered 2. Buscar then runs the search, so callers start on the result list.
        /// </summary>
        void Explore(string state, string category)
        {
            Press("tap: Explorar");
            Press("picker:", state);
            Press("picker:", category, 2);
            Press("button: Buscar");
        }

        [Fact]
        public void ExploringByCategoryAndStateListsJustThoseCompanies()
        {
            Explore("Ciudad de México", "Alimentos y Bebidas");

            Assert.Contains("row: La Cocina de Lupita", Screen);
            Assert.Contains("row: Café Aroma", Screen);
            // These two companies are listed under other states in the next fact (Jalisco and
            // Nuevo León), so the state filter must leave them out.
            Assert.DoesNotContain("Cinemas Luna", Screen);
            Assert.DoesNotContain("Gimnasio Fuerza Total", Screen);

            // Lower-case "aroma" must still match Café Aroma and drop the other rows, so the
            // search ignores case.
            Press("search:", "aroma");
            Assert.Contains("row: Café Aroma", Screen);
            Assert.DoesNotContain("La Cocina de Lupita", Screen);

            // A term that matches no row must show the empty-result message instead of an empty
            // list.
            Press("search:", "zapatería");
            Assert.Contains("No se encontraron resultados", Screen);

            // A company opens again after coming back.
            Press("search:", "aroma");
            Press("row: Café Aroma");
            Assert.Null(Phone.Do("back"));
            Press("row: Café Aroma");
            Assert.StartsWith("== PromotionsDetails ==", Screen);
        }

        [Fact]
        public void AStateAloneOrWithAMunicipalityNarrowsTheList()
        {
            Press("tap: Explorar");
            Press("picker:", "Nuevo León");
            Press("button: Buscar");
            Assert.Contains("row: Taller Hermanos Díaz", Screen);
            Assert.Contains("row: Gimnasio Fuerza Total", Screen);
            Assert.DoesNotContain("Café Aroma", Screen);

            // The logo tap returns to the filters. There Jalisco with Zapopan must show only that
            // place's company and leave out the Ciudad de México and Nuevo León ones seen before.
            Press("tap: logo_bb.png");
            Press("picker:", "Jalisco");
            Press("picker:", "Zapopan", 1);
            Press("button: Buscar");
            Assert.Contains("row: Cinemas Luna", Screen);
            Assert.DoesNotContain("La Cocina de Lupita", Screen);
            Assert.DoesNotContain("Gimnasio Fuerza Total", Screen);
        }

        [Fact]
        public void ACompanyShowsItsBranchesLinksAndMap()
        {
            Explore("Ciudad de México", "Alimentos y Bebidas");
            Press("row: Café Aroma");

            Assert.StartsWith("== PromotionsDetails ==", Screen);
            // A branch row joins the branch name and its street with " | ".
            Assert.Contains("row: Café Aroma Coyoacán Centro | Jardín Centenario 8", Screen);
            Assert.Contains("row: Café Aroma Viveros", Screen);
            Assert.Contains("Domingo 8:00 - 20:00", Screen);

            Press("tap: instagram.png");
            // The trailing newline marks the end of the transcript line. Without it, the branch's
            // longer link, which starts with the same text, would also pass this check.
            Assert.Contains("browser: https://instagram.example/cafearoma\n", Phone.Transcript);
            // A branch with a link of its own opens that one.
            Press("tap: instagram.png", nth: 1);
            Assert.Contains("browser: https://instagram.example/cafearomaviveros\n", Phone.Transcript);

            Press("row: Café Aroma Viveros");
            Assert.StartsWith("== MapsPromotionDetails ==", Screen);
            // The pin is labelled with the company name, not the branch name, and placed at the
            // branch's coordinates.
            Assert.Contains("pin: Café Aroma -  (19.354, -99.175)", Screen);

            // The same branch opens again after coming back.
            Assert.Null(Phone.Do("back"));
            Press("row: Café Aroma Viveros");
            Assert.StartsWith("== MapsPromotionDetails ==", Screen);
        }

        [Fact]
        public void ABranchMapReadsItsCoordinatesWithACommaForDecimals()
        {
            InCulture("es-ES", () =>
            {
                Explore("Ciudad de México", "Alimentos y Bebidas");
                Press("row: Café Aroma");
                Press("row: Café Aroma Viveros");
                // Under es-ES the decimals print with a comma, yet the digits must equal the
                // 19.354, -99.175 of the previous fact. So the coordinates must not be misread in
                // this culture.
                Assert.Contains("pin: Café Aroma -  (19,354, -99,175)", Screen);
            });
        }

        [Fact]
        public void PromotionsShowTheCarousel()
        {
            Press("tap: Promociones");

            Assert.StartsWith("== CarouselPagePromotions ==", Screen);
            // The carousel must show this promotion image by its full URL.
            Assert.Contains("image: https://promo-portal.example/data/tmpuploads/promociones/promocion_13.jpg", Screen);
        }

        [Fact]
        public void ScanningShowsTheCodeFromBothPages()
        {
            Press("tap: Escanear");
            // After the scan, the alert must report the code type as QR_CODE along with its text,
            // and the app must be back on the Beneficios menu.
            Assert.Null(Phone.Do("scan CYDELIO-4242"));

            Assert.Contains("alert: El tipo de código es : QR_CODE / El texto es : CYDELIO-4242 [OK]", Phone.Transcript);
            Assert.StartsWith("== Beneficios ==", Screen);

            // The same scan from the Puntos y Recompensas page must return to that page rather
            // than to the menu.
            Press("tap: Beneficios Comerciales");
            Press("tap: Puntos y Recompensas");
            Press("tap: Escanear");
            Assert.Null(Phone.Do("scan SOCIO-777"));
            Assert.Contains("alert: El tipo de código es : QR_CODE / El texto es : SOCIO-777 [OK]", Phone.Transcript);
            Assert.StartsWith("== PuntosRecompensa ==", Screen);
        }
    }
}
