// Stand-in for the Xam.Plugin.Geolocator package (not served here): the phone's GPS reads its fix
// from the setting CYDELIO_GPS=lat,lon; without it the GPS is off.
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public interface IGeolocator
    {
        double DesiredAccuracy { get; set; }
        bool IsGeolocationEnabled { get; }
        Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false);
    }
}

namespace Plugin.Geolocator
{
    public static class CrossGeolocator
    {
        public static IGeolocator Current { get; } = new DeviceGps();

        class DeviceGps : IGeolocator
        {
            public double DesiredAccuracy { get; set; } = 100;

            public bool IsGeolocationEnabled => Fix() != null;

            /// <summary>
            /// This stub ignores timeout, includeHeading and DesiredAccuracy and returns the fix at
            /// once, unlike the plugin, which waits for a reading and gives up after the timeout.
            /// </summary>
            public Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false)
            {
                token?.ThrowIfCancellationRequested();
                var fix = Fix() ?? throw new InvalidOperationException("The GPS is off.");
                return Task.FromResult(new Position { Latitude = fix[0], Longitude = fix[1] });
            }

            static double[] Fix()
            {
                var parts = (Environment.GetEnvironmentVariable("CYDELIO_GPS") ?? "").Split(',');
                if (parts.Length == 2
                    && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
                    && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lon)
                    && Math.Abs(lat) <= 90 && Math.Abs(lon) <= 180)
                    return new[] { lat, lon };
                return null;
            }
        }
    }
}
