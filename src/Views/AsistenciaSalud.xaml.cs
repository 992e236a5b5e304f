/*
 * Shows a fixed Spanish health-advice paragraph in a web view, closes itself on a tap, and can
 * start a phone call. The constructor must call InitializeComponent first, because that is what
 * creates webViewLayout from the XAML, and the new web view is added to it. The tap handler pops
 * the page off the modal stack. The button handler asks the messaging plugin's dialer to place a
 * call, but only when the device reports that it can.
 */
using System;
using Plugin.Messaging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AsistenciaSalud : ContentPage

    {
        public AsistenciaSalud()
        {
            InitializeComponent();

            WebView webView = new WebView();
            webView.HorizontalOptions = LayoutOptions.FillAndExpand;
            // The height is set explicitly because nothing sizes the view from its HTML, so the
            // paragraph has to fit within 170 units.
            webView.HeightRequest = 170;
            webView.BackgroundColor = Color.Transparent;

            var source = new HtmlWebViewSource();
            string htmlContent = "";
            // The two branches differ in where the font file is loaded from, which follows each
            // platform's path for bundled files. The Android body also sets padding and margin to
            // zero.
            if (Device.RuntimePlatform == Device.iOS)
            {
                htmlContent = "<!DOCTYPE html><html> " +
                          "<head><style type = 'text/css'> " +
                          "@font-face{font-family: NexaRegular;src: url('file:///fonts/NexaRegular.ttf')}</style></head>" +
                          "<body " +
                          " style=\"border:1px solid #65C1D6; " +
                          "text-align: justify; " +
                          "background-color: #65C1D6; " +
                          "font-family:NexaRegular; " +
                          "font-size: 16;\" >" +
                          " <p style='padding-bottom:0; margin-bottom:0;'>" +
                          "Se podrá brindar asesoría sobre salud sexual, salud reproductiva, planificación familiar, durante el embarazo, abarcando temas como la determinación de tiempo de gestación, ejercicios prenatales, recomendaciones sobre parto o cesárea, cambios hormonales y físicos, entre otros." +
                          "</p></body></html>";

            }
            else
            {
                htmlContent = "<!DOCTYPE html><html> " +
                          "<head><style type = 'text/css'> " +
                          "@font-face{font-family: NexaRegular;src: url('file:///android_asset/fonts/NexaRegular.ttf')}</style></head>" +
                          "<body " +
                          " style=\"border:1px solid #65C1D6; " +
                          "padding:0; margin:0; " +
                          "text-align: justify; " +
                          "background-color: #65C1D6; " +
                          "font-family:NexaRegular; " +
                          "font-size: 16;\" >" +
                          " <p style='padding-bottom:0; margin-bottom:0;'>" +
                         "Se podrá brindar asesoría sobre salud sexual, salud reproductiva, planificación familiar, durante el embarazo, abarcando temas como la determinación de tiempo de gestación, ejercicios prenatales, recomendaciones sobre parto o cesárea, cambios hormonales y físicos, entre otros." +
                              "</p></body></html>";
            }
            source.Html = htmlContent;
            webView.Source = source;

            webViewLayout.Children.Add(webView);
        }

        async void TapGestureRecognizer_Tapped_1(System.Object sender, System.EventArgs e)
        {
            // This assumes the page was shown with a modal push, since it removes the top page
            // from the modal stack.
            await Navigation.PopModalAsync();
        }

        async void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            var phoneDialer = CrossMessaging.Current.PhoneDialer;
            // When the device cannot place calls, tapping the button has no effect.
            if (phoneDialer.CanMakePhoneCall)
                phoneDialer.MakePhoneCall("5550100000", "CydeLio");
        }
    }
}
