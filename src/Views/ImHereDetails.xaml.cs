/*
 * Shows a detail page for one map pin: a fixed HTML notice in a WebView, plus the fields of the
 * service record whose coordinates equal the pin's. The constructor builds the HTML, choosing the
 * font URL by platform, stores the pin in Details, then starts LoadDetailUbicatios without
 * awaiting it. That method queries the service with the pin's latitude and longitude, parses each
 * record's coordinate text and copies a matching record into the page's labels, image and button.
 * The page's IsBusy, bound to the activity indicator's visibility, is raised while this runs and
 * lowered at the end. A tap handler closes the page by popping the modal stack.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZensaNex.CydeLio.App.Class;
using ZensaNex.CydeLio.App.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImHereDetails : ContentPage
    {
        public List<Pin> Pins { get; set; }
        public Pin Details { get; set; }
        public ImHereDetails(Pin pin)
        {
            // InitializeComponent has to run first, since it creates the named XAML elements
            // (webViewLayout, the labels, activityIndicator) that the rest of the constructor and
            // the load method use.
            InitializeComponent();

            // The WebView is built in code with a fixed height of 600 and a transparent
            // background, and is inserted into webViewLayout once its HTML is set.
            WebView webView = new WebView()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 600,
                BackgroundColor = Color.Transparent
            };

            var htmlSource = new HtmlWebViewSource(); string htmlString = "";

            // Both branches build the same notice; they differ in the URL that the @font-face rule
            // loads the font file from, which is the iOS bundle path or the Android asset path.
            if (Device.RuntimePlatform == Device.iOS)
            {
                htmlString = "<!DOCTYPE html><html> <head>" +
               "<style type = 'text/css'> @font-face{font-family: NexaRegular;" +
               "src: url('file:///fonts/NexaRegular.ttf')}</style></head>" +
               "<body  style=\"text-align: justify; " +
               "background-color: #FFFFFF;\" > " +
               "<p style=\"font-family:Nexa-Bold-Italic; font-size: 16;\">" +
               " SATISFACCIÓN GARANTIZADA</p>" +
               "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
               "En caso de que nuestros Socios Comerciales o Prestadores de Salud" +
               " no te respeten los beneficios estipulados en esta página:</p>" +
               "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
               "1.Regálanos una llamada a nuestro Centro de " +
               "Atención Telefónica con número (55) 5555-0100 dentro de los" +
               " tres días hábiles posteriores al evento.</p>" +
               "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
               "2.Envía escaneado tu ticket de consumo al correo: quejas@beneficios.example.</p>" +
               "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
               "Te daremos respuesta dentro de los tres días hábiles posteriores a" +
               " la fecha de tu reclamo. Si llega a ser procedente tu queja, ten la" +
               " seguridad de que buscaremos la forma de compensarte.</p>" +
               "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
               "¡No olvides mencionar antes de que te cobren, que cuentas con tu CydeLio!</p></body></html>";
            }
            else
            {
                htmlString = "<!DOCTYPE html><html> <head>" +
                "<style type = 'text/css'>" +
                " @font-face{font-family: NexaRegular;" +
                "src: url('file:///android_asset/fonts/NexaRegular.ttf')}</style></head>" +
                "<body  style=\"text-align: justify; background-color: #FFFFFF;\" > " +
                "<p style=\"font-family:Nexa-Bold-Italic; font-size: 16;\">" +
                " SATISFACCIÓN GARANTIZADA</p>" +
                "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
                "En caso de que nuestros Socios Comerciales o Prestadores de Salud" +
                " no te respeten los beneficios estipulados en esta página:</p>" +
                "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
                "1.Regálanos una llamada a nuestro Centro de Atención Telefónica" +
                " con número (55) 5555-0100 dentro de los tres días hábiles posteriores al evento.</p>" +
                "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
                "2.Envía escaneado tu ticket de consumo al correo: quejas@beneficios.example.</p>" +
                "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
                "Te daremos respuesta dentro de los tres días hábiles posteriores " +
                "a la fecha de tu reclamo. Si llega a ser procedente tu queja, ten la" +
                " seguridad de que buscaremos la forma de compensarte.</p>" +
                "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
                "¡No olvides mencionar antes de que te cobren, que cuentas con tu CydeLio!</p></body></html>";
            }

            // HtmlWebViewSource renders the string as inline HTML, so no page is fetched over the
            // network.
            htmlSource.Html = htmlString;
                
            webView.Source = htmlSource;
            webViewLayout.Children.Add(webView);

            // LoadDetailUbicatios reads the pin's Position, so this must be set before that call.
            Details = pin;

            // Not awaited: as an async void it runs synchronously up to its first await, which
            // sets IsBusy, and then returns here while the request continues.
            LoadDetailUbicatios();

            activityIndicator.IsRunning = true;
            activityIndicator.IsEnabled = true;
            // With the page as BindingContext, the indicator's visibility follows the page's
            // IsBusy. The load method has already raised IsBusy, so the indicator is visible from
            // the start.
            activityIndicator.BindingContext = this;
            activityIndicator.SetBinding(ActivityIndicator.IsVisibleProperty, new Binding("IsBusy"));
        }

        public async void LoadUbicationsPin(Pin pin)
        {
            MedicalServicesApiDiscountUbications MedicalServicesApi = new MedicalServicesApiDiscountUbications();
            var places = await MedicalServicesApi.getAccountUbication();

            if (places != null)
            {
                var CompanyValues = places.Where(x => x.latitud.Equals(pin.Position.Latitude) && x.longitud.Equals( pin.Position.Latitude));
            }
        }

        /// <summary>
        /// async void: the caller can't catch a failed service call, so it is reported here.
        /// </summary>
        public async void LoadDetailUbicatios()
        {
            // This runs before the first await, so IsBusy is already true while the constructor is
            // still running.
            IsBusy = true;
            MedicalServicesApiDiscountUbications MedicalServicesApi = new MedicalServicesApiDiscountUbications();
            // The service is queried by the pin's coordinates, and the loop below still matches
            // them as numbers, the record's text read in the invariant culture the service writes.
            IEnumerable<Customer> places = Enumerable.Empty<Customer>();
            try
            {
                // The `?? places` keeps the empty sequence when the service returns null.
                places = await MedicalServicesApi.getAccountUbicationByCurrentPin(this.Details.Position.Latitude, Details.Position.Longitude) ?? places;
            }
            catch (Exception)
            {
                // After the alert, execution falls through to the empty loop and the final IsBusy
                // reset, so the indicator still stops.
                await DisplayAlert("Error", "No se pudo comunicar con el servidor, intentalo más tarde.", "Aceptar");
            }

           // Every record whose coordinates match overwrites the same controls, so if several
           // match, the last one in the sequence is what the page shows.
           foreach(Customer cp in places)
            {
                // The comparison is exact double equality. For example, "19.4326" parses to
                // 19.4326 and matches only a pin latitude of exactly that value, while "19,4326"
                // fails the invariant-culture parse and the record is skipped.
                if (double.TryParse(cp.latitud, NumberStyles.Float, CultureInfo.InvariantCulture, out var latitud) && latitud == Details.Position.Latitude)
                {
                    if (double.TryParse(cp.longitud, NumberStyles.Float, CultureInfo.InvariantCulture, out var longitud) && longitud == Details.Position.Longitude)
                    {
                        // The logo address is built from the record's idEmpresa and stored on the
                        // record before it is assigned to ImageCompany.
                        cp.ImageRoute = $"https://beneficios.example/data/tmpuploads/logo_{cp.idEmpresa}.jpg";
                        labelNombreComercial.Text = cp.nombreComercial;
                        ImageCompany.Source = cp.ImageRoute;
                        labelDescuentos.Text = cp.descuento;
                        btnTipoDescuento.Text = cp.tipoDescuento;
                        // Only this exact category text shows the record's review and web page.
                        // Any other category puts "categoria-subCategoria" in the review label and
                        // hides the benefits, discount and web page labels.
                        if ((cp.categoria == "Salud y Belleza"))
                        {
                            labelResena.Text = cp.resena;

                            // SE OCULTA EL LABEL CUANDO ESTE VACIO.

                            if (labelResena.Text == "")
                            {
                                // The check only catches an empty string: a null resena does not
                                // equal "", so both labels stay visible in that case.
                                ResenaText.IsVisible = false; labelResena.IsVisible = false;
                            }

                            labelWebPage.Text = cp.webPage;
                            if(labelWebPage.Text == "")
                            {
                                // As with the review, only an empty string hides the web page
                                // label.
                                labelWebPage.IsVisible = false;
                            }
                        }
                        else
                        {
                            // For a categoria of "A" and a subCategoria of "B", the label reads
                            // "A-B". It is also made visible explicitly here.
                            labelResena.Text = cp.categoria + "-" + cp.subCategoria;
                            labelResena.IsVisible = true;
                            labelBeneficios.IsVisible = false;
                            labelDescuentos.IsVisible = false;
                            labelWebPage.IsVisible = false;
                        }

                        // Restrictions, promotion dates, state and street are filled for every
                        // matching record, whatever its category.
                        labelRestricciones.Text = cp.restriccion;
                        labelInicio.Text = cp.fechaInicioPromocion;
                        labelFin.Text = cp.fechaFinPromocion;
                        StateLabel.Text = cp.estado;
                        labelAddres.Text = cp.calle;
                        // IsBusy drops after a matching record is applied, and again after the
                        // loop, which hides the activity indicator through the IsVisible binding
                        // set in the constructor.
                        IsBusy = false;
                    }
                }
            }
            // This reset covers the cases in which nothing was applied: no match, an empty result,
            // or a failed call.
            IsBusy = false;
        }

        async void TapGestureRecognizer_Tapped_2(System.Object sender, System.EventArgs e)
        {
            // Pops the top page of the modal stack, so this page only closes correctly when it was
            // pushed modally.
            await Navigation.PopModalAsync();
        }
    }
}
