/*
 * Shows a coverage-description page: the constructor builds a WebView holding fixed HTML and
 * places it in a container declared in the page's XAML, and three gesture and button handlers
 * close the page, open a remote PDF in the browser, or start a phone call. The HTML is picked by
 * runtime platform only because the embedded font is loaded from a different path on iOS than
 * elsewhere. The handlers share no state and can fire in any order after construction.
 */
using System;
using Plugin.Messaging;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GastosFunerarios : ContentPage
    {
        /// <summary>
        /// InitializeComponent must run first, because it creates the XAML-named webViewLayout that
        /// the new WebView is added to at the end.
        /// </summary>
        public GastosFunerarios()
        {
            InitializeComponent();
            
            // The WebView has a fixed height request, since HTML content does not size the view on
            // its own; a longer text may be clipped or scroll inside it. The transparent
            // background lets the page's layout show around the HTML body's own green fill.
            var webView = new WebView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 772,
                BackgroundColor = Color.Transparent,
                Source = new HtmlWebViewSource
                {
                    Html = ""
                }
            };

            // Both branches set the same visible text and styling; they differ only in the
            // @font-face URL.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    webView.Source = new HtmlWebViewSource
                    {
                        Html = @"<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///fonts/NexaRegular.ttf')}</style></head><body  style=""border:1px solid #8DC9A8; margin:0; padding:0;  text-align: justify; background-color: #8DC9A8; font-family:NexaRegular; font-size: 16;"" > <p>Esta cobertura está respaldada por Funeral Net.</p><p>En caso del fallecimiento del Afiliado de CydeLio, los familiares directos podrán contar con el Servicio Funerario que incluye lo siguiente:</p><ul style='margin:0px 0px 0px 9px; padding:0px 0px 0px 9px;'><li>Atención y asesoría las 24 horas, los 365 días de año a través del Centro de Atención Telefónica con número (55) 5555-0100.</li><li>Gestoría y representación del titular ante dependencias gubernamentales, en caso de muerte natural.</li><li>El primer traslado del lugar del fallecimiento a la funeraria o domicilio, en caso de que así lo requiera la familia.</li><li>El segundo traslado del lugar de velación al panteón o crematorio.</li><li>Arreglo estético del cuerpo (maquillar y vestir).</li><li>Facilidades para celebrar servicios religiosos.</li><li>Embalsamiento en caso de muerte natural.</li><li>Ataúd metálico básico (Derecho de uso para Cremación).</li><li>Sala de velación básica o equipo para instalar velación en domicilio dentro de la zona de cobertura.</li><li>Gestoría para obtener permisos de inhumación, cremación y acta de defunción ante autoridades, en caso de muerte natural.</li><li>Cremación en sucursales J. García López de la Ciudad de México o en crematorios de la Alianza J. García López y entrega de urna básica.</li></ul></body></html>"
                    };
                    break;
                default:
                    webView.Source = new HtmlWebViewSource
                    {
                        Html = @"<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///android_asset/fonts/NexaRegular.ttf')}</style></head><body  style=""border:1px solid #8DC9A8; margin:0; padding:0; text-align: justify; background-color: #8DC9A8; font-family:NexaRegular; font-size: 16;"" > <p>Esta cobertura está respaldada por Funeral Net.</p><p>En caso del fallecimiento del Afiliado de CydeLio, los familiares directos podrán contar con el Servicio Funerario que incluye lo siguiente:</p><ul style='margin:0px 0px 0px 9px; padding:0px 0px 0px 9px;'><li>Atención y asesoría las 24 horas, los 365 días de año a través del Centro de Atención Telefónica con número (55) 5555-0100.</li><li>Gestoría y representación del titular ante dependencias gubernamentales, en caso de muerte natural.</li><li>El primer traslado del lugar del fallecimiento a la funeraria o domicilio, en caso de que así lo requiera la familia.</li><li>El segundo traslado del lugar de velación al panteón o crematorio.</li><li>Arreglo estético del cuerpo (maquillar y vestir).</li><li>Facilidades para celebrar servicios religiosos.</li><li>Embalsamiento en caso de muerte natural.</li><li>Ataúd metálico básico (Derecho de uso para Cremación).</li><li>Sala de velación básica o equipo para instalar velación en domicilio dentro de la zona de cobertura.</li><li>Gestoría para obtener permisos de inhumación, cremación y acta de defunción ante autoridades, en caso de muerte natural.</li><li>Cremación en sucursales J. García López de la Ciudad de México o en crematorios de la Alianza J. García López y entrega de urna básica.</li></ul></body></html>"
                    };
                    break;
            }
            
            // The view is added in code rather than declared in XAML, so it is laid out after
            // whatever children the XAML already placed in webViewLayout.
            this.webViewLayout.Children.Add(webView);
        }

        /// <summary>
        /// Closes the page by popping the modal stack, so it only works when this page was shown
        /// with PushModalAsync.
        /// </summary>
        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        /// <summary>
        /// Hands the document link to the system browser rather than showing it inside the app.
        /// </summary>
        async void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            await CrossShare.Current.OpenBrowser("https://portal.example/data/tmpuploads/seguros/InformacionFuneralNet.pdf");
        }

        /// <summary>
        /// Dials the support line shown in the HTML text through the messaging plugin.
        /// </summary>
        void Button_Clicked(object sender, EventArgs e)
        {
            var phoneDialer = CrossMessaging.Current.PhoneDialer;
            // On devices that cannot place calls, such as some tablets or simulators, the tap does
            // nothing and the user gets no message.
            if (phoneDialer.CanMakePhoneCall)
            {
                phoneDialer.MakePhoneCall("5555550100", "CydeLio");
            }
        }
    }
}
