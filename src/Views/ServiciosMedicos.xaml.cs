/*
 * Shows a medical services page. The constructor builds a short HTML paragraph whose font path
 * depends on the platform, loads it into a WebView and adds that view to a layout declared in
 * XAML. Three tap handlers each call CheckInternetConnection on a worker thread. If the probe
 * succeeds they push a modal page; otherwise they show an alert. A fourth handler pops the current
 * modal page.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.IO;
using Newtonsoft.Json.Linq;

using System.Net;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiciosMedicos : ContentPage
    {
        public ServiciosMedicos()
        {

            // InitializeComponent creates webViewLayout from the XAML, so it must run before the
            // view is added at the end of the constructor.
            InitializeComponent();

            WebView webView = new WebView();
            webView.HorizontalOptions = LayoutOptions.FillAndExpand;
            // The height is fixed at 170 units, so longer HTML text does not make the view taller.
            webView.HeightRequest = 170;
            // With a transparent view, only the body's own background color, set in the HTML, is
            // visible.
            webView.BackgroundColor = Color.Transparent;

            HtmlWebViewSource htmlWebViewSource = new HtmlWebViewSource();
            string TextosParaEmpresa = "";

            if (Device.RuntimePlatform == "iOS")
            {
                TextosParaEmpresa = "<!DOCTYPE html>" +
                         "<html>" +
                         " <head>" +
                         "<style type = 'text/css'>" +
                             " @font-face" +
                             "{" +
                             "font-family: NexaRegular;" +
                            "src: url('file:///fonts/NexaRegular.ttf')" +
                            "}" +
                         "</style>" +
                           "</head>" +
                "<body  style=\"border:1px solid #62C1D7; margin:0; padding:0; text-align: justify; background-color: #62C1D7; font-family:NexaRegular; font-size: 16;\" >" +
                             " <p style='padding-bottom:0; margin-bottom:0;'>En nuestra Red Médica podrás encontrar una gran variedad de servicios con costos preferenciales tales como: consultas de médicos especialistas y sub-especialistas, ambulancias, hospitalización, estudios de diagnóstico y gabinete, medicamentos, check up's, entre otros más.</p>" +
                           "</body>" +
                         "</html>";

            }

            else
            {
                TextosParaEmpresa = "<!DOCTYPE html>" +
                         "<html>" +
                         " <head>" +
                         "<style type = 'text/css'>" +
                             " @font-face" +
                             "{" +
                             "font-family: NexaRegular;" +
                            "src: url('file:///android_asset/fonts/NexaRegular.ttf')" +
                            "}" +
                         "</style>" +
                           "</head>" +
                             "<body  style=\"border:1px solid #62C1D7; margin:0; padding:0; text-align: justify; background-color: #62C1D7; font-family:NexaRegular; font-size: 16;\" >" +
                             " <p style='padding-bottom:0; margin-bottom:0;'>En nuestra Red Médica podrás encontrar una gran variedad de servicios con costos preferenciales tales como: consultas de médicos especialistas y sub-especialistas, ambulancias, hospitalización, estudios de diagnóstico y gabinete, medicamentos, check up's, entre otros más.</p>" +
                           "</body>" +
                         "</html>";
            }

            // HtmlWebViewSource renders this string directly, so no file or network request is
            // needed for the text.
            htmlWebViewSource.Html = TextosParaEmpresa;
            webView.Source = htmlWebViewSource;

            this.webViewLayout.Children.Add(webView);

        }

        async void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {

            // This only works if the page was shown modally; otherwise the modal stack has nothing
            // of this page to pop.
            await Navigation.PopModalAsync(); 



        }



        async void TapGestureRecognizer_Tapped_Explorar(System.Object sender, System.EventArgs e)
        {
            
            // Task.Run keeps the blocking probe off the UI thread. The await then resumes on the
            // UI context, so the navigation and the alert run there.
            if (await Task.Run(CheckInternetConnection))
            {
                await Navigation.PushModalAsync(new RedPrestadoresSrviciosMedicos());
            }
            else
            {
                await DisplayAlert("Error", "Conexión a internet requerida.", "Aceptar");
            }
        }

        /// <summary>
        /// Same pattern as the explore handler, but it opens a different page after the probe
        /// succeeds.
        /// </summary>
        async void TapGestureRecognizer_Tapped_Cerca(System.Object sender, System.EventArgs e)
        {
            if (await Task.Run(CheckInternetConnection))
            {
                await Navigation.PushModalAsync(new ImHereMedicalServices());
            }
            else
            {
                await DisplayAlert("Error", "Conexión a internet requerida.", "Aceptar");
            }
        }

        /// <summary>
        /// Same probe-then-navigate pattern, this time for the information page.
        /// </summary>
        async void TapGestureRecognizer_Tapped_Informacion(System.Object sender, System.EventArgs e)
        {
            if (await Task.Run(CheckInternetConnection))
            {
                await Navigation.PushModalAsync(new MedicalServicesInformation());
            }
            else
            {
                await DisplayAlert("Error", "Conexión a internet requerida.", "Aceptar");
            }
        }

        /// <summary>
        /// Returns true if any response arrives within the timeout. It returns false on a
        /// WebException, which covers name-resolution failures, refused connections, timeouts and
        /// HTTP error statuses. Exceptions of any other type are not caught and reach the caller.
        /// </summary>
        public bool CheckInternetConnection()
        {
            var url = "https://members.example/empresa/";
            try
            {
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
                request.Timeout = 10000;
                // Synchronous and blocking for up to the 10000 ms timeout (10 seconds), so the
                // tap handlers run it on a worker thread, not on the UI thread.
                WebResponse response = request.GetResponse();
                // Closing the response frees the underlying connection, so repeated probes do not
                // hold open connections to the same host.
                response.Close();
                return true;
            }
            catch (WebException)
            {
                // The caller cannot tell a timeout from a server error; both are reported only as
                // no connection.
                return false;
            }
        }


    }

}
