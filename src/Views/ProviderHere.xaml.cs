/*
 * Shows the details of one map pin and a fixed notice. The constructor stores the pin and starts
 * GetResult, which fetches all locations, finds the record whose parsed coordinates equal the
 * pin's position, and fills the page's labels and logo from it. Meanwhile the constructor adds a
 * web view with the notice HTML and ties the activity indicator's visibility to the page's IsBusy
 * flag, which GetResult sets for the length of the lookup. Tapping the close gesture pops the
 * modal page.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZensaNex.CydeLio.App.Class;
using ZensaNex.CydeLio.App.Models;
using ZensaNex.CydeLio.App.Services;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProviderHere : ContentPage
    {
        public List<Pin> Pins { get; set; }
        public Pin Details { get; set; }
        ManagerUbications ubications = new ManagerUbications();

        public ProviderHere(Pin pin)
        {
            InitializeComponent();

            // Details must be set before GetResult reads its Position.
            Details = pin;

            GetResult();


            WebView webView = new WebView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 600,
                BackgroundColor = Color.Transparent
            };
            HtmlWebViewSource htmlSource = new HtmlWebViewSource();
            string htmlString;
            // The two HTML strings differ in the font file URL, because bundled fonts are reached
            // through a different path on iOS than on the other platforms.
            if(Xamarin.Forms.Device.RuntimePlatform == "iOS")
            {
              htmlString = @"<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///fonts/NexaRegular.ttf')}</style></head><body  style=""text-align: justify; background-color: #FFFFFF;"" > <p style=""font-family:Nexa-Bold-Italic; font-size: 16;""> SATISFACCIÓN GARANTIZADA</p><p style=""font-family:NexaRegular; font-size: 14;"">En caso de que nuestros Socios Comerciales o Prestadores de Salud no te respeten los beneficios estipulados en esta página:" +
                   @"</p><p style=""font-family:NexaRegular; font-size: 14;"">1.Regálanos una llamada a nuestro Centro de Atención Telefónica con número (55) 5555-0100 dentro de los tres días hábiles posteriores al evento.</p><p style=""font-family:NexaRegular; font-size: 14;"">2.Envía escaneado tu ticket de consumo al correo: quejas@portal.example." +
                   @"</p><p style=""font-family:NexaRegular; font-size: 14;"">Te daremos respuesta dentro de los tres días hábiles posteriores a la fecha de tu reclamo. Si llega a ser procedente tu queja, ten la seguridad de que buscaremos la forma de compensarte.</p><p style=""font-family:NexaRegular; font-size: 14;"">¡No olvides mencionar antes de que te cobren, que cuentas con tu CydeLio!</p></body></html>";
            }else
            {
            htmlString = @"<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///android_asset/fonts/NexaRegular.ttf')}</style></head><body  style=""text-align: justify; background-color: #FFFFFF;"" > <p style=""font-family:Nexa-Bold-Italic; font-size: 16;""> SATISFACCIÓN GARANTIZADA</p><p style=""font-family:NexaRegular; font-size: 14;"">En caso de que nuestros Socios Comerciales o Prestadores de Salud no te respeten los beneficios estipulados en esta página:" +
             @"</p><p style=""font-family:NexaRegular; font-size: 14;"">1.Regálanos una llamada a nuestro Centro de Atención Telefónica con número (55) 5555-0100 dentro de los tres días hábiles posteriores al evento.</p><p style=""font-family:NexaRegular; font-size: 14;"">2.Envía escaneado tu ticket de consumo al correo: quejas@portal.example." +
             @"</p><p style=""font-family:NexaRegular; font-size: 14;"">Te daremos respuesta dentro de los tres días hábiles posteriores a la fecha de tu reclamo. Si llega a ser procedente tu queja, ten la seguridad de que buscaremos la forma de compensarte.</p><p style=""font-family:NexaRegular; font-size: 14;"">¡No olvides mencionar antes de que te cobren, que cuentas con tu CydeLio!</p></body></html>";
            }
            htmlSource.Html = htmlString;
            webView.Source = htmlSource;

            // webViewLayout comes from the XAML, so this must run after InitializeComponent.
            webViewLayout.Children.Add(webView);

            activityIndicator.IsRunning = true;
            activityIndicator.IsEnabled = true;
            // With the page as binding context, the "IsBusy" path resolves to the page's own
            // IsBusy. GetResult has already set it to true before its first await, so the
            // indicator starts visible and hides when the lookup sets it back to false.
            activityIndicator.BindingContext = this;
            activityIndicator.SetBinding(IsVisibleProperty, "IsBusy");


        }

        /// <summary>
        /// Fetches the discount locations and selects the records whose latitud and longitud equal
        /// the pin's position. A null result from the service skips the selection.
        /// </summary>
        public async void LoadUbicationsPin(Pin pin)
        {
            ApiDiscountUbications ubications = new ApiDiscountUbications();
            IEnumerable<DiscountUbicationModel> discount = await ubications.getAccountUbication();

            if(discount != null)
            {
                var disc = discount.Where(x => x.latitud.Equals(pin.Position.Latitude) && x.longitud.Equals(pin.Position.Longitude));
            }
        }
        async void TapGestureRecognizer_Tapped_2(System.Object sender, System.EventArgs e)
        {
           
            // Closes this page, which is expected to have been pushed modally.
            await Navigation.PopModalAsync();

        }

        /// <summary>
        /// Runs as async void from the constructor, so the page is shown before the data arrives;
        /// a failed lookup is reported here, since the caller can't catch it.
        /// </summary>
        async void GetResult()
        {
            IsBusy = true;
            GPSDetails gpsDetails = new GPSDetails();
            // Starting from an empty sequence lets the loop below run zero times when the call
            // throws, so the page still clears IsBusy.
            IEnumerable<Customer> places = Enumerable.Empty<Customer>();
            try
            {
                // The ?? keeps the empty sequence when the service returns null instead of a list.
                places = await gpsDetails.getUbications() ?? places;
            }
            catch (Exception)
            {
                // After the alert the method falls through: nothing matches and the labels keep
                // their XAML values.
                await DisplayAlert("Error", "No se pudo comunicar con el servidor, intentalo más tarde.", "Aceptar");
            }


            // The list is matched on coordinates compared as numbers: each record's latitud and
            // longitud, read as the service writes them (invariant culture), must equal the pin's
            // position, whatever the device's decimal separator or the record's digit count.
            foreach (var item in places)
            {
                // A record whose text does not parse is skipped, and the comparison is exact. For
                // example, "19.4326" parses to 19.4326 and matches a pin at 19.4326. "19,4326"
                // fails to parse under the invariant culture with NumberStyles.Float, so that
                // record never matches.
                if(double.TryParse(item.latitud, NumberStyles.Float, CultureInfo.InvariantCulture, out var latitud) && latitud == Details.Position.Latitude)
                {
                    if(double.TryParse(item.longitud, NumberStyles.Float, CultureInfo.InvariantCulture, out var longitud) && longitud == Details.Position.Longitude)
                    {

                        // The logo address is built from the record's idEmpresa and stored on the
                        // record, and the image source on the next lines is set from it.
                        item.ImageRoute = "https://portal.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg"; 

                        // If several records share the pin's coordinates, each one overwrites
                        // these fields in turn, so the last match in the list is what the page
                        // shows.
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

                        // These labels are made visible only when a record matches, so with no
                        // match they keep the visibility set in the XAML.
                        labelResena.IsVisible = true;
                        labelBeneficios.IsVisible = true;
                        labelDescuentos.IsVisible = true;
                        labelWebPage.IsVisible = true;
                    }
                }

            }
            // Reached on every path, because the only awaited call that can throw is inside the
            // try.
            IsBusy = false;

           
        }
    }
}
