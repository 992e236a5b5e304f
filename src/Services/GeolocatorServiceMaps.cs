/*
 * Stores the device position in Latitude and Longitude using the Geolocator plugin, with no check
 * or alert for disabled GPS.
 */
using System;
using System.Threading.Tasks;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Xamarin.Forms;

namespace ZensaNex.CydeLio.App.Services
{
    class GeolocatorServiceMaps
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        public async Task GetLocation()
        {

            try
            {
                var locator = CrossGeolocator.Current;
                locator.DesiredAccuracy = 50;

                // Has a ten-second limit; any failure is caught and leaves both coordinates
                // unchanged.
                var position = await locator.GetPositionAsync(TimeSpan.FromSeconds(10));
                Latitude = position.Latitude;
                Longitude = position.Longitude;

            }
            catch (Exception)
            {
            }
        }

       
    }
}
