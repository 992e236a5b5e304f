using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms.Maps;
using ZensaNex.CydeLio.App.Class;
using ZensaNex.CydeLio.App.Services;

namespace ZensaNex.CydeLio.App.ViewModels
{
    /// <summary>
    /// The pins of the places near a position, as one of the location searches of
    /// MedicalServicesApiDiscountUbications returns them.
    /// </summary>
    public abstract class NearbyPinsViewModel
    {
        readonly Func<double, double, Task<IEnumerable<Customer>>> search;

        internal NearbyPinsViewModel(Func<double, double, Task<IEnumerable<Customer>>> search)
        {
            this.search = search;
        }

        public IEnumerable<Pin> Pins { get; private set; } = Enumerable.Empty<Pin>();

        /// <summary>
        /// Makes new pins on every load, one for each place whose coordinates read as numbers, as
        /// the service writes them (invariant culture); the pages attach their Clicked handlers.
        /// </summary>
        public async Task LoadPinsByCurrentsLocations(Plugin.Geolocator.Abstractions.Position position)
        {
            var places = await search(position.Latitude, position.Longitude) ?? Enumerable.Empty<Customer>();
            var pins = new List<Pin>();
            foreach (var place in places)
            {
                if (double.TryParse(place.latitud, NumberStyles.Float, CultureInfo.InvariantCulture, out var latitude) && double.TryParse(place.longitud, NumberStyles.Float, CultureInfo.InvariantCulture, out var longitude))
                {
                    pins.Add(new Pin
                    {
                        Label = place.nombreComercial ?? place.nombreUbicacion ?? "",
                        Address = place.calle,
                        Position = new Position(latitude, longitude),
                        Type = PinType.Generic
                    });
                }
            }
            Pins = pins;
        }
    }

    /// <summary>
    /// Commercial places near the member, for the menu's map.
    /// </summary>
    public class UbicationsViewModel : NearbyPinsViewModel
    {
        static UbicationsViewModel instance;

        UbicationsViewModel() : base(new MedicalServicesApiDiscountUbications().getAccountUbicationByCurrentLocationComercial)
        {
        }

        public static UbicationsViewModel GetInstance() => instance ?? (instance = new UbicationsViewModel());
    }

    /// <summary>
    /// Benefit providers near the member.
    /// </summary>
    public class ProviderUicationsViewModel : NearbyPinsViewModel
    {
        static ProviderUicationsViewModel instance;

        ProviderUicationsViewModel() : base(new MedicalServicesApiDiscountUbications().getAccountUbicationByCurrentLocationProviders)
        {
        }

        public static ProviderUicationsViewModel GetInstance() => instance ?? (instance = new ProviderUicationsViewModel());
    }

    /// <summary>
    /// Medical services near the member.
    /// </summary>
    public class MedicalServiceUbicationsViewModel : NearbyPinsViewModel
    {
        static MedicalServiceUbicationsViewModel instance;

        MedicalServiceUbicationsViewModel() : base(new MedicalServicesApiDiscountUbications().getAccountUbicationByCurrentLocation)
        {
        }

        public static MedicalServiceUbicationsViewModel GetInstance() => instance ?? (instance = new MedicalServiceUbicationsViewModel());
    }
}
