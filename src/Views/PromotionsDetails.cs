/*
 * Shows one promotion's details page. The constructor copies the passed Customer's fields into
 * labels, builds a fixed HTML guarantee notice for a WebView, and starts an async load of the
 * company's branches. That load fetches branch locations and keeps those matching the page's
 * company id, state and municipality. It then attaches each branch's schedule, fills placeholders
 * and icon names, and binds the branches to the list. IsBusy, set by the loader and the selection
 * handler, drives the activity indicator's visibility. Selecting a branch opens its map page
 * modally, and tapping a social icon opens that branch's link in the browser.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZensaNex.CydeLio.App.Class;
using ZensaNex.CydeLio.App.Services;
using System.Linq;
using ZensaNex.CydeLio.App.Models;
using Plugin.Share;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PromotionsDetails : ContentPage
    {
        public Customer Details { get; set; }

        /// <summary>
        /// modelDetails must not be null, since its members are read directly here and later in
        /// LoadDetailUbicatios.
        /// </summary>
        public PromotionsDetails(Customer modelDetails)
        {            
            InitializeComponent();
            // The indicator's binding context is this page, so its visibility follows the page's
            // own IsBusy and the handlers below show or hide it just by setting IsBusy.
            activityIndicator.IsRunning = true;
            activityIndicator.IsEnabled = true;
            activityIndicator.BindingContext = this;
            activityIndicator.SetBinding(IsVisibleProperty, "IsBusy");

            // Details is the promotion whose id and state the branch schedules are asked for.
            Details = modelDetails;

            // The method is async void, so the constructor carries on while it awaits the branch
            // request. Its filters read the labels filled in below only after that await has
            // resumed.
            LoadDetailUbicatios();
            listC.ItemSelected += ListC_ItemSelected;
            ImageCompany.Source = modelDetails.ImageRoute;

            labelNombreComercial.Text = modelDetails.nombreComercial;
            labelId.Text = modelDetails.idEmpresa.ToString();
            labelMunicipality.Text = modelDetails.municipio;            
            btnTipoDescuento.Text = modelDetails.tipoDescuento;
            labelDescuentos.Text = modelDetails.descuento;
            labelResena.Text = modelDetails.resena;
            labelRestricciones.Text = modelDetails.restriccion;            
            labelInicio.Text = modelDetails.fechaInicioPromocion;
            labelFin.Text = modelDetails.fechaFinPromocion;
            labelWebPage.Text = modelDetails.webPage;
            StateLabel.Text = modelDetails.estado;

            // The notice view is built in code rather than XAML and is appended to webViewLayout
            // at the end of the constructor.
            WebView browser = new WebView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest=550,
                BackgroundColor = Color.Transparent,
            };
            HtmlWebViewSource htmlSource = new HtmlWebViewSource();
            string htmlString = "";
            // The two HTML strings differ only in the font URL of the @font-face rule: iOS uses a
            // fonts folder path, and other platforms use the Android asset folder path.
            if (Device.RuntimePlatform == ("iOS"))
            {
                htmlString = "<!DOCTYPE html>" +
                    "<html> " +
                    "<head>" +
                    "<style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///fonts/NexaRegular.ttf')}</style>" +
                    "</head>" +
                    "<body  style=\"text-align: justify; background-color: #FFFFFF;\" > " +
                    "<p style=\"font-family:Nexa-Bold-Italic;"
                    + " font-size: 16;\"> SATISFACCIÓN GARANTIZADA" +
                    "</p>" +
                    "<p style=\"font-family:NexaRegular;"
                    + " font-size: 14;\">En caso de que nuestros Socios Comerciales o Prestadores de Salud no te respeten los beneficios estipulados en esta página:" +
                    "</p>" +
                    "<p style=\"font-family:NexaRegular;"
                    + " font-size: 14;\">" +
                    "1.Regálanos una llamada a nuestro Centro de Atención Telefónica con número (55) 5555-0100 dentro de los tres días hábiles posteriores al evento." +
                    "</p>" +
                   "<p style=\"font-family:NexaRegular;"
                    + " font-size: 14;\">" +
                    "2.Envía escaneado tu ticket de consumo al correo: quejas@soporte-socios.example." +
                    "</p>" +
                    "<p style=\"font-family:NexaRegular;"
                    + " font-size: 14;\">" +
                    "Te daremos respuesta dentro de los tres días hábiles posteriores a la fecha de tu reclamo. Si llega a ser procedente tu queja, ten la seguridad de que buscaremos la forma de compensarte." +
                    "</p>" +
                    "<p style=\"font-family:NexaRegular;"
                    + " font-size: 14;\">" +
                    "¡No olvides mencionar antes de que te cobren, que cuentas con tu CydeLio!" +
                    "</p>" +
                    "</body></html>";
            }
            else
            {
                htmlString = "<!DOCTYPE html>" +
                    "<html> " +
                    "<head>" +
                    "<style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///android_asset/fonts/NexaRegular.ttf')}</style>" +
                    "</head>" +
                    "<body  style=\"text-align: justify; background-color: #FFFFFF;\" > " +
                    "<p style=\"font-family:Nexa-Bold-Italic;"
                    + " font-size: 16;\"> SATISFACCIÓN GARANTIZADA" +
                    "</p>" +
                    "<p style=\"font-family:NexaRegular;"
                    + " font-size: 14;\">En caso de que nuestros Socios Comerciales o Prestadores de Salud no te respeten los beneficios estipulados en esta página:" +
                    "</p>" +
                    "<p style=\"font-family:NexaRegular;"
                    + " font-size: 14;\">" +
                    "1.Regálanos una llamada a nuestro Centro de Atención Telefónica con número (55) 5555-0100 dentro de los tres días hábiles posteriores al evento." +
                    "</p>" +
                   "<p style=\"font-family:NexaRegular;"
                    + " font-size: 14;\">" +
                    "2.Envía escaneado tu ticket de consumo al correo: quejas@soporte-socios.example." +
                    "</p>" +
                    "<p style=\"font-family:NexaRegular;"
                    + " font-size: 14;\">" +
                    "Te daremos respuesta dentro de los tres días hábiles posteriores a la fecha de tu reclamo. Si llega a ser procedente tu queja, ten la seguridad de que buscaremos la forma de compensarte." +
                    "</p>" +
                    "<p style=\"font-family:NexaRegular;"
                    + " font-size: 14;\">" +
                    "¡No olvides mencionar antes de que te cobren, que cuentas con tu CydeLio!" +
                    "</p>" +
                    "</body></html>";
            }
            htmlSource.Html = htmlString;
            browser.Source = htmlSource;
            webViewLayout.Children.Add(browser);            
        }

        /// <summary>
        /// Opens the selected branch's map page modally and afterwards clears the selection, so the
        /// same row can be chosen again.
        /// </summary>
        private async void ListC_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem below raises ItemSelected again with a null item, and this
            // check makes that second call do nothing.
            if (((ListView)sender).SelectedItem != null)
            {
                IsBusy = true;
                DiscountUbicationModel modelItem = (DiscountUbicationModel)((ListView)sender).SelectedItem;
                
                // IsBusy stays true until the modal push has completed.
                await Navigation.PushModalAsync(new MapsPromotionDetails(modelItem));
                ((ListView)sender).SelectedItem = null;
                IsBusy = false;
            }
        }

        /// <summary>
        /// Loads, filters and decorates this company's branches, then sizes the list and sets its
        /// items.
        /// </summary>
        public async void LoadDetailUbicatios()
        {
            IsBusy = true;

            ApiDiscountUbications apiDetails = new ApiDiscountUbications();
            // The request takes no arguments, so narrowing to this company happens in the filters
            // below.
            IEnumerable<DiscountUbicationModel> result = await apiDetails.getAccountUbication();

            // One of three filters is chosen by which labels hold text. If the state is empty,
            // branches match on company id only. If state and municipality are both set, all three
            // must match. If only the state is set, state and company id must match. Ids are
            // compared as strings against labelId's text.
            if(String.IsNullOrEmpty(StateLabel.Text))
            {
                result = result.Where(x => x.idEmpresa.ToString().Equals(labelId.Text));
            } else if (!String.IsNullOrEmpty(StateLabel.Text) && !String.IsNullOrEmpty(labelMunicipality.Text))
            {
                result = result.Where(x => x.estado == StateLabel.Text &&
                    x.municipio == labelMunicipality.Text &&
                    x.idEmpresa.ToString().Equals(labelId.Text));
            } else
            {
                result = result.Where(x => x.estado == StateLabel.Text && x.idEmpresa.ToString().Equals(labelId.Text));
            }

			// Schedules are requested with the company id and state from Details rather than from
			// the labels.
			var schedules = await apiDetails.getMedicalSchedules(Details.idEmpresa.ToString(), Details.estado);
			int counter = 0;

            foreach (var item in result)
            {
                // A branch's schedule is the first one with the same company id, location name and
                // trade name, or null when none matches.
                var schedule = schedules.Where(x => x.CompanyId == item.idEmpresa &&
                 x.LocationName == item.nombreUbicacion && x.TradeName == item.nombreComercial).FirstOrDefault();
                
                // Only tel1 receives the placeholder, and tel2 stays empty.
                if (String.IsNullOrEmpty(item.tel1) && String.IsNullOrEmpty(item.tel2))
                {
                    item.tel1 = "No disponible";
                }

                // A found schedule with all seven days empty gets the placeholder in Wednesday
                // alone. A branch with no matching schedule keeps a null Schedule.
                if (schedule != null &&
                    String.IsNullOrEmpty(schedule.Monday) && String.IsNullOrEmpty(schedule.Tuesday) && 
                    String.IsNullOrEmpty(schedule.Wednesday) && String.IsNullOrEmpty(schedule.Thursday) && 
                    String.IsNullOrEmpty(schedule.Friday) && String.IsNullOrEmpty(schedule.Saturday) && 
                    String.IsNullOrEmpty(schedule.Sunday))
                {
                    schedule.Wednesday = "No disponible";
                }

                item.Schedule = schedule;
                // After the loop, counter equals the number of branches that passed the filter.
                counter = counter + 1;

                // Icon image names are set only for social links that are non-empty. Otherwise the
                // model's ImageRoute values are left as they were.
                if (!String.IsNullOrEmpty(item.facebook))
                {
                    item.ImageRouteFb = "facebook.png";
                }

                if (!String.IsNullOrEmpty(item.tweeter))
                {
                    item.ImageRouteTwitter = "twitter.png";
                }

                if (!String.IsNullOrEmpty(item.youtube))
                {
                    item.ImageRouteYoutube = "youtube.png";
                }

                if (!String.IsNullOrEmpty(item.instagram))
                {
                    item.ImageRouteInstagram = "instagram.png";
                }

            }

            // Each branch row is given 550 units of height, so three branches give 1650 and none
            // gives 0.
            listC.HeightRequest = counter * 550;
            listC.ItemsSource = result;

            IsBusy = false;
        }
        
        /// <summary>
        /// Pops the top modal page off the navigation stack.
        /// </summary>
        async void TapGestureRecognizer_Tapped_2(System.Object sender, System.EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        async void TapGestureRecognizer_Tapped_facebook(System.Object sender, System.EventArgs e)
        {
            // These links come from the tapped branch, the binding context of the icon's row.
            await CrossShare.Current.OpenBrowser(((DiscountUbicationModel)((View)sender).BindingContext).facebook);
        }

        async void TapGestureRecognizer_Tapped_instagram(System.Object sender, System.EventArgs e)
        {
           await CrossShare.Current.OpenBrowser(((DiscountUbicationModel)((View)sender).BindingContext).instagram);
        }

        async void TapGestureRecognizer_Tapped_youtube(System.Object sender, System.EventArgs e)
        {
            await CrossShare.Current.OpenBrowser(((DiscountUbicationModel)((View)sender).BindingContext).youtube);
        }

        async void TapGestureRecognizer_Tapped_twitter(System.Object sender, System.EventArgs e)
        {
            // The Twitter link comes from the model's tweeter field, the same field that decided
            // whether the icon name was set in LoadDetailUbicatios.
            await CrossShare.Current.OpenBrowser(((DiscountUbicationModel)((View)sender).BindingContext).tweeter);
        }
    }
}
