/*
 * Shows a page whose tap handlers close it, open a medical services information page, or launch a
 * full-screen barcode scanner as a modal page. The scanner page gets a purple top bar with a
 * cancel button. It is kept in the scanPage field so both the cancel handler and the result
 * handler can stop scanning. On the first result, scanning is switched off, the scanner is closed
 * on the main thread and an alert shows the barcode format and text.
 */
using System;
using ZensaNex.CydeLio.App.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing;
using ZXing.Mobile;
using ZXing.Net.Mobile;
using ZXing.Net.Mobile.Forms;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PuntosRecompensa : ContentPage
    {
        /// <summary>
        /// Assigned only when the scanner is launched; Abort_Clicked reads it, which works because
        /// the cancel button exists only inside that scanner page.
        /// </summary>
        public ZXingScannerPage scanPage;
        public PuntosRecompensa()
        {
            InitializeComponent();
        }

        async void TapGestureRecognizer_Tapped_arrow(object sender, EventArgs e)
        {
			// Closes this page, which is expected to be on the modal stack.
			await Navigation.PopModalAsync();
		}

        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            
        }
        
        async void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        async void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
        {
            var cancelButton = new Button
            {
                Text = "Cancelar",
                TextColor = Color.White,
                FontFamily = "Nexa-Bold",
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                BackgroundColor = Color.FromHex("#685296"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // The cancel button stops the camera and closes the scanner rather than this page.
            cancelButton.Clicked += Abort_Clicked;

            var cameraScannerOverlayTopBar = new StackLayout
            {
                Margin = new Thickness(0, 18, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = {
					new StackLayout {   
                        BackgroundColor = Color.FromHex("#685296"), 
                        HorizontalOptions = LayoutOptions.FillAndExpand, 
                        Children = {
							cancelButton
						}
					}
				}
            };


            // TryInverted also tries light-on-dark codes and TryHarder spends more time per frame
            // for better decoding.
            var scanOptions = new MobileBarcodeScanningOptions
            {
                AutoRotate = false,
                TryInverted = true,
                TryHarder = true
            };



            // The top bar is passed as the overlay, so it is drawn over the camera view.
            scanPage = new ZXingScannerPage(scanOptions, cameraScannerOverlayTopBar);

            await Navigation.PushModalAsync(scanPage);

            // Register for the scanned result and then stop the scanning when there is a result.
            scanPage.OnScanResult += (result) =>
            {
                // Results arrive off the UI thread; scanning stops first so no second result is
                // reported while the page closes, and one that was already raised is dropped.
                if (!scanPage.IsScanning)
                    return;
                scanPage.IsScanning = false;
                // The format enum becomes its name, such as QR_CODE, for the alert title.
                var barcodeFormat = (result.BarcodeFormat).ToString();
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Closes the topmost modal, the scanner page, leaving this page visible under
                    // the alert.
                    Navigation.PopModalAsync();
                    this.DisplayAlert("El tipo de código es : " + barcodeFormat, "El texto es : " + result.Text, "OK");

                });
            };



        }

        void Abort_Clicked(object sender, EventArgs e)
        {
            // Navigation has to run on the UI thread, so stopping and closing are queued there.
            Device.BeginInvokeOnMainThread(async () => {
                scanPage.IsScanning = false;
                await Navigation.PopModalAsync();
            });
        }

        async void TapGestureRecognizer_Tapped_3(object sender, EventArgs e)
        {
            // Pushed as a modal on top of this page, so closing it returns here.
            Navigation.PushModalAsync(new MedicalServicesInformation());
        }
    }
}
