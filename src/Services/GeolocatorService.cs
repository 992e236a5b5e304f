/*
 * Reads the device position through the Geolocator plugin, either into Latitude and Longitude or
 * as a returned Position. Neither method lets a location error escape; errors leave the earlier
 * values or a null.
 */
using System;
using System.Threading.Tasks;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Xamarin.Forms;

namespace ZensaNex.CydeLio.App.Services
{
    public class GeolocatorService
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        public async Task GetLocation()
        {
            var locator = CrossGeolocator.Current;

            // The alert only warns; the method still goes on to request a position.
            if (!locator.IsGeolocationEnabled)
            {
                await Application.Current.MainPage.DisplayAlert("Antención", "Debes activar tu ubicación GPS.", "Aceptar");
            }

            try
            {
                locator.DesiredAccuracy = 50;
                // Waits at most five seconds. On a timeout or any error, Latitude and Longitude
                // keep their earlier values, which are 0 for a new instance.
                var position = await locator.GetPositionAsync(TimeSpan.FromSeconds(5));

                Latitude = position.Latitude;
                Longitude = position.Longitude;

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns null when no position is obtained within ten seconds or the plugin throws, so
        /// callers must check for null.
        /// </summary>
        public async Task<Position> GetLocationRW()
        {
            Position position = null;
            try
            {
                var locator = CrossGeolocator.Current;
                locator.DesiredAccuracy = 50;

                position = await locator.GetPositionAsync(TimeSpan.FromSeconds(10));

            }
            catch (Exception)
            {
            }

            return position;
        }

    }
}
