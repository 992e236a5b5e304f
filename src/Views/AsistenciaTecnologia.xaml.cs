/*
 * Shows a fixed Spanish list of technology-assistance services inside a WebView built in code, and
 * offers two actions: closing the page and starting a phone call. The constructor loads the XAML
 * layout, builds an HTML string whose font path depends on the platform, and appends the WebView
 * to the XAML container webViewLayout. The tap handler pops the page from the modal stack, so it
 * expects the page to have been shown modally. The button handler dials a fixed number through the
 * messaging plugin, but only when the device reports that it can place calls.
 */
using Plugin.Messaging;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AsistenciaTecnologia : ContentPage
    {

        public AsistenciaTecnologia()
        {
            // This must run before webViewLayout is used, because the XAML-generated field is only
            // assigned here and would still be null before it.
            InitializeComponent();

            // The height is a fixed request, not measured from the HTML, so changing the text, the
            // font size or the list length may also mean changing this value. The transparent
            // background lets the layout show wherever the HTML body does not paint.
            var mainHtmlWebView = new WebView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 1076,
                BackgroundColor = Color.Transparent
            };

            // HtmlWebViewSource renders the string given to its Html property directly, rather
            // than loading a URL.
            var mainHTMLWeb = new HtmlWebViewSource();

            // The two branches differ only in the font URL inside @font-face, so any wording or
            // style change has to be made in both strings.
            if (Device.RuntimePlatform == "iOS")
            {
                // The @font-face rule declares the family that the body style then uses as its
                // font-family. The body's border and background use the same color, so the border
                // does not stand out from the background.
                mainHTMLWeb.Html = @"<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;" +
                          "src: url('file:///fonts/NexaRegular.ttf')}</style></head>" +
                          "<body  style=\"border:1px solid #FAB94D; text-align: justify; background-color: #FAB94D; font-family:NexaRegular; font-size: 16;\" >" +
                          " <p>Se brindará la asesoría de forma ilimitada en los siguientes servicios:</p>" +
                        "<ul style='margin:0px 0px 0px 9px; padding:0px 0px 0px 9px;'>" +
                        "<li>Descarga de aplicaciones: Se proporcionará asesoría a través de una llamada telefónica para poder descargar aplicaciones gratuitas, considerando el sistema operativo que tenga el Titular (Android o iOS).</li>" +
                        "<li>Dudas de Hardware: Se proporcionará asesoría al Titular a través de una llamada telefónica cuando requiera realizar configuraciones de: (i) mouse: (ii) teclado; (iii) bocinas; (iv) cámara; (v) dispositivos de almacenamiento externo; (vi) micrófono; e (vii) impresoras.</li>" +
                        "<li>Respaldo de contactos: Se proporcionará asesoría al Titular a través de una llamada telefónica para el respaldo de información en el caso de cambios de dispositivo móvil o en caso de formateo del equipo.</li>" +
                        "<li>Configuración de email: Se le asesorará al Titular a través de una llamada telefónica para generar una cuenta de correo electrónico (Yahoo, Hotmail, Gmail o iCloud).</li>" +
                        "<li>Configuración Móvil: Se le asesorará al Titular a través de una llamada telefónica la configuración de un dispositivo móvil nuevo, (configurar el correo electrónico, idioma, zona horaria y tipo de fuente).</li>" +
                        "<li>WIFI: Se asesorará al Titular a través de una llamada telefónica para agregar un equipo a una red inalámbrica.</li>" +
                        "<li>Antivirus: Se asesorará al Titular a través de una llamada telefónica para realizar limpiezas de virus a través de su licencia anti virus instalada a su ordenador.</li>" +
                        "<li>Recuperación de datos: Se asesorará al Titular para darle a conocer si hubo un respaldo previo, ya sea de contactos, imágenes, videos, archivos y/o correo.</li>" +
                        "<li>Sincronización de Smartwatch con Smartphone: Se brindará asesoría relacionada a la conexión vía bluetooth entre el smartwatch y el smartphone del Titular.</li>" +
                        "</ul></ul></body></html>";
            }
            else
            {
                mainHTMLWeb.Html = @"<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;" +
                          "src: url('file:///android_asset/fonts/NexaRegular.ttf')}</style></head>" +
                          "<body  style=\"border:1px solid #FAB94D; text-align: justify; background-color: #FAB94D; font-family:NexaRegular; font-size: 16;\" >" +
                          " <p>Se brindará la asesoría de forma ilimitada en los siguientes servicios:</p>" +
                        "<ul style='margin:0px 0px 0px 9px; padding:0px 0px 0px 9px;'>" +
                        "<li>Descarga de aplicaciones: Se proporcionará asesoría a través de una llamada telefónica para poder descargar aplicaciones gratuitas, considerando el sistema operativo que tenga el Titular (Android o iOS).</li>" +
                        "<li>Dudas de Hardware: Se proporcionará asesoría al Titular a través de una llamada telefónica cuando requiera realizar configuraciones de: (i) mouse: (ii) teclado; (iii) bocinas; (iv) cámara; (v) dispositivos de almacenamiento externo; (vi) micrófono; e (vii) impresoras.</li>" +
                        "<li>Respaldo de contactos: Se proporcionará asesoría al Titular a través de una llamada telefónica para el respaldo de información en el caso de cambios de dispositivo móvil o en caso de formateo del equipo.</li>" +
                        "<li>Configuración de email: Se le asesorará al Titular a través de una llamada telefónica para generar una cuenta de correo electrónico (Yahoo, Hotmail, Gmail o iCloud).</li>" +
                        "<li>Configuración Móvil: Se le asesorará al Titular a través de una llamada telefónica la configuración de un dispositivo móvil nuevo, (configurar el correo electrónico, idioma, zona horaria y tipo de fuente).</li>" +
                        "<li>WIFI: Se asesorará al Titular a través de una llamada telefónica para agregar un equipo a una red inalámbrica.</li>" +
                        "<li>Antivirus: Se asesorará al Titular a través de una llamada telefónica para realizar limpiezas de virus a través de su licencia anti virus instalada a su ordenador.</li>" +
                        "<li>Recuperación de datos: Se asesorará al Titular para darle a conocer si hubo un respaldo previo, ya sea de contactos, imágenes, videos, archivos y/o correo.</li>" +
                        "<li>Sincronización de Smartwatch con Smartphone: Se brindará asesoría relacionada a la conexión vía bluetooth entre el smartwatch y el smartphone del Titular.</li>" +
                        "</ul></ul></body></html>";
            }
            // The source is set before the view is added to the layout, so the content is already
            // assigned when the view joins the page.
            mainHtmlWebView.Source = mainHTMLWeb;
            webViewLayout.Children.Add(mainHtmlWebView);
        }

        /// <summary>
        /// Pops the topmost modal page, which closes this page only when it is the page on top of
        /// the modal stack.
        /// </summary>
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
        private void Button_Clicked(object sender, EventArgs e)
        {
            // CrossMessaging.Current supplies the platform implementation of the dialer used for
            // the call below.
            var phoneDialer = CrossMessaging.Current.PhoneDialer;
            // When the device cannot place calls, the handler returns without dialing and gives
            // the user no feedback. Otherwise MakePhoneCall receives the fixed number and a
            // display name as its second argument.
            if (phoneDialer.CanMakePhoneCall)
                phoneDialer.MakePhoneCall("5550100100", "CydeLio");
        }
    }
}
