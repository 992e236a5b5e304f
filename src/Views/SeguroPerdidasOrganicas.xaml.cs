/*
 * Shows a page of accident insurance coverage terms, with links to related PDF documents and a
 * button that starts a phone call. The constructor builds a WebView in code from an inline HTML
 * string and adds it to the XAML-defined container webViewLayout. The handlers keep no shared
 * state: one closes the page, five each open a fixed document address in the browser, and one
 * dials a fixed number. The only required order is that InitializeComponent runs before anything
 * touches webViewLayout.
 */
using System;
using ZensaNex.CydeLio.App.Views;
using Plugin.Share;
using Plugin.Messaging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SeguroPerdidasOrganicas : ContentPage
    {
        /// <summary>
        /// Builds the page in two steps: first the XAML-defined controls are created, then the
        /// coverage text is attached as a code-built WebView.
        /// </summary>
        public SeguroPerdidasOrganicas()
        {
            // Must come first, because it creates webViewLayout; adding the WebView before this
            // call would fail because that field would still be null.
            InitializeComponent ();

            WebView webView = new WebView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 864,
                BackgroundColor = Color.Transparent,
                Source = new HtmlWebViewSource
                {
                   Html = Device.RuntimePlatform.Equals("iOS") ? @"<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///fonts/NexaRegular.ttf')}</style></head><body  style=""border:1px solid #685195; margin:0; padding:0;  text-align: justify; background-color: #685195; color:white; font-family:NexaRegular; font-size: 16;"" > <p>Este seguro es respaldado por Pan American de México Compañía de Seguros, S.A. de C.V.</p><p>Definición de Accidente: Acontecimiento proveniente de una causa externa, súbita, violenta y fortuita que produzca lesiones corporales al Asegurado.</p><p>El seguro cubre en caso de que el Afiliado de Vantora, como consecuencia directa de un accidente y dentro de los 90 (noventa) días siguientes a la ocurrencia del mismo, sufra cualesquiera de las pérdidas enumeradas en esta sección. La Aseguradora pagará de acuerdo a la siguiente tabla de indemnización &quot;Escala A&quot; hasta el monto de $30,000 M.N. anuales:</p><table><tr><th style=""text-align: center; font-family:NexaRegular; color: white; font-size: 20;"">Pérdida de:</th><th style=""text-align: center; font-family:NexaRegular; color: white; font-size: 20;"">% de la Suma Asegurada</th></tr><tr style=""margin-bottom:10px;""><td style=""text-align: justify; border-bottom: 1px solid white;"">Ambas manos o ambos pies o vista de ambos ojos</td><td style=""text-align: center; border-bottom: 1px solid white;"">100%</td></tr><tr style=""margin-bottom:10px;""><td style=""text-align: justify; border-bottom: 1px solid white;"">Una mano y un pie</td><td style=""text-align: center; border-bottom: 1px solid white;"">100%</td></tr><tr style=""margin-bottom:10px;""><td style=""text-align: justify; border-bottom: 1px solid white;"">Una mano y la vista de un ojo o un pie y la vista de un ojo</td><td style=""text-align: center; border-bottom: 1px solid white;"">100%</td></tr><tr style=""margin-bottom:10px;""><td style=""text-align: justify; border-bottom: 1px solid white;"">Una mano o un pie</td><td style=""text-align: center; border-bottom: 1px solid white;"">50%</td></tr><tr style=""margin-bottom:10px;""><td style=""text-align: justify; border-bottom: 1px solid white;"">La vista de un ojo</td><td style=""text-align: center; border-bottom: 1px solid white;"">30%</td></tr><tr style=""margin-bottom:10px;""><td style=""text-align: justify; border-bottom: 1px solid white;"">El pulgar de cualquier mano</td><td style=""text-align: center; border-bottom: 1px solid white;"">15%</td></tr><tr style=""margin-bottom:10px;""><td style=""text-align: justify; border-bottom: 1px solid white;"">El índice de cualquier mano</td><td style=""text-align: center; border-bottom: 1px solid white;"">10%</td></tr></table><p style='padding-bottom:0; margin-bottom:0;'>Cuando sean varias las pérdidas ocurridas durante la vigencia de la membresía de Vantora, la Compañía pagará la suma de las indemnizaciones correspondientes a cada una, hasta una cantidad que en ningún caso será superior a la Suma Asegurada para esta Cobertura.</p></body></html>"
                                          : @"<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///android_asset/fonts/NexaRegular.ttf')}</style></head><body  style=""border:1px solid #685195; margin:0; padding:0; text-align: justify; background-color: #685195; color:white; font-family:NexaRegular; font-size: 16;"" > <p>Este seguro es respaldado por Pan American de México Compañía de Seguros, S.A. de C.V.</p><p>Definición de Accidente: Acontecimiento proveniente de una causa externa, súbita, violenta y fortuita que produzca lesiones corporales al Asegurado.</p><p>El seguro cubre en caso de que el Afiliado de Vantora, como consecuencia directa de un accidente y dentro de los 90 (noventa) días siguientes a la ocurrencia del mismo, sufra cualesquiera de las pérdidas enumeradas en esta sección. La Aseguradora pagará de acuerdo a la siguiente tabla de indemnización &quot;Escala A&quot; hasta el monto de $30,000 M.N. anuales:</p><table><tr><th style=""text-align: center; font-family:NexaRegular; color: white; font-size: 20;"">Pérdida de:</th><th style=""text-align: center; font-family:NexaRegular; color: white; font-size: 20;"">% de la Suma Asegurada</th></tr><tr style=""margin-bottom:10px;""><td style=""text-align: justify; border-bottom: 1px solid white;"">Ambas manos o ambos pies o vista de ambos ojos</td><td style=""text-align: center; border-bottom: 1px solid white;"">100%</td></tr><tr style=""margin-bottom:10px;""><td style=""text-align: justify; border-bottom: 1px solid white;"">Una mano y un pie</td><td style=""text-align: center; border-bottom: 1px solid white;"">100%</td></tr><tr style=""margin-bottom:10px;""><td style=""text-align: justify; border-bottom: 1px solid white;"">Una mano y la vista de un ojo o un pie y la vista de un ojo</td><td style=""text-align: center; border-bottom: 1px solid white;"">100%</td></tr><tr style=""margin-bottom:10px;""><td style=""text-align: justify; border-bottom: 1px solid white;"">Una mano o un pie</td><td style=""text-align: center; border-bottom: 1px solid white;"">50%</td></tr><tr style=""margin-bottom:10px;""><td style=""text-align: justify; border-bottom: 1px solid white;"">La vista de un ojo</td><td style=""text-align: center; border-bottom: 1px solid white;"">30%</td></tr><tr style=""margin-bottom:10px;""><td style=""text-align: justify; border-bottom: 1px solid white;"">El pulgar de cualquier mano</td><td style=""text-align: center; border-bottom: 1px solid white;"">15%</td></tr><tr style=""margin-bottom:10px;""><td style=""text-align: justify; border-bottom: 1px solid white;"">El índice de cualquier mano</td><td style=""text-align: center; border-bottom: 1px solid white;"">10%</td></tr></table><p style='padding-bottom:0; margin-bottom:0;'>Cuando sean varias las pérdidas ocurridas durante la vigencia de la membresía de Vantora, la Compañía pagará la suma de las indemnizaciones correspondientes a cada una, hasta una cantidad que en ningún caso será superior a la Suma Asegurada para esta Cobertura.</p></body></html>",
                }
            };

            // The WebView is added only here, so it appears wherever webViewLayout sits in the
            // XAML layout.
            webViewLayout.Children.Add(webView);
        }

        /// <summary>
        /// Closes this page.
        /// </summary>
        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Pops the modal stack rather than the regular navigation stack, so it only works as
            // intended if the page was opened with PushModalAsync.
            await this.Navigation.PopModalAsync();
        }

        /// <summary>
        /// Each of these five tap handlers opens a single fixed PDF address. Because they are async
        /// void, an exception from OpenBrowser goes to the UI context instead of back to the
        /// caller.
        /// </summary>
        async void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            // The address is already percent-encoded: spaces are %20 and accented letters are
            // UTF-8 escapes. Any new file name must be encoded the same way, or the browser may
            // request the wrong file.
            await CrossShare.Current.OpenBrowser("https://vantora.example/data/tmpuploads/seguros/Guia%20rapida%20para%20la%20indemnizaci%C3%B3n%20de%20p%C3%A9rdidas%20Org%C3%A1nicas%20por%20Accidente.pdf");
        }

        async void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
        {
            // This is the only address with no escaped characters, because its file name has no
            // spaces or accents.
            await CrossShare.Current.OpenBrowser("https://vantora.example/data/tmpuploads/seguros/condicionesGenerales.pdf");
        }

        async void TapGestureRecognizer_Tapped_3(object sender, EventArgs e)
        {
            // Shares the same server folder as the other document handlers, so a move on the
            // server means updating all five addresses.
            await CrossShare.Current.OpenBrowser("https://vantora.example/data/tmpuploads/seguros/Aviso%20de%20Accidente.pdf");
        }

        async void TapGestureRecognizer_Tapped_4(object sender, EventArgs e)
        {
            // Opens the document with the same OpenBrowser call as the other handlers; only the
            // file name differs.
            await CrossShare.Current.OpenBrowser("https://vantora.example/data/tmpuploads/seguros/Informe%20M%C3%A9dico.pdf");
        }

        async void TapGestureRecognizer_Tapped_5(object sender, EventArgs e)
        {
            // The last of the five document links; it follows the same encoding rule as the first.
            await CrossShare.Current.OpenBrowser("https://vantora.example/data/tmpuploads/seguros/Formulario%20de%20Pago%20y%20Relacion%20de%20Gastos.pdf");
        }

        /// <summary>
        /// Starts a phone call to a fixed number, but only on devices that report they can place
        /// calls.
        /// </summary>
        void Button_Clicked(object sender, EventArgs e)
        {
            // Gets the dialer from the cross-platform Plugin.Messaging service, so the platform
            // code is chosen at run time.
            var phoneDialer = CrossMessaging.Current.PhoneDialer;

            // If the device cannot place calls, the method returns without doing anything and the
            // user sees no message.
            if (phoneDialer.CanMakePhoneCall)
            {
                // The first argument is the number to dial and the second is the name shown with
                // it; changing the number means editing it here as a digit string.
                phoneDialer.MakePhoneCall("5555550100", "Vantora");
            }
        }
    }
}
