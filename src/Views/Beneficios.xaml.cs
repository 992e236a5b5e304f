/*
 * Code-behind for a benefits menu page whose tap handlers open other pages as modals. Explorar,
 * Cerca, Promociones and Informacion first probe a portal URL on a worker thread through
 * CheckInternetConnection, then either push their page or show a connection alert. Escanear builds
 * a barcode scanner page with a cancel bar and stores it in the shared scanPage field. The
 * scan-result callback and Abort_Clicked both read that field. Two further handlers just close the
 * topmost modal page.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;


namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Beneficios : ContentPage
    {
        /// <summary>
        /// Set by each Escanear tap, replacing the previous page. The result callback and
        /// Abort_Clicked read it, so they act on the most recently created scanner.
        /// </summary>
        public ZXingScannerPage scanPage;
        public Beneficios()
        {
            InitializeComponent();
        }

        private async void TapGestureRecognizer_Tapped_Explorar(object sender, EventArgs e)
        {

            // Stays true for the whole probe, up to the 10 s request timeout, and is cleared only
            // after the push or the alert completes.
            IsBusy = true;

            // Task.Run keeps the blocking web request off the UI thread, and the await resumes
            // here before any navigation happens.
            if (await Task.Run(CheckInternetConnection))
            {
                await Navigation.PushModalAsync(new Filters());
            }
            else
            {
                await DisplayAlert("Error", "Conexión a internet requerida.", "Aceptar");

            }

            IsBusy = false;
           

        }

        private async void TapGestureRecognizer_Tapped_Cerca(object sender, EventArgs e)
        {

            IsBusy = true;
            if (await Task.Run(CheckInternetConnection))
            {
                await Navigation.PushModalAsync(new  ProvidersUbicationView());
            }
            else
            {
                await DisplayAlert("Error", "Conexión a internet requerida.", "Aceptar");

            }


            IsBusy = false;
            


        }

        private async void TapGestureRecognizer_Tapped_Promociones(object sender, EventArgs e)
        {
            IsBusy = true;
            if (await Task.Run(CheckInternetConnection))
            {
                await Navigation.PushModalAsync(new CarouselPagePromotions());
            }
            else
            {
                await DisplayAlert("Error", "Conexión a internet requerida.", "Aceptar");

            }

            IsBusy = false;

            
        }

        private async void TapGestureRecognizer_Tapped_Escanear(object sender, EventArgs e)
        {
            IsBusy = true;

            // The 18-unit top margin pushes the cancel bar down from the top edge of the camera
            // view.
            var scannerOverlay = new StackLayout
            {
                Margin = new Thickness(0, 18, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };

            var cancelBar = new StackLayout()
            {
                BackgroundColor = Color.FromHex("#685296"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };

            var cancelButton = new Button
            {
                Text = "Cancelar",
                TextColor = Color.White,
                FontFamily = "Nexa-Bold",
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),

                BackgroundColor = Color.FromHex("#685296"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // This overlay button is the user's only way to close the scanner without scanning a
            // code.
            cancelButton.Clicked += Abort_Clicked;

            cancelBar.Children.Add(cancelButton);
            scannerOverlay.Children.Add(cancelBar);

            // TryHarder spends more effort on each frame and TryInverted also tries inverted
            // images, so decoding is slower but finds more codes.
            var ZxingOptions = new MobileBarcodeScanningOptions
            {
                AutoRotate = false,
                TryInverted = true,
                TryHarder = true
            };

            scanPage = new ZXingScannerPage(ZxingOptions,scannerOverlay);
            


            // Results arrive off the main thread. Scanning is stopped first so no more results are
            // raised while the page is closing; a result raised after that is dropped, so the
            // scanner is closed and the code shown once.
            scanPage.OnScanResult += (result) =>
            {
                if (!scanPage.IsScanning)
                    return;

                // Stop scanning
                scanPage.IsScanning = false;

                // The format name is read here, before control moves to the main thread.
                string typeCode = result.BarcodeFormat.ToString();

                Device.BeginInvokeOnMainThread(() =>
                {
                    // The pop is not awaited, so the alert is requested as soon as the pop starts.
                    Navigation.PopModalAsync();

                    DisplayAlert("El tipo de código es : "+typeCode, "El texto es : "+result.Text, "OK");
                });



            };
            // IsBusy is cleared once the scanner is shown, not when scanning ends.
            await Navigation.PushModalAsync(scanPage);

            IsBusy = false;

        }

     

        void Abort_Clicked(object sender, EventArgs e)
        {
            // Scanning is switched off before the pop, so the IsScanning check in the result
            // callback drops any result raised while the page closes.
            Device.BeginInvokeOnMainThread(async () =>
            {
                scanPage.IsScanning = false;
                await Navigation.PopModalAsync();
            });
        }
       
        /// <summary>
        /// Unlike the other probing handlers, this one leaves IsBusy unchanged during the check.
        /// </summary>
        private async void TapGestureRecognizer_Tapped_Informacion(object sender, EventArgs e)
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
        /// Closes whatever page is on top of the modal stack.
        /// </summary>
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        /// <summary>
        /// Does the same as TapGestureRecognizer_Tapped and closes the top modal page.
        /// </summary>
        private async void TapGestureRecognizer_Tapped_3(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        /// <summary>
        /// Blocks the calling thread for up to the 10 s timeout, so the tap handlers run it on a
        /// worker thread. Any WebException, including an HTTP error status, gives false; other
        /// exceptions reach the calling handler.
        /// </summary>
        public bool CheckInternetConnection()
        {
            try
            {
                var url = "https://members-portal.example/empresa/";
                System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
                // The timeout is in milliseconds, so 10000 gives 10 s.
                request.Timeout = 10000; // timeout 10s
                // For an HTTP error status, GetResponse throws a WebException instead of returning
                // a response. The response is closed right away because only reachability matters.
                System.Net.WebResponse response = request.GetResponse();
                response.Close();
                
                return true;
            }
            catch (System.Net.WebException)
            {
                return false;
            }
            
            

        }
    }
}
