/*
 * Shows the details of one map pin on a page that is closed from the modal stack. It fetches the
 * customer location list, finds the record whose parsed coordinates equal the pin's, and fills the
 * page's labels, logo and discount button from it. A web view under the details renders a fixed
 * satisfaction-guarantee notice, and the path to its embedded font depends on the platform. The
 * page's IsBusy drives the activity indicator's visibility: it is set true while locations load
 * and false afterwards. A tap handler closes the page.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using ZensaNex.CydeLio.App.Class;
using ZensaNex.CydeLio.App.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EstoyAqui : ContentPage
    {
        private ManagerUbications ubications = new ManagerUbications();
        public List<Pin> Pins { get; set; }
        /// <summary>
        /// Pin whose Position selects which location record fills the page; the constructor sets it
        /// once.
        /// </summary>
        public Pin Details { get; set; }

        public EstoyAqui(Pin pin)
        {
            InitializeComponent();
            // Details is simply the pin that was passed in, and null is not guarded against:
            // LoadDetailUbicatios would throw when it reads Details.Position.
            Details = pin;
            // LoadDetailUbicatios runs before the rest of the constructor. It is async void, so the
            // labels get filled later, after its first await completes, while the page finishes
            // building.
            LoadDetailUbicatios();

            // The web view is built in code with a fixed height of 600 and a transparent
            // background, and is added to webViewLayout once its HTML is set.
            WebView webView = new WebView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 600,
                BackgroundColor = Color.Transparent,

            };

            HtmlWebViewSource htmlSource = new HtmlWebViewSource();
            string text = "";

            // Both HTML strings carry the same notice and differ in the @font-face url. On iOS it
            // points at a fonts folder; on every other platform it points at the Android asset
            // folder, so any non-iOS device gets the Android path.
            if (Device.RuntimePlatform == Device.iOS)
            {
                text = "<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///fonts/NexaRegular.ttf')}</style></head><body " +
                    " style=\"text-align: justify; background-color: #FFFFFF;\" > " +
                    " <p style=\"font-family:Nexa-Bold-Italic; font-size: 16;\"> SATISFACCIÓN GARANTIZADA</p>" +
                    "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
                    "En caso de que nuestros Socios Comerciales o Prestadores de Salud no te respeten los beneficios estipulados en esta página:" +
                    "</p>" +
                    "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
                    "1.Regálanos una llamada a nuestro Centro de Atención Telefónica con número (55) 5555-0100 dentro de los tres días hábiles posteriores al evento." +
                    "</p>" +
                     "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
                    "2.Envía escaneado tu ticket de consumo al correo: quejas@beneficios.example." +
                    "</p>" +
                     "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
                    "Te daremos respuesta dentro de los tres días hábiles posteriores a la fecha de tu reclamo. Si llega a ser procedente tu queja, ten la seguridad de que buscaremos la forma de compensarte." +
                    "</p>" +
                     "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
                    "¡No olvides mencionar antes de que te cobren, que cuentas con tu Tarjeta Beneficios!" +
                    "</p>" +
                    "</body></html>";

            }

            else
            {
                text = "<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///android_asset/fonts/NexaRegular.ttf')}</style></head><body " +
          " style=\"text-align: justify; background-color: #FFFFFF;\" > " +
          " <p style=\"font-family:Nexa-Bold-Italic; font-size: 16;\"> SATISFACCIÓN GARANTIZADA</p>" +
          "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
          "En caso de que nuestros Socios Comerciales o Prestadores de Salud no te respeten los beneficios estipulados en esta página:" +
          "</p>" +
          "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
          "1.Regálanos una llamada a nuestro Centro de Atención Telefónica con número (55) 5555-0100 dentro de los tres días hábiles posteriores al evento." +
          "</p>" +
           "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
          "2.Envía escaneado tu ticket de consumo al correo: quejas@beneficios.example." +
          "</p>" +
           "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
          "Te daremos respuesta dentro de los tres días hábiles posteriores a la fecha de tu reclamo. Si llega a ser procedente tu queja, ten la seguridad de que buscaremos la forma de compensarte." +
          "</p>" +
           "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
          "¡No olvides mencionar antes de que te cobren, que cuentas con tu Tarjeta Beneficios!" +
          "</p>" +
          "</body></html>";

            }

            htmlSource.Html = text;

            webView.Source = htmlSource;

            webViewLayout.Children.Add(webView);

            // The indicator starts running here, before any binding exists, so whether it shows is
            // left wholly to the IsVisible binding below.
            activityIndicator.IsRunning = true;
            activityIndicator.IsEnabled = true;
            // The indicator binds to this page's IsBusy, which LoadDetailUbicatios sets. The XAML
            // IsRunning binding has no BindingContext until this line.
            activityIndicator.BindingContext = this;
            // Binding IsVisible to IsBusy hides the indicator when LoadDetailUbicatios clears
            // IsBusy, while IsRunning stays true from the lines above.
            activityIndicator.SetBinding(IsVisibleProperty, "IsBusy");

        }
        /// <summary>
        /// Awaits the account locations from the discount service and, only when the result is not
        /// null, filters it with Equals to records whose latitud and longitud equal the pin's
        /// coordinates.
        /// </summary>
        public async void LoadUbicationsPin(Pin pin)
        {
            var apiDiscountUbications = new Services.ApiDiscountUbications();
            var ValoresClientes = await apiDiscountUbications.getAccountUbication();

            if (ValoresClientes != null)
            {
                var cliente = ValoresClientes.Where(x => x.latitud.Equals(pin.Position.Latitude) && x.longitud.Equals(pin.Position.Longitude));
            }

        }
        /// <summary>
        /// The tap pops the top page of the modal stack, so this page has to be shown modally for
        /// the tap to return to the page beneath it.
        /// </summary>
        private async void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
        {

            await Navigation.PopModalAsync();

        }

        /// <summary>
        /// Loads all locations, picks the ones matching Details and writes their fields into the
        /// page's controls; IsBusy brackets the whole load for the indicator.
        /// </summary>
        private async void LoadDetailUbicatios()
        {
            IsBusy = true;
            GPSDetails gPSDetails = new GPSDetails();

            // places starts empty, so a thrown request, or a null result through the ?? below,
            // leaves the loop with nothing to do instead of failing.
            IEnumerable<Customer> places = Enumerable.Empty<Customer>();
            try
            {
                places = await gPSDetails.getUbications() ?? places;
            }
            catch (Exception)
            {
                // After the alert the method goes on to the loop with the empty list and clears
                // IsBusy, so a failed request leaves every control as the XAML set it.
                await DisplayAlert("Error", "No se pudo comunicar con el servidor, intentalo más tarde.", "Aceptar");
            }
            foreach (var item in places)
            {
                // Matching compares numbers: the record's latitud, read as the service writes it
                // (invariant culture), against the pin position, so neither the device's decimal
                // separator nor the record's digit count keeps a record from matching.
                if (double.TryParse(item.latitud, NumberStyles.Float, CultureInfo.InvariantCulture, out var latitud) && latitud == Details.Position.Latitude)
                {
                    // For example, a record with latitud "19.4326" and longitud "-99.1332" parses
                    // to 19.4326 and -99.1332 and matches a pin at exactly those coordinates. A
                    // record whose longitud fails to parse is skipped even when its latitud
                    // matches. When several records match, each overwrites the controls in turn
                    // and the last one stays shown.
                    if (double.TryParse(item.longitud, NumberStyles.Float, CultureInfo.InvariantCulture, out var longitud) && longitud == Details.Position.Longitude)
                    {



                        // The logo address is built from idEmpresa and stored on the record before
                        // ImageCompany's source is set from it.
                        item.ImageRoute = "https://beneficios.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";


                        labelNombreComercial.Text = item.nombreComercial;
                        ImageCompany.Source = item.ImageRoute;
                        labelDescuentos.Text = item.descuento;
                        btnTipoDescuento.Text = item.tipoDescuento;
                        labelResena.Text = item.resena;
                        labelRestricciones.Text = item.restriccion;
                        labelInicio.Text = item.fechaInicioPromocion;
                        labelFin.Text = item.fechaFinPromocion;
                        labelWebPage.Text = item.webPage;
                        labelAddres.Text = item.calle;
                        // Visibility depends on provider type: "proveedor" shows the review,
                        // benefits, discounts and web page. A type other than "proveedor" or
                        // "medico" leaves those four controls' visibility unchanged.
                        if (item.tipoProveedor == "proveedor")
                        {
                            labelResena.IsVisible = true;
                            labelBeneficios.IsVisible = true;
                            labelDescuentos.IsVisible = true;
                            labelWebPage.IsVisible = true;
                        }
                        else if (item.tipoProveedor == "medico")
                        {
                            // A "medico" in "Salud y Belleza" gets the same full view as a
                            // "proveedor"; every other "medico" takes the branch below.
                            if (item.categoria == "Salud y Belleza")
                            {
                                labelResena.IsVisible = true;
                                labelBeneficios.IsVisible = true;
                                labelDescuentos.IsVisible = true;
                                labelWebPage.IsVisible = true;
                            }
                            else
                            {
                                // For these records the review label shows category and
                                // subcategory joined by a hyphen: "Dental" and "Ortodoncia" give
                                // "Dental-Ortodoncia". Benefits, discounts and web page are
                                // hidden.
                                labelResena.Text = item.categoria + "-" + item.subCategoria;
                                labelResena.IsVisible = true;
                                labelBeneficios.IsVisible = false;
                                labelDescuentos.IsVisible = false;
                                labelWebPage.IsVisible = false;

                            }
                        }
                        // IsBusy is cleared at a match, and again after the loop, so the
                        // indicator also stops when no record matches or the lookup failed.
                        IsBusy = false;
                    }
                }


            }
            IsBusy = false;

        }
    }

}
