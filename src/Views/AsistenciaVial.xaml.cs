/*
 * Shows a page of roadside-assistance service terms by building a WebView in code and adding it to
 * a layout declared in XAML. The constructor picks one of two HTML documents by runtime platform,
 * because each loads the embedded Nexa font from a different file path. Both documents share the
 * same black-background styling and body text. Two handlers complete the page: a tap closes the
 * modal page, and a button opens the device phone dialer with a fixed number.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AsistenciaVial : ContentPage
    {
        /// <summary>
        /// Builds the WebView, fills it with platform-specific HTML, and appends it to the XAML
        /// layout, so the terms appear below whatever the XAML already places in that layout.
        /// </summary>
        public AsistenciaVial()
        {
            // Must run first: it creates the XAML elements, including webViewLayout, which would
            // still be null when the WebView is added at the end of the constructor.
            InitializeComponent();
            // The height is fixed rather than taken from the content, so editing the HTML text may
            // also mean changing HeightRequest to keep the page fully shown; the transparent
            // background lets the HTML's own black body colour show.
            WebView web_view = new WebView()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 1638,
                BackgroundColor = Color.Transparent,
                
            };
            // Both branches below assign this, so the empty starting value never reaches the
            // WebView.
            string html_string = "";
            // Compares against the literal platform name; every platform other than iOS, not only
            // Android, falls through to the else branch and its Android asset font path.
            if (Device.RuntimePlatform == "iOS")
            {
                // The @font-face URL points at a fonts folder relative to the iOS file root, and
                // colours use #fff; the list text is duplicated in the else branch, so any wording
                // change must be made in both strings.
                html_string = "<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///fonts/NexaRegular.ttf')}</style></head><body  style='border:1px solid #000; text-align: justify; background-color: #000; color:#fff; font-family:NexaRegular; font-size: 16;'> <p>Se brindará la asesoría ilimitada y la coordinación de los siguientes servicios con costo preferencial:</p><ul style='margin:0px 0px 0px 9px; padding:0px 0px 0px 9px;'><li>Gasolina: En caso de que el vehículo quede sin circulación debido a la falta de combustible, la Compañía coordinará el suministro del líquido hasta 5 litros como máximo, mismo que deberá ser cubierto por el usuario de acuerdo al precio oficial y/o costo del mismo. El servicio se proporcionará únicamente a vehículos particulares y menores a 3.5 toneladas. El combustible será únicamente tipo magna o premium.</li><li>Cambio de llanta: En caso de que el vehículo quede sin circulación debido a la pinchadura de un neumático, la Compañía coordinará el servicio de inflado o cambio de neumático, siempre y cuando el usuario cuente con el neumático de refacción para realizar el servicio. El afiliado se deberá encontrar presente en todo momento mientras se realiza el servicio solicitado. El servicio no podrá brindarse, si el afiliado no cuenta con birlo de seguridad o si éste se encuentra en mal estado. El servicio se proporcionará únicamente a vehículos particulares y menores a 3.5 toneladas.</li><li>Paso de corriente: En caso de que el vehículo quede sin circulación debido a la descarga del acumulador, la Compañía coordinará el servicio de suministro de corriente. La Compañía no se hace responsable por fallas eléctricas que el vehículo registrado presente. El afiliado se deberá encontrar presente en todo momento mientras se realiza el servicio solicitado. El servicio se proporcionará únicamente a vehículos particulares y menores a 3.5 toneladas.</li><li>Grúa: Se coordinará un servicio de grúa al taller o agencia más cercano o de común acuerdo con el afiliado, debido a fallas mecánicas que no permitan la circulación autónoma del vehículo. El afiliado se deberá encontrar presente en todo momento mientras se realiza el servicio solicitado. El servicio se proporcionará únicamente a vehículos particulares y menores a 3.5 toneladas. Este servicio no ampara: los casos o daños derivados de un siniestro, el remolque de la o las cargas, el costo de casetas o peajes, el remolque de vehículos blindados ni maniobras especiales tales como: rescate en algún sótano y/o estacionamiento subterráneo, de difícil acceso para la unidad que realizará el remolque, etc. (éstas se mencionan de manera enunciativa mas no limitativa).</li><li>Cerrajería: En caso de que el afiliado haya olvidado las llaves del vehículo dentro del mismo, la Compañía coordinará el servicio de un cerrajero especializado para la apertura del vehículo. El afiliado se deberá encontrar presente en todo momento mientras se realiza el servicio solicitado. Se excluye llave inteligente. El servicio se proporcionará únicamente si el afiliado acredita la propiedad del vehículo.</li></ul></body></html>";
            }
            else
            {
                // A verbatim string, so the body style attribute uses doubled double quotes, each
                // of which becomes one quote in the HTML; the font is loaded from the
                // android_asset fonts folder and the text colour is the named colour white.
                html_string = @"<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///android_asset/fonts/NexaRegular.ttf')}</style></head><body  style=""border:1px solid #000; text-align: justify; background-color: #000; color:white; font-family:NexaRegular; font-size: 16;"" > <p>Se brindará la asesoría ilimitada y la coordinación de los siguientes servicios con costo preferencial:</p><ul style='margin:0px 0px 0px 9px; padding:0px 0px 0px 9px;'><li>Gasolina: En caso de que el vehículo quede sin circulación debido a la falta de combustible, la Compañía coordinará el suministro del líquido hasta 5 litros como máximo, mismo que deberá ser cubierto por el usuario de acuerdo al precio oficial y/o costo del mismo. El servicio se proporcionará únicamente a vehículos particulares y menores a 3.5 toneladas. El combustible será únicamente tipo magna o premium.</li><li>Cambio de llanta: En caso de que el vehículo quede sin circulación debido a la pinchadura de un neumático, la Compañía coordinará el servicio de inflado o cambio de neumático, siempre y cuando el usuario cuente con el neumático de refacción para realizar el servicio. El afiliado se deberá encontrar presente en todo momento mientras se realiza el servicio solicitado. El servicio no podrá brindarse, si el afiliado no cuenta con birlo de seguridad o si éste se encuentra en mal estado. El servicio se proporcionará únicamente a vehículos particulares y menores a 3.5 toneladas.</li><li>Paso de corriente: En caso de que el vehículo quede sin circulación debido a la descarga del acumulador, la Compañía coordinará el servicio de suministro de corriente. La Compañía no se hace responsable por fallas eléctricas que el vehículo registrado presente. El afiliado se deberá encontrar presente en todo momento mientras se realiza el servicio solicitado. El servicio se proporcionará únicamente a vehículos particulares y menores a 3.5 toneladas.</li><li>Grúa: Se coordinará un servicio de grúa al taller o agencia más cercano o de común acuerdo con el afiliado, debido a fallas mecánicas que no permitan la circulación autónoma del vehículo. El afiliado se deberá encontrar presente en todo momento mientras se realiza el servicio solicitado. El servicio se proporcionará únicamente a vehículos particulares y menores a 3.5 toneladas. Este servicio no ampara: los casos o daños derivados de un siniestro, el remolque de la o las cargas, el costo de casetas o peajes, el remolque de vehículos blindados ni maniobras especiales tales como: rescate en algún sótano y/o estacionamiento subterráneo, de difícil acceso para la unidad que realizará el remolque, etc. (éstas se mencionan de manera enunciativa mas no limitativa).</li><li>Cerrajería: En caso de que el afiliado haya olvidado las llaves del vehículo dentro del mismo, la Compañía coordinará el servicio de un cerrajero especializado para la apertura del vehículo. El afiliado se deberá encontrar presente en todo momento mientras se realiza el servicio solicitado. Se excluye llave inteligente. El servicio se proporcionará únicamente si el afiliado acredita la propiedad del vehículo.</li></ul></body></html>";
            }
                
            // Supplies the markup directly, with no base URL set, so the font path in the HTML is
            // the only thing locating the font file.
            HtmlWebViewSource source = new HtmlWebViewSource
            {
                Html = html_string
                
            };
            web_view.Source = source;
            // Adds the WebView last, after its Source is set, so it joins the layout as the final
            // child.
            webViewLayout.Children.Add(web_view);
        }

        /// <summary>
        /// Closes this page by popping the top page off the modal navigation stack; as an async
        /// void event handler, any exception from the pop is not returned to the caller and goes to
        /// the synchronization context.
        /// </summary>
        async void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            // Gets the shared phone dialer from the messaging plugin's cross-platform entry point.
            var dialer = Plugin.Messaging.CrossMessaging.Current.PhoneDialer;
            // On devices that report they cannot place calls, the tap does nothing and shows no
            // message; otherwise it dials the fixed number with the given name.
            if (dialer.CanMakePhoneCall)
                dialer.MakePhoneCall("5550100000", "CydeLio");
        }
    }
}
