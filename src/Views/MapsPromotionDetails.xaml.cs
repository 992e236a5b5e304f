/*
 * Shows one discount location on a map: the constructor turns the model's latitude and longitude
 * into a position, centers the map on it and marks it with a pin labeled with the business name.
 */
using ZensaNex.CydeLio.App.Models;
using ZensaNex.CydeLio.App.Services;
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MapsPromotionDetails : ContentPage
    {
        private GeolocatorServiceMaps geolocatorService;

        public MapsPromotionDetails(DiscountUbicationModel DetailsMapsUbication)
        {
            InitializeComponent();

            geolocatorService = new GeolocatorServiceMaps();
            // Parsing with the invariant culture means text coordinates such as "19.43" use a dot
            // as the decimal separator, whatever the device's language settings are.
            double latitude = Convert.ToDouble(DetailsMapsUbication.latitud, CultureInfo.InvariantCulture);
            double longitude = Convert.ToDouble(DetailsMapsUbication.longitud, CultureInfo.InvariantCulture);
            Position position = new Position(latitude, longitude);
            // A 0.5 km radius frames about one kilometre around the pin.
            this.MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(position, Distance.FromKilometers(0.5)));

            // Pins shown on the map
            var pin = new Pin()
            {
                Label = DetailsMapsUbication.nombreComercial,
                Position = position
            };

            MyMap.Pins.Add(pin);
        }
    }
}
