// Stand-in for the ZXing.Net.Mobile.Forms package (not served here): the camera scanner page and
// view. There is no camera; the device shows the page a picture (a grayscale frame) and the page
// decodes it with the served ZXing.Net, handing a real ZXing.Result on as the camera would.
using System;
using ZXing.Common;
using ZXing.Mobile;
using Xamarin.Forms;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public bool? AutoRotate { get; set; }
        public bool? TryInverted { get; set; }
        public bool? TryHarder { get; set; }
    }
}

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerView : View
    {
        public bool IsScanning { get; set; }
    }

    public class ZXingScannerPage : ContentPage
    {
        readonly MobileBarcodeScanningOptions options;

        public ZXingScannerPage(MobileBarcodeScanningOptions options = null, View customOverlay = null)
        {
            this.options = options ?? new MobileBarcodeScanningOptions();
            Content = customOverlay;
            IsScanning = true;
        }

        public bool IsScanning { get; set; }

        public event Action<Result> OnScanResult;

        /// <summary>
        /// One camera frame, width x height bytes of luminance. While scanning, a frame that holds a
        /// code raises OnScanResult; returns whether one was found.
        /// </summary>
        public bool ProcessFrame(byte[] luminance, int width, int height)
        {
            if (!IsScanning)
                return false;
            var reader = new BarcodeReaderGeneric
            {
                AutoRotate = options.AutoRotate ?? false,
                TryInverted = options.TryInverted ?? false,
                Options = new DecodingOptions { TryHarder = options.TryHarder ?? false }
            };
            var result = reader.Decode(new RGBLuminanceSource(luminance, width, height, RGBLuminanceSource.BitmapFormat.Gray8));
            if (result == null)
                return false;
            OnScanResult?.Invoke(result);
            return true;
        }
    }
}
