/*
 * Shows a fixed Spanish text block about veterinary advice for pets, rendered as HTML in a WebView
 * that the constructor adds to a layout declared in XAML. A tap handler closes the page by popping
 * it off the modal stack. A button handler asks the messaging plugin's dialer to place a phone
 * call, but only when the device reports it can.
 */
using System;
using Plugin.Messaging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AsistenciaMascotas : ContentPage
	{
		public AsistenciaMascotas ()
		{
			// This must run first: it creates webViewLayout from the XAML, and the web view is
			// added to that layout further down.
			InitializeComponent ();

            WebView webView = new WebView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 674,
                BackgroundColor = Color.Transparent,                
                Source = new HtmlWebViewSource
                {
                    Html = Device.RuntimePlatform == "iOS"
                          ? @"<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///fonts/NexaRegular.ttf')}</style></head><body  style=""border:1px solid #D0235C; margin:0; padding:0; text-align: justify; background-color: #D0235C; font-family:NexaRegular; color: white; font-size: 16;"" > <p>Se podrá brindar la orientación que requiera el Afiliado acerca de vacunas, alimentación, periodos de celo, primeros auxilios y cualquier otra de índole veterinario.</p><p>El asesor veterinario podrá hacer uso de cuestionarios y herramientas que considere necesarias para tener un mejor conocimiento del animal en cuestión, siempre y cuando el Afiliado esté de acuerdo, además de brindar recomendaciones que puedan facilitar la vida saludable e interacción de sus animales para con el Afiliado.</p><p>En caso de que se determine que existen factores de riesgo agregado que puedan desarrollar un trastorno grave en la salud de las mascotas o animales, las cuales podrían dañarlos a sí mismos o a alguien más, se debe informar al Afiliado que, debido a la información recibida, tendrá que acudir a recibir consulta presencial con un veterinario a la brevedad, para tener un oportuno diagnóstico y tratamiento, y que aunque se brindará asesoría veterinaria, se requiere que sea visto y evaluado por un profesional para que el seguimiento sea más preciso.</p><p style='margin-bottom:0;padding-bottom:0;'>Se le podrán ofrecer algunos médicos veterinarios en convenio en la zona donde se encuentre.</p></body></html>"
                          : @"<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///android_asset/fonts/NexaRegular.ttf')}</style></head><body  style=""border:1px solid #D0235C; margin:0; padding:0; text-align: justify; background-color: #D0235C; font-family:NexaRegular; color:white; font-size: 16;"" > <p>Se podrá brindar la orientación que requiera el Afiliado acerca de vacunas, alimentación, periodos de celo, primeros auxilios y cualquier otra de índole veterinario.</p><p>El asesor veterinario podrá hacer uso de cuestionarios y herramientas que considere necesarias para tener un mejor conocimiento del animal en cuestión, siempre y cuando el Afiliado esté de acuerdo, además de brindar recomendaciones que puedan facilitar la vida saludable e interacción de sus animales para con el Afiliado.</p><p>En caso de que se determine que existen factores de riesgo agregado que puedan desarrollar un trastorno grave en la salud de las mascotas o animales, las cuales podrían dañarlos a sí mismos o a alguien más, se debe informar al Afiliado que, debido a la información recibida, tendrá que acudir a recibir consulta presencial con un veterinario a la brevedad, para tener un oportuno diagnóstico y tratamiento, y que aunque se brindará asesoría veterinaria, se requiere que sea visto y evaluado por un profesional para que el seguimiento sea más preciso.</p><p style='margin-bottom:0;padding-bottom:0;'>Se le podrán ofrecer algunos médicos veterinarios en convenio en la zona donde se encuentre.</p></body></html>"
                }
            };

            // The view is added in code, not declared in XAML, because its source depends on the
            // platform check above.
            webViewLayout.Children.Add(webView);
        }

        async void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            // The page only closes this way if it was shown with a modal push.
            await Navigation.PopModalAsync();
        }

        void Button_Clicked(object sender, EventArgs e)
        {
            var phoneDialer = CrossMessaging.Current.PhoneDialer;

            // When the device cannot place calls, the handler returns without any message to the
            // user.
            if (phoneDialer.CanMakePhoneCall)
            {
                // The number and display name are fixed literals and are passed to the dialer
                // exactly as written.
                phoneDialer.MakePhoneCall("5550000000", "CydeLio");
            }
        }
    }
}
