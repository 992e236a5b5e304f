/*
 * Shows one business's promotion details. The constructor builds a WebView with a fixed guarantee
 * notice, fills the labels from the given Customer, and starts an asynchronous load of the
 * business's branches into the list. The page's IsBusy flag drives the activity indicator, so the
 * load and the row-selection handler raise it before their awaits and clear it after. Selecting a
 * branch opens a modal map page for it, and tapping a social icon opens that branch's link in the
 * browser.
 */
using ZensaNex.CydeLio.App.Class;
using ZensaNex.CydeLio.App.Models;
using ZensaNex.CydeLio.App.Services;
using Plugin.Share;
using Plugin.Share.Abstractions;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PomotionDetailServices : ContentPage
    {
        /// <summary>
        /// Holds the Customer passed to the constructor; LoadDetailUbicatios reads its idEmpresa
        /// and estado to request the schedules.
        /// </summary>
        public Customer Details { get; set; }

        public PomotionDetailServices(Customer modelDetails)
        {
            InitializeComponent();
            // The WebView is created in code rather than XAML and added to webViewLayout below;
            // its fixed 600 height request sets the space given to the notice.
            WebView webview = new WebView();
            webview.HorizontalOptions = LayoutOptions.FillAndExpand;
            webview.HeightRequest = 600;
            webview.BackgroundColor = Color.Transparent;
            var source = new HtmlWebViewSource();
            string htmlSource = "";

            // The two HTML strings differ only in the font file URL: iOS uses a plain file path,
            // while every other platform, Android included, uses the android_asset path.
            if (Device.RuntimePlatform == "iOS")
            {
                htmlSource = "<!DOCTYPE html>" +
                                "<html> " +
                                "<head>" +
                                    "<style type = 'text/css'> " +
                                        "@font-face" +
                                        "{font-family: NexaRegular;" +
                                        "src: url('file:///fonts/NexaRegular.ttf')}" +
                                    "</style>" +
                                "</head>" +
                                 "<body  style=\"text-align: justify; background-color: #FFFFFF;\" > " +
                                        "<p style=\"font-family:Nexa-Bold-Italic; font-size: 16;\"> " +
                                        "SATISFACCIÓN GARANTIZADA" +
                                        "</p>" +
                                        "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
                                            "En caso de que nuestros Socios Comerciales o Prestadores de Salud no te respeten los beneficios estipulados en esta página:" +
                                        "</p>" +
                                        "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
                                            "1.Regálanos una llamada a nuestro Centro de Atención Telefónica con número (55) 5550-0100 dentro de los tres días hábiles posteriores al evento." +
                                        "</p>" +
                                        "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
                                            "2.Envía escaneado tu ticket de consumo al correo: quejas@soporte.example." +
                                        "</p>" +
                                        "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
                                            "Te daremos respuesta dentro de los tres días hábiles posteriores a la fecha de tu reclamo. Si llega a ser procedente tu queja, " +
                                            "ten la seguridad de que buscaremos la forma de compensarte." +
                                        "</p>" +
                                        "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
                                           "¡No olvides mencionar antes de que te cobren, que cuentas con tu CydeLio!" +
                                        "</p>" +
                                "</body></html>";
            }
            else
            {
                htmlSource = "<!DOCTYPE html>" +
                                "<html> " +
                                "<head>" +
                                    "<style type = 'text/css'> " +
                                        "@font-face" +
                                        "{font-family: NexaRegular;" +
                                        "src: url('file:///android_asset/fonts/NexaRegular.ttf')}" +
                                    "</style>" +
                                "</head>" +
                                 "<body  style=\"text-align: justify; background-color: #FFFFFF;\" > " +
                                        "<p style=\"font-family:Nexa-Bold-Italic; font-size: 16;\"> " +
                                        "SATISFACCIÓN GARANTIZADA" +
                                        "</p>" +
                                        "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
                                            "En caso de que nuestros Socios Comerciales o Prestadores de Salud no te respeten los beneficios estipulados en esta página:" +
                                        "</p>" +
                                        "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
                                            "1.Regálanos una llamada a nuestro Centro de Atención Telefónica con número (55) 5550-0100 dentro de los tres días hábiles posteriores al evento." +
                                        "</p>" +
                                        "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
                                            "2.Envía escaneado tu ticket de consumo al correo: quejas@soporte.example." +
                                        "</p>" +
                                        "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
                                            "Te daremos respuesta dentro de los tres días hábiles posteriores a la fecha de tu reclamo. Si llega a ser procedente tu queja, " +
                                            "ten la seguridad de que buscaremos la forma de compensarte." +
                                        "</p>" +
                                        "<p style=\"font-family:NexaRegular; font-size: 14;\">" +
                                           "¡No olvides mencionar antes de que te cobren, que cuentas con tu CydeLio!" +
                                        "</p>" +
                                "</body></html>";
            }

            // An HtmlWebViewSource renders the string directly, so the notice needs no network
            // access.
            source.Html = htmlSource;

            webview.Source = source;
            webViewLayout.Children.Add(webview);

            activityIndicator.IsRunning = true;
            activityIndicator.IsEnabled = true;
            // Binding the indicator's IsVisible to this page's IsBusy means any code that sets
            // IsBusy shows or hides the spinner; IsRunning and IsEnabled stay on, so visibility
            // alone controls it.
            activityIndicator.BindingContext = this;
            activityIndicator.SetBinding(IsVisibleProperty, "IsBusy");
            // Details must be assigned before LoadDetailUbicatios runs, because that method reads
            // Details.idEmpresa and Details.estado.
            Details = modelDetails;

            // The call is not awaited, so the constructor goes on filling the labels while the
            // branch list loads.
            LoadDetailUbicatios();

            // The handler is attached after the load starts, so a selection is only handled once a
            // row exists to select.
            listC.ItemSelected += ListC_ItemSelected;

            ImageCompany.Source = modelDetails.ImageRoute;
            labelNombreComercial.Text = modelDetails.nombreComercial;
            labelId.Text = modelDetails.idEmpresa.ToString();
            btnTipoDescuento.Text = modelDetails.tipoDescuento;
            labelRestricciones.Text = modelDetails.restriccion;
            labelInicio.Text = modelDetails.fechaInicioPromocion;
            labelFin.Text = modelDetails.fechaFinPromocion;
            labelWebPage.Text = modelDetails.webPage;
            labelDescuentos.Text = modelDetails.descuento;
            StateLabel.Text = modelDetails.estado;

            // Only this exact, case-sensitive category shows the review text and also turns on the
            // benefits, discounts and web page labels.
            if (modelDetails.categoria == "Salud y Belleza")
            {
                labelResena.Text = modelDetails.resena;
                labelResena.IsVisible = true;
                labelBeneficios.IsVisible = true;
                labelDescuentos.IsVisible = true;
                labelWebPage.IsVisible = true;
            }
            else
            {
                // Any other category shows its category and subcategory joined by a hyphen, for
                // example "A" and "B" give "A-B".
                labelResena.Text = modelDetails.categoria + "-" + modelDetails.subCategoria;
                labelResena.IsVisible = true;
            }
        }

        private async void ListC_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem below fires ItemSelected again with a null item, and this
            // check makes that second call do nothing.
            if(((ListView)sender).SelectedItem != null)
            {
                IsBusy = true;
                var selectedUbication = (DiscountUbicationModel)((ListView)sender).SelectedItem;

                // The map page receives the tapped branch model, and IsBusy stays true until the
                // modal push finishes.
                await Navigation.PushModalAsync(new MapsPromotionDetails(selectedUbication));
                ((ListView)sender).SelectedItem = null;
                IsBusy = false;
            }
        }
        /// <summary>
        /// Fetches all account branches, keeps those of this business, joins each to its schedule,
        /// fills placeholders, then binds the list and sizes it.
        /// </summary>
        public  async void LoadDetailUbicatios()
        {
            IsBusy = true;
            ApiDiscountUbications apiDetails = new ApiDiscountUbications();
            var result = await apiDetails.getAccountUbication();

            // The match ignores case and accepts a branch whose location name or trade name equals
            // the label's text.
            result = result.Where(x => x.nombreUbicacion.ToLower().Equals(labelNombreComercial.Text.ToLower()) || x.nombreComercial.ToLower().Equals(labelNombreComercial.Text.ToLower()));

            // Schedules are fetched once for this company and state, then matched per branch in
            // the loop.
            var scheduleList = await apiDetails.getMedicalSchedules(Details.idEmpresa.ToString(), Details.estado);

            int index = 0;
            foreach (var item in result)
            {
                // A schedule matches only when company id, location name and trade name all equal
                // the branch's values; the first match wins, and none gives null.
                var schedule = scheduleList.Where(x => x.CompanyId == item.idEmpresa &&x.LocationName == item.nombreUbicacion &&x.TradeName == item.nombreComercial).FirstOrDefault();

                // The phone placeholder is written only when both phone fields are null or empty.
                if (string.IsNullOrEmpty(item.tel1)&&string.IsNullOrEmpty(item.tel2))
                {
                    item.tel1 = "No disponible";
                }
                if (schedule != null)
                {
                    // When a matched schedule has all seven days empty, the placeholder goes into
                    // Wednesday alone, so the row shows one day with text.
                    if (string.IsNullOrEmpty(schedule.Monday) && string.IsNullOrEmpty(schedule.Tuesday) && string.IsNullOrEmpty(schedule.Wednesday) && string.IsNullOrEmpty(schedule.Thursday) && string.IsNullOrEmpty(schedule.Friday) && string.IsNullOrEmpty(schedule.Saturday) && string.IsNullOrEmpty(schedule.Sunday))
                    {
                        schedule.Wednesday = "No disponible";
                    }
                    item.Schedule = schedule;
                }
                else
                {
                    // With no matching schedule, the branch gets a new schedule whose only filled
                    // day is Monday, holding the placeholder.
                    schedule = new MedicalScheduleModel();
                    schedule.Monday = "No disponible".Replace("<br>", System.Environment.NewLine);
                    item.Schedule = schedule;
                }

                // The index counts the branches kept by the filter, for example three branches
                // give 3.
                index++;

                // Each icon image is set only when its link is present, so branches without a link
                // get no image path for that network.
                if (!string.IsNullOrEmpty(item.facebook))
                {
                    item.ImageRouteFb = "facebook.png";
                }

                if (!string.IsNullOrEmpty(item.tweeter))
                {
                    item.ImageRouteTwitter = "twitter.png";
                }

                if (!string.IsNullOrEmpty(item.youtube))
                {
                    item.ImageRouteYoutube = "youtube.png";
                }

                if (!string.IsNullOrEmpty(item.instagram))
                {
                    item.ImageRouteInstagram = "instagram.png";
                }
            }
            // The list height is a fixed 530 per branch, so three branches request 1590, and an
            // empty result gives 0.
            listC.HeightRequest = index * 530;
            listC.ItemsSource = result;
            // IsBusy is cleared only here, after the list is bound.
            IsBusy = false;
        }

        private async void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
        {
            // Closes this page by popping the modal stack.
            await Navigation.PopModalAsync();
        }
        /// <summary>
        /// The social handlers open the links of the tapped branch, the binding context of the
        /// icon's row.
        /// </summary>
        private async void TapGestureRecognizer_Tapped_facebook(object sender, EventArgs e)
        {
            // The sender's BindingContext is cast to DiscountUbicationModel, so the icon must sit
            // inside a list row bound to a branch.
            await CrossShare.Current.OpenBrowser(((DiscountUbicationModel)((View)sender).BindingContext).facebook);
        }
        private async void TapGestureRecognizer_Tapped_instagram(object sender, EventArgs e)
        {
            await CrossShare.Current.OpenBrowser(((DiscountUbicationModel)((View)sender).BindingContext).instagram);
        }
        private async void TapGestureRecognizer_Tapped_youtube(object sender, EventArgs e)
        {
            await CrossShare.Current.OpenBrowser(((DiscountUbicationModel)((View)sender).BindingContext).youtube);
        }
        private async void TapGestureRecognizer_Tapped_twitter(object sender, EventArgs e)
        {
            // The Twitter icon opens the branch's tweeter field.
            await CrossShare.Current.OpenBrowser(((DiscountUbicationModel)((View)sender).BindingContext).tweeter);
        }
    }
}
