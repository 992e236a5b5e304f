/*
 * Builds a modal page that shows an insurance coverage text in an embedded WebView, with taps that
 * open related PDF documents and a button that starts a phone call. The constructor inflates the
 * XAML, then builds the WebView in code and adds it to webViewLayout. The HTML is picked once per
 * platform when the page is constructed; the two variants differ in the font file URL and in how
 * the source text is wrapped. The tap and click handlers are wired from the XAML and do not depend
 * on each other or on the WebView.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GastosMedicos : ContentPage
    {
        public GastosMedicos()
        {
            // This must run before webViewLayout is used below, because InitializeComponent is
            // what assigns the XAML-named elements; reordering would leave the field null.
            InitializeComponent();
          

            WebView webView = new WebView()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 487,
                BackgroundColor = Color.Transparent,
                Source = new HtmlWebViewSource
                {
                    Html = (Device.RuntimePlatform == "iOS")
                ? @"<!DOCTYPE html>
                        <html>

                        <head>
                            <style type = 'text/css'>

                                @font-face
                                {
                                    font-family: NexaRegular;
                                    src: url('file:///fonts/NexaRegular.ttf')
                                }
                            </style>
                        </head>
                        <body  style=""border:1px solid #A4B11D; margin:0; padding:0; text-align: justify; background-color: #A4B11D; font-family:NexaRegular; font-size: 16;"" >

                            <p>Este seguro es respaldado por Pan American de México Compañía de Seguros, S.A. de C.V.</p>
                            <p>Definición de
                             Accidente:&nbsp;Acontecimiento proveniente de una causa externa,
                                súbita, violenta y fortuita que produzca lesiones corporales&nbsp;al&nbsp;Asegurado.
                                </p><p style='padding-bottom:0; margin-bottom:0;'>
                            El seguro cubre en caso de que el Afiliado de CydeLio sufra un accidente y a consecuencia de éste, se viera precisado a
                             someterse a tratamiento médico o intervención quirúrgica, hospitalizarse o hacer uso de los servicios de enfermera, ambulancia
                             o medicinas. Podrá atenderse donde él decida,
                             siempre y cuando puedan entregarle factura de todos los gastos. La compañía
                                reembolsará los gastos médicos de las mencionadas asistencias, previa comprobación, hasta por la cantidad de $15,000 M.N. al
                             año con un deducible de $1,000 M.N. por reclamación.</p>
                                    </body>

                        </html>"
        : @"<!DOCTYPE html>
                        <html>

                        <head>
                            <style type = 'text/css'>

                                @font-face
                                {
                                    font-family: NexaRegular;
                                    src: url('file:///android_asset/fonts/NexaRegular.ttf')
                                }
                            </style>
                        </head>
                        <body  style=""border:1px solid #A4B11D; margin:0; padding:0; text-align: justify; background-color: #A4B11D; font-family:NexaRegular; font-size: 16;"" >

                            <p>Este seguro es respaldado por Pan American de México Compañía de Seguros, S.A. de C.V.</p>
<p>Definición de Accidente:&nbsp;Acontecimiento proveniente de una causa externa, súbita, violenta y fortuita que produzca lesiones corporales&nbsp;al&nbsp;Asegurado.</p>
                            <p style='padding-bottom:0; margin-bottom:0;'>
                            El seguro cubre en caso de que el Afiliado de CydeLio sufra un accidente y a consecuencia de éste, se viera precisado a someterse a tratamiento médico o intervención quirúrgica, hospitalizarse o hacer uso de los servicios de enfermera, ambulancia o medicinas. Podrá atenderse donde él decida, siempre y cuando puedan entregarle factura de todos los gastos. La compañía reembolsará los gastos médicos de las mencionadas asistencias, previa comprobación, hasta por la cantidad de $15,000 M.N. al año con un deducible de $1,000 M.N. por reclamación.</p>
                                    </body>

                        </html>"
                }
            };
            // This WebView is the only child this code adds to the layout; anything else in it
            // comes from the XAML.
            webViewLayout.Children.Add(webView);
        }
        /// <summary>
        /// Closes the page by popping the top of the modal navigation stack, so it matches a page
        /// that was opened with PushModalAsync.
        /// </summary>
        async void TapGestureRecognizer_Tapped(object sender, System.EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
        /// <summary>
        /// This handler and the next four each open one fixed PDF address in the system browser
        /// through the Share plugin.
        /// </summary>
        async void TapGestureRecognizer_Tapped_1(object sender, System.EventArgs e)
        {
            // The address is already percent-encoded: spaces appear as %20, and the last handler
            // also encodes an accented character. The string can be passed on as is.
            await Plugin.Share.CrossShare.Current.OpenBrowser("https://club-portal.example/data/tmpuploads/seguros/Guia%20rapida%20Reembolso%20de%20gasto%20Medico%20por%20Accidente.pdf");
        }
        async void TapGestureRecognizer_Tapped_2(object sender, System.EventArgs e)
        {
            await Plugin.Share.CrossShare.Current.OpenBrowser("https://club-portal.example/data/tmpuploads/seguros/condicionesGenerales.pdf");
        }
        async void TapGestureRecognizer_Tapped_3(object sender, System.EventArgs e)
        {
            await Plugin.Share.CrossShare.Current.OpenBrowser("https://club-portal.example/data/tmpuploads/seguros/Aviso%20de%20Accidente.pdf");
        }
        async void TapGestureRecognizer_Tapped_4(object sender, System.EventArgs e)
        {
            await Plugin.Share.CrossShare.Current.OpenBrowser("https://club-portal.example/data/tmpuploads/seguros/Informe%20M%C3%A9dico.pdf");
        }
        async void TapGestureRecognizer_Tapped_5(object sender, System.EventArgs e)
        {
            await Plugin.Share.CrossShare.Current.OpenBrowser("https://club-portal.example/data/tmpuploads/seguros/Formulario%20de%20Pago%20y%20Relacion%20de%20Gastos.pdf");

        }

        /// <summary>
        /// Starts a call to a fixed number through the Messaging plugin's dialer.
        /// </summary>
        void Button_Clicked(object sender, System.EventArgs e)
        {
            var phoneDialer = Plugin.Messaging.CrossMessaging.Current.PhoneDialer;
            // The call is made only when the device reports it can place calls. Otherwise the
            // click does nothing and no message is shown.
            if (phoneDialer.CanMakePhoneCall)
                phoneDialer.MakePhoneCall("5500000000", "CydeLio");
        }
    }
}
