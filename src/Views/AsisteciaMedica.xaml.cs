/*
 * Shows a modal page with a fixed paragraph of HTML text in a web view and lets the user close the
 * page or start a phone call. The constructor picks the HTML by platform and adds the web view to
 * a layout defined in XAML. The two event handlers are wired from the XAML.
 */
using System;
using Plugin.Messaging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace ZensaNex.CydeLio.App.Views {
    [XamlCompilationAttribute(XamlCompilationOptions.Compile)]
    public partial class AsisteciaMedica : ContentPage {
        public AsisteciaMedica() {
            // Must run first, because it creates webViewLayout, which the constructor uses below.
            this.InitializeComponent();
            // The height is fixed and not measured from the HTML, so it has to be adjusted by hand
            // if the text changes.
            var webView = new WebView {

                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 152,
                BackgroundColor = Color.Transparent
            };

            string htmlCode = "";
            // The two HTML strings differ only in the font file URL, which uses each platform's
            // bundled-asset path. Every non-iOS platform gets the Android path.
            if(Device.RuntimePlatform == "iOS")
            {
                htmlCode = @"<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///fonts/NexaRegular.ttf')}</style></head><body  style='border:1px solid #8CC8A7; margin:0; padding:0; text-align: justify; background-color: #8CC8A7; font-family:NexaRegular; font-size: 16;' > <p style='padding-bottom:0;margin-bottom:0;'>Se podrá orientar acerca de las medidas que se deben llevar a cabo, con base en los síntomas o molestias que presente el afiliado, sin emitir un diagnóstico. Se puede realizar referencia de la Red Médica de CydeLio a costos preferenciales.</p></body></html>";
            }
            else
            {
                htmlCode = @"<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///android_asset/fonts/NexaRegular.ttf')}</style></head><body  style='border:1px solid #8CC8A7; margin:0; padding:0; text-align: justify; background-color: #8CC8A7; font-family:NexaRegular; font-size: 16;' > <p style='padding-bottom:0;margin-bottom:0;'>Se podrá orientar acerca de las medidas que se deben llevar a cabo, con base en los síntomas o molestias que presente el afiliado, sin emitir un diagnóstico. Se puede realizar referencia de la Red Médica de CydeLio a costos preferenciales.</p></body></html>";
            }
            
            webView.Source = new HtmlWebViewSource {
                Html = htmlCode
            };

            // The web view is added to a container from the XAML rather than declared there.
            webViewLayout.Children.Add(webView);
            
        }
        async void TapGestureRecognizer_Tapped_1(System.Object sender, System.EventArgs e) {
            // Closes the page by popping the modal stack, so the page is expected to have been
            // pushed modally.
            await Navigation.PopModalAsync();
        }
        async void Button_Clicked(System.Object sender, System.EventArgs e) {
            var phoneDialer = CrossMessaging.Current.PhoneDialer;
            // On a device that cannot place calls, the button does nothing and gives no feedback.
            if (phoneDialer.CanMakePhoneCall)
                phoneDialer.MakePhoneCall("5550100100", "CydeLio");
        }
    }
}
