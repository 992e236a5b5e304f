/*
 * Shows a fixed block of formatted text in a WebView and offers two actions: closing the page and
 * dialing a fixed number. The constructor builds the WebView in code after the XAML is loaded and
 * appends it to the XAML layout webViewLayout. The HTML is chosen per platform, and the two
 * variants differ only in the URL of the bundled NexaRegular font. The tap handler pops the modal
 * stack, and the button handler places a call through Plugin.Messaging when the device reports
 * that it can.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AsistenciaHogar : ContentPage
	{
		public AsistenciaHogar()
		{
			// This must run first, because it creates webViewLayout from the XAML; the
			// Children.Add call at the end of the constructor depends on it.
			InitializeComponent();

			var webView = new WebView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = 946,
				BackgroundColor = Color.Transparent,
				Source = new HtmlWebViewSource
				{
					Html = Device.RuntimePlatform == "iOS" ?
					"<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///fonts/NexaRegular.ttf')}</style></head><body " +
					" style=\"border:1px solid #685195; margin:0; padding:0; text-align: justify; background-color: #685195; font-family:NexaRegular; color:white; font-size: 16;\" > " +
					"<p>Se brindará la asesoría de manera ilimitada y se realizará la coordinación de los servicios con costos preferenciales. Cabe mencionar que el afiliado cuenta con un servicio gratuito anual hasta por $500 m.n. de cualquiera de los siguientes servicios:</p>" +
					"<ul style='margin:0px 0px 0px 9px; padding:0px 0px 0px 9px;'>" +
					"<li>Vidriería: Para el cambio de vidrios rotos en puertas y/o ventanas que den a la calle y atenten contra la seguridad del hogar y sus habitantes. Queda excluida cualquier reparación o reemplazo de cualquier elemento que se encuentre en el interior del domicilio.</li>" +
					"<li>Cerrajero: Para la apertura de puertas por extravío de llaves y reparación de cerraduras en las puertas exteriores del acceso al inmueble. Queda excluido el servicio de duplicados o hechura de llaves. El afiliado deberá encontrarse presente en todo momento mientras se realiza el servicio solicitado. El servicio se proporcionará siempre y cuando el afiliado acredite su residencia o propiedad del inmueble.</li>" +
					"<li>Plomero: Para cualquier servicio de fallas o fugas en las instalaciones hidráulicas y sanitarias que requieran reparación. Quedan excluidas todas las reparaciones de filtraciones o humedad, aun y cuando sean originadas por los servicios cubiertos, así como los servicios de mantenimiento a los mismos.</li>" +
					"<li>Electricidad: Para cualquier servicio por fallas en las instalaciones eléctricas que requiera reparación dentro del inmueble del usuario. No se cubren reparaciones derivadas de servicios de mantenimiento. No se cubren aparatos electrodomésticos/electrónicos que no funcionen debido a una falla eléctrica. No se cubren fallas eléctricas derivadas de la propiedad en condominio.</li>" +
					"</ul></body>" +
					"</html>"
					: 
					"<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///android_asset/fonts/NexaRegular.ttf')}</style></head><body " +
					" style=\"border:1px solid #685195; margin:0; padding:0; text-align: justify; background-color: #685195; font-family:NexaRegular; color:white; font-size: 16;\" > " +
					"<p>Se brindará la asesoría de manera ilimitada y se realizará la coordinación de los servicios con costos preferenciales. Cabe mencionar que el afiliado cuenta con un servicio gratuito anual hasta por $500 m.n. de cualquiera de los siguientes servicios:</p>" +
					"<ul style='margin:0px 0px 0px 9px; padding:0px 0px 0px 9px;'>" +
					"<li>Vidriería: Para el cambio de vidrios rotos en puertas y/o ventanas que den a la calle y atenten contra la seguridad del hogar y sus habitantes. Queda excluida cualquier reparación o reemplazo de cualquier elemento que se encuentre en el interior del domicilio.</li>" +
					"<li>Cerrajero: Para la apertura de puertas por extravío de llaves y reparación de cerraduras en las puertas exteriores del acceso al inmueble. Queda excluido el servicio de duplicados o hechura de llaves. El afiliado deberá encontrarse presente en todo momento mientras se realiza el servicio solicitado. El servicio se proporcionará siempre y cuando el afiliado acredite su residencia o propiedad del inmueble.</li>" +
					"<li>Plomero: Para cualquier servicio de fallas o fugas en las instalaciones hidráulicas y sanitarias que requieran reparación. Quedan excluidas todas las reparaciones de filtraciones o humedad, aun y cuando sean originadas por los servicios cubiertos, así como los servicios de mantenimiento a los mismos.</li>" +
					"<li>Electricidad: Para cualquier servicio por fallas en las instalaciones eléctricas que requiera reparación dentro del inmueble del usuario. No se cubren reparaciones derivadas de servicios de mantenimiento. No se cubren aparatos electrodomésticos/electrónicos que no funcionen debido a una falla eléctrica. No se cubren fallas eléctricas derivadas de la propiedad en condominio.</li>" +
					"</ul></body>" +
					"</html>"
				}
			};

			// The WebView is held in a local only, so after this line the layout's Children
			// collection is the reference to it shown in this code.
			webViewLayout.Children.Add(webView);
		}

		/// <summary>
		/// This is async void because it is an event handler. An exception thrown by PopModalAsync
		/// cannot be awaited by a caller and surfaces on the UI context instead.
		/// </summary>
		async void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
		{
			// This removes the top page of the modal stack, which is this page only when it was
			// pushed modally.
			await Navigation.PopModalAsync();
		}

		void Button_Clicked(System.Object sender, System.EventArgs e)
		{
			// This gets the dialer from the plugin's cross-platform singleton, so no platform code
			// is needed here.
			var phoneDialer = Plugin.Messaging.CrossMessaging.Current.PhoneDialer;
			// When the device reports that it cannot place calls, the tap does nothing and shows
			// no message.
			if (phoneDialer.CanMakePhoneCall)
			{
				// The second argument goes to the plugin's name parameter, alongside the number
				// that is dialed.
				phoneDialer.MakePhoneCall("5550100000", "CydeLio");
			}
		}
	}
}
