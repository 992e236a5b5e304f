/*
 * Shows a fixed Spanish paragraph in a WebView styled with a bundled font, dismisses itself as a
 * modal page when tapped, and starts a phone call through the Plugin.Messaging dialer. The
 * constructor builds the WebView in code and adds it to a layout declared in XAML.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AsistenciaPsicologica : ContentPage
	{
		public AsistenciaPsicologica ()
		{			
			// This must run first so that webViewLayout, which is declared in XAML, exists before
			// the WebView is added to it at the end.
			InitializeComponent ();
            string html = "";
            if (Device.RuntimePlatform == Device.iOS)
            {
                html = @"<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///fonts/NexaRegular.ttf')}</style></head><body  style=""border:1px solid #C9D649; margin:0; padding:0; text-align: justify; background-color: #C9D649; font-family:NexaRegular; font-size: 16;"" > <p style='margin-bottom:0; padding-bottom:0'>Se podrá brindar atención emocional en temas como violencia intrafamiliar, uso de drogas, ruptura familiar, crisis emocional, bullying, pérdida de empleo, entre otros.</p></body></html>";
            }
            else
            {
                html = @"<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///android_asset/fonts/NexaRegular.ttf')}</style></head><body  style=""border:1px solid #C9D649; margin:0; padding:0; text-align: justify; background-color: #C9D649; font-family:NexaRegular; font-size: 16;"" > <p style='margin-bottom:0; padding-bottom:0'>Se podrá brindar atención emocional en temas como violencia intrafamiliar, uso de drogas, ruptura familiar, crisis emocional, bullying, pérdida de empleo, entre otros.</p></body></html>";
            }
            // The height is fixed at 114 rather than measured from the HTML, so the WebView does
            // not resize to fit the text.
            WebView webView = new WebView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 114,
                BackgroundColor = Color.Transparent,
                Source = new HtmlWebViewSource
                {
                    Html = html
                }
            };
            webViewLayout.Children.Add(webView);
        }

		/// <summary>
		/// PopModalAsync expects this page to have been pushed modally.
		/// </summary>
		async void TapGestureRecognizer_Tapped_1(System.Object sender, System.EventArgs e)
		{
            await Navigation.PopModalAsync();
        }

        async void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            var phoneDialer = Plugin.Messaging.CrossMessaging.Current.PhoneDialer;
            // If the device cannot place calls, the click does nothing and shows no message.
            if (phoneDialer.CanMakePhoneCall)
            {
                phoneDialer.MakePhoneCall("5550100123", "CydeLio");
            }
        }
    }
}
