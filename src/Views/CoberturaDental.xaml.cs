/*
 * Shows dental coverage terms in Spanish as styled HTML inside a WebView, and handles three taps:
 * closing the modal page, opening a PDF in the browser and dialing a phone number. The constructor
 * builds the WebView in code and adds it to the webViewLayout container declared in the XAML. The
 * iOS and non-iOS HTML differ only in the URL of the embedded font file.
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
    public partial class CoberturaDental : ContentPage
    {
        public CoberturaDental()
        {
            // This must run first because it creates the XAML-named elements, including
            // webViewLayout, which is used at the end of the constructor.
            InitializeComponent();
            // The height is fixed at 709 units rather than measured from the HTML. Text that is
            // longer or shorter does not resize the view.
            var webView = new WebView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 709,
                BackgroundColor = Color.Transparent
            };

            var htmlSource = new HtmlWebViewSource();
            string myhtml="";

            // Only the exact string "iOS" takes this branch. Android and any other platform use
            // the android_asset font path in the else branch.
            if (Device.RuntimePlatform == "iOS")
            {
                myhtml = "<!DOCTYPE html>" +
                    "<html> " +
                    "<head>" +
                    "<style type = 'text/css'> " +
                    "@font-face" +
                    "{font-family: NexaRegular;src: url('file:///fonts/NexaRegular.ttf')" +
                    "}" +
                    "</style>" +
                    "</head>" +
                    "<body  style=\"border:1px solid #D0235C; margin:0; padding:0;  text-align: justify; background-color: #D0235C; font-family:NexaRegular; color:white; font-size: 16;\" > " +
                    "<p>Este seguro es respaldado por Dentegra Seguros Dentales, S.A.</p>" +
                "<p>Definición de Urgencia Dental:\u00A0Aquella situación extraordinaria que implique una dolencia física, que requiera de manera imperiosa la atención inmediata del dentista para prevenir un daño físico o\u00A0disminuir una dolencia.</p>" +
                "<p>En caso de que el Afiliado de Socios Plus necesite atención dental por urgencia, deberá comunicarse al Centro de Atención Telefónica de Socios Plus, donde uno de los asesores le ayudará indicándole el nombre del Odontólogo de la Red de Dentegra que lo puede atender de manera inmediata y gratuita hasta por la cantidad de $10,000 m.n. al año.</p>" +
                "<p>Cuando sean varias las urgencias dentales durante la vigencia de la membresía de Socios Plus, la Compañía pagará la suma de las atenciones correspondientes a cada una, hasta una cantidad que en ningún caso será superior a la Suma Asegurada para esta Cobertura.</p>" +
                "<p style='padding-bottom:0; margin-bottom:0;'>El Afiliado de Socios Plus cuenta de manera gratuita con dos profilaxis (limpieza) y una consulta de valoración al año con la Red de Dentegra, además de tener acceso a costos preferenciales para tratamientos que estén fuera del término Urgencia.</p>" +
                    "</body>" +
                    "</html>";
            }
            else
            {
                myhtml = "<!DOCTYPE html>" +
                "<html> " +
                "<head>" +
                "<style type = 'text/css'> " +
                "@font-face" +
                "{font-family: NexaRegular;src: url('file:///android_asset/fonts/NexaRegular.ttf')" +
                "}" +
                "</style>" +
                "</head>" +
                "<body  style=\"border:1px solid #D0235C; margin:0; padding:0;  text-align: justify; background-color: #D0235C; font-family:NexaRegular; color:white; font-size: 16;\" > " +
                    "<p>Este seguro es respaldado por Dentegra Seguros Dentales, S.A.</p>" +
                    "<p>Definición de Urgencia Dental:\u00A0Aquella situación extraordinaria que implique una dolencia física, que requiera de manera imperiosa la atención inmediata del dentista para prevenir un daño físico o\u00A0disminuir una dolencia.</p>" +
                    "<p>En caso de que el Afiliado de Socios Plus necesite atención dental por urgencia, deberá comunicarse al Centro de Atención Telefónica de Socios Plus, donde uno de los asesores le ayudará indicándole el nombre del Odontólogo de la Red de Dentegra que lo puede atender de manera inmediata y gratuita hasta por la cantidad de $10,000 m.n. al año.</p>" +
                    "<p>Cuando sean varias las urgencias dentales durante la vigencia de la membresía de Socios Plus, la Compañía pagará la suma de las atenciones correspondientes a cada una, hasta una cantidad que en ningún caso será superior a la Suma Asegurada para esta Cobertura.</p>" +
                    "<p style='padding-bottom:0; margin-bottom:0;'>El Afiliado de Socios Plus cuenta de manera gratuita con dos profilaxis (limpieza) y una consulta de valoración al año con la Red de Dentegra, además de tener acceso a costos preferenciales para tratamientos que estén fuera del término Urgencia.</p>" +
                    "</body>" +
                    "</html>";
            }
            

            // The string is assigned to the source before the source is given to the WebView, so
            // the view receives content that is already complete.
            htmlSource.Html = myhtml;
            webView.Source = htmlSource;

            // The WebView is not part of the XAML. It appears only once it is added here, as a
            // child of the layout declared in the XAML.
            webViewLayout.Children.Add(webView);
        }

        /// <summary>
        /// Closes this page by popping it from the modal stack. This assumes the page was pushed
        /// with PushModalAsync.
        /// </summary>
        async void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        async void TapGestureRecognizer_Tapped_1(System.Object sender, System.EventArgs e)
        {
            // Hands the percent-encoded PDF address to the platform browser through the share
            // plugin. The app itself does not download or display the file.
            await CrossShare.Current.OpenBrowser("https://portal.example/data/tmpuploads/seguros/SALUD%20PLAN%20%C3%93PALO.PDF");
        }

        void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            var phoneDialer = CrossMessaging.Current.PhoneDialer;
            // On devices that cannot place calls, such as tablets without telephony, the tap does
            // nothing and no message is shown to the user.
            if (phoneDialer.CanMakePhoneCall)
                phoneDialer.MakePhoneCall("5550000000", "Socios Plus");
        }
    }
}
