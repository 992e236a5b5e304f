/*
 * Shows a page of insurance-benefit text and lets the user act on it. The constructor builds a web
 * view from inline HTML and adds it to a layout declared in the page markup. The tap handlers
 * close the page, open three PDF documents in the browser, and start a phone call.
 */
using Plugin.Messaging;
using Plugin.Share;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BeneficiosSeguros : ContentPage
    {
        public BeneficiosSeguros()
        {
            // This must run before webViewLayout is used below, because it loads the markup that
            // assigns that field; if it ran later, the field would still be null.
            InitializeComponent();

            
            // The web view is built in code with a fixed height of 510 and a transparent
            // background, so the HTML body's own background colour is what shows.
            WebView webView = new WebView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                
                HeightRequest = 510,
                BackgroundColor = Color.Transparent,
                Source = new HtmlWebViewSource
                {
                    Html = (Device.RuntimePlatform == Device.iOS) ? 
                    "<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///fonts/NexaRegular.ttf')}</style></head><body  style=\"border:1px solid #FAB94D; margin:0; padding:0; text-align: justify; background-color: #FAB94D; font-family:NexaRegular; font-size: 16;\" > <p>Este seguro es respaldado por Pan American de México Compañía de Seguros, S.A. de C.V.</p><p>Definición de Accidente: Acontecimiento proveniente de una causa externa, súbita, violenta y fortuita que produzca lesiones corporales o la muerte del Asegurado.</p><p>El Seguro cubre en caso de que el Afiliado de CydeLio llegara a tener un fallecimiento inmediato a consecuencia de un accidente o dentro de los 90 (noventa) días siguientes al accidente. La aseguradora pagará a los beneficiarios designados o a falta de éstos, a la sucesión del Afiliado, el monto de $150,000 M.N.</p><p>Si el Socio es menor de 12 años,\u00A0esta cobertura\u00A0por Ley operará como un\u00A0reembolso de\u00A0los\u00A0Gastos Funerarios que se generen.</p><p style=\"text-align: center; color: #685296; font-size: 20;\">Designación de Beneficiarios</p></body></html>"
                    : "<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///android_asset/fonts/NexaRegular.ttf')}</style></head><body  style=\"border:1px solid #FAB94D; margin:0; padding:0; text-align: justify; background-color: #FAB94D; font-family:NexaRegular; font-size: 16;\" > <p>Este seguro es respaldado por Pan American de México Compañía de Seguros, S.A. de C.V.</p><p>Definición de Accidente: Acontecimiento proveniente de una causa externa, súbita, violenta y fortuita que produzca lesiones corporales o la muerte del Asegurado.</p><p>El Seguro cubre en caso de que el Afiliado de CydeLio llegara a tener un fallecimiento inmediato a consecuencia de un accidente o dentro de los 90 (noventa) días siguientes al accidente. La aseguradora pagará a los beneficiarios designados o a falta de éstos, a la sucesión del Afiliado, el monto de $150,000 M.N.</p><p>Si el Socio es menor de 12 años,\u00A0esta cobertura\u00A0por Ley operará como un\u00A0reembolso de\u00A0los\u00A0Gastos Funerarios que se generen.</p><p style=\"text-align: center; color: #685296; font-size: 20; padding-bottom:5px; margin-bottom:5px;\">Designación de Beneficiarios</p></body></html>"
                }
            };
            // Nothing is visible until the web view is added to the layout here.
            webViewLayout.Children.Add(webView);
        }

        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // PopModalAsync removes the top modal page, so this page is expected to have been
            // pushed modally.
            await Navigation.PopModalAsync();
        }

        async void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            // The PDF is opened in the browser through the share plugin rather than downloaded by
            // the app.
            await CrossShare.Current.OpenBrowser("https://cydelio.example/data/tmpuploads/seguros/GuiarapidaSiniestroMuerteCydelio.pdf");
        }

        async void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
        {
            await CrossShare.Current.OpenBrowser("https://cydelio.example/data/tmpuploads/seguros/condicionesGenerales.pdf");
        }

        async void TapGestureRecognizer_Tapped_Ben(object sender, EventArgs e)
        {
            await CrossShare.Current.OpenBrowser("https://cydelio.example/data/tmpuploads/seguros/DesignacionBeneficiariosCydeLioMA.pdf");
        }

        void Button_Clicked(object sender, EventArgs e)
        {

            var phoneDialer = CrossMessaging.Current.PhoneDialer;
            // The CanMakePhoneCall check means that on a device that cannot place calls, the
            // button does nothing instead of trying to dial.
            if (phoneDialer.CanMakePhoneCall) phoneDialer.MakePhoneCall("5500000000", "CydeLio");
        }
    }
}
