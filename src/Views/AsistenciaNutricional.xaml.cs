/*
 * Shows a modal page with a fixed nutrition-advice paragraph and lets the user close it or place a
 * phone call. The constructor builds the HTML in code, picking the embedded font path by platform,
 * and inserts the web view into a layout declared in XAML. The close tap and the call button are
 * handled separately and share no state.
 */
using Plugin.Messaging;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AsistenciaNutricional : ContentPage
    {
        public AsistenciaNutricional()
        {
            InitializeComponent();

            var webView = new WebView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 132,
               
                BackgroundColor = Color.Transparent,
                Source = new HtmlWebViewSource
                {
                    Html = Device.RuntimePlatform == "iOS"
                    ? "<!DOCTYPE html><html> " +
                    "<head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///fonts/NexaRegular.ttf')}</style></head>" +
                    "<body  style=\"border:1px solid #FAB94D; margin:0; padding:0; text-align: justify; background-color: #FAB94D; font-family:NexaRegular; font-size: 16;\" > " +
                    "<p style='margin-bottom:0; padding-bottom:0;'>Se podrá brindar asesoría sobre desórdenes alimenticios, suplementos, planes de alimentación, " +
                    "eventos deportivos, mejora de hábitos alimenticios y prevención de enfermedades, entre otras.</p></body></html>"

                    : "<!DOCTYPE html><html> " +
                    "<head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///android_asset/fonts/NexaRegular.ttf')}</style></head>" +
                    "<body  style=\"border:1px solid #FAB94D; margin:0; padding:0; text-align: justify; background-color: #FAB94D; font-family:NexaRegular; font-size: 16;\" > " +
                    "<p style='margin-bottom:0; padding-bottom:0;'>Se podrá brindar asesoría sobre desórdenes alimenticios, suplementos, planes de alimentación, " +
                    "eventos deportivos, mejora de hábitos alimenticios y prevención de enfermedades, entre otras.</p></body></html>"

                }
            };

            // webViewLayout is created by InitializeComponent, so that call must come first or
            // this line would hit a null reference.
            webViewLayout.Children.Add(webView);
        }


        async void TapGestureRecognizer_Tapped_1(System.Object sender, System.EventArgs e)
        {
            // PopModalAsync only fits when this page was pushed modally.
            await Navigation.PopModalAsync();
        }

        async void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            var phoneDialer = CrossMessaging.Current.PhoneDialer;

            // On devices that report no calling ability, the click has no visible effect.
            if (phoneDialer.CanMakePhoneCall)
            {
                // The number and display name are hard-coded and passed to the platform dialer
                // through the messaging plugin.
                phoneDialer.MakePhoneCall("5550100100", "CydeLio");
            }
        }
    }
}
