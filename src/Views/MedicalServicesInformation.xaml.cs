/*
 * Shows a contact notice in a web view built from inline HTML, and handles taps that close the
 * page, start a phone call or open an email draft through the messaging plugin. The constructor
 * builds the web view and inserts it into a layout from the XAML. Each tap handler works on its
 * own and shares no state.
 */
using System;
using Plugin.Messaging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MedicalServicesInformation : ContentPage
    {
        public MedicalServicesInformation()
        {
            // Must run before the web view is added, because webViewLayout is created here from
            // the XAML.
            InitializeComponent();

            // The height is fixed rather than measured from the HTML, so longer text would not fit
            // in it. The transparent background lets the page show around the body.
            WebView webView = new WebView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 113,
                BackgroundColor = Color.Transparent,
            };

            string html = "";
            HtmlWebViewSource htmlSource = new HtmlWebViewSource();

            // The two HTML strings differ only in the font URL: iOS loads the font from a bundle
            // path, and other platforms from android_asset. Any text change has to be made in
            // both.
            if (Device.RuntimePlatform == Device.iOS)
            {
                html = "<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///fonts/NexaRegular.ttf')}</style></head><body  style=\"border:1px solid #f9f7f7; margin:0; padding:0; text-align: justify; background-color: #f9f7f7; font-family:NexaRegular; font-size: 16;\" > <p style='padding-bottom:0; margin-bottom:0;'>Si deseas consultar más información acerca de los servicios, comunícate al 550000-0100 o envía un correo a: contacto@servicios.example</p></body></html>";
            }
            else
            {
                html = "<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///android_asset/fonts/NexaRegular.ttf')}</style></head><body  style=\"border:1px solid #f9f7f7; margin:0; padding:0; text-align: justify; background-color: #f9f7f7; font-family:NexaRegular; font-size: 16;\" > <p style='padding-bottom:0; margin-bottom:0;'>Si deseas consultar más información acerca de los servicios, comunícate al 550000-0100 o envía un correo a: contacto@servicios.example</p></body></html>";
            }

            htmlSource.Html = html;
            webView.Source = htmlSource;
            webViewLayout.Children.Add(webView);
        }

        async void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            // This pops the modal stack, so it expects the page to have been pushed modally.
            await Navigation.PopModalAsync();
        }

        void TapGestureRecognizer_Tapped_Informacion(System.Object sender, System.EventArgs e)
        {
            var phoneDialer = CrossMessaging.Current.PhoneDialer;

            // When the device cannot dial, the tap does nothing and gives no feedback.
            if (phoneDialer.CanMakePhoneCall)
                phoneDialer.MakePhoneCall("5500000100", "Atención a Socios");
        }

        void TapGestureRecognizer_Tapped_Informacion_mail(System.Object sender, System.EventArgs e)
        {
            var emailMessenger = CrossMessaging.Current.EmailMessenger;

            // The draft opens with an empty subject and body. If email is unavailable, the tap
            // does nothing.
            if (emailMessenger.CanSendEmail)
                emailMessenger.SendEmail("contacto@servicios.example", "", "");
        }
    }
}
