/*
 * Shows a map centred on the device's location, with nearby pins that open a detail page when
 * clicked. The constructor starts MoveMapToCurrentPosition without awaiting it. That method gets
 * coordinates from GeolocatorService and builds an ExtendedMap spanning one mile around them.
 * LoadPins then fills the map from the shared UbicationsViewModel instance, and only after that is
 * the map placed in CustomMapContainer. The page's IsBusy flag stops overlapping loads, and a
 * failure alerts and pops the page off the modal stack.
 */
using ZensaNex.CydeLio.App.Controls;
using ZensaNex.CydeLio.App.Services;
using ZensaNex.CydeLio.App.ViewModels;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;
using Position = Xamarin.Forms.Maps.Position;

namespace ZensaNex.CydeLio.App.Views 
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UbicationsView : ContentPage
    {
        GeolocatorService geolocatorService;
        Plugin.Geolocator.Abstractions.Position position;
        Plugin.Geolocator.Abstractions.Position currentPosition;
        Distance defaultDistance;
        public Pin MyPositionPin { get; private set; }
        ExtendedMap _map;
        IGeolocator GeoLocator;

        public UbicationsView()
        {
            InitializeComponent();
            geolocatorService = new GeolocatorService();
            BindingContext = this;
            defaultDistance = Distance.FromMiles(1);
            // Fire-and-forget from the constructor; the method catches its own exceptions, so
            // nothing escapes here.
            this.MoveMapToCurrentPosition();
        }

        public async Task GetUserLocationAsync()
        {
            try
            {
                GeoLocator = CrossGeolocator.Current;
                GeoLocator.DesiredAccuracy = 50;

                // Waits at most 10 seconds; the result is kept in currentPosition rather than
                // returned.
                currentPosition = await GeoLocator.GetPositionAsync(timeout: TimeSpan.FromSeconds(10), null, false);

                if (null == currentPosition)
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("¡Ups!", "No se pudo obtener la ubicación, inténtalo nuevamente.", "Aceptar");
                    return;
                }
            }
            catch (Exception e)
            {
                return;
            }
            finally
            {
                // Runs on every exit path, including the early return and the swallowed exception,
                // so IsBusy is always cleared.
                IsBusy = false;
            }
        }

        async void MoveMapToCurrentPosition()
        {
            try
            {
                // A load already in progress makes this call a no-op, so two maps are never built
                // at once.
                if (IsBusy)
                    return;

                IsBusy = true;
                // Clearing first drops any earlier map; if no usable fix arrives, the container
                // stays empty.
                this.CustomMapContainer.Children.Clear();
                await geolocatorService.GetLocation();

                // A zero in either coordinate counts as no fix, so a point with latitude 0 and
                // longitude -74 is skipped.
                if (geolocatorService.Latitude != 0 && geolocatorService.Longitude != 0)
                {
                    var move = new Position(geolocatorService.Latitude, geolocatorService.Longitude);
                    position = new Plugin.Geolocator.Abstractions.Position();
                    position.Latitude = geolocatorService.Latitude;
                    position.Longitude = geolocatorService.Longitude;
                    var mapSpan = MapSpan.FromCenterAndRadius(move, defaultDistance);

                    _map = new ExtendedMap(mapSpan)
                    {
                        MapType = MapType.Street,
                        IsShowingUser = true
                    };

                    // _map must exist before this call because LoadPins adds pins to it; the map
                    // is shown only once all pins are in.
                    await this.LoadPins();

                    this.CustomMapContainer.Children.Add(_map);
                }

                IsBusy = false;
            }
            catch (Exception e)
            {
                // Reset before the awaits so a later load isn't blocked; the pop that follows
                // assumes this page was pushed modally.
                IsBusy = false;
                await DisplayAlert("Atención", "No se ha podido cargar el mapa, intente de nuevo", "Aceptar");
                await Navigation.PopModalAsync();
            }
        }

        private async Task LoadPins()
        {
            UbicationsViewModel ubicationsViewModel = UbicationsViewModel.GetInstance();
            await ubicationsViewModel.LoadPinsByCurrentsLocations(position);
            foreach (var pin in ubicationsViewModel.Pins)
            {
                // The foreach variable is fresh on each pass, so each handler opens EstoyAqui for
                // its own pin.
                pin.Clicked += async (sender, e) =>
                {
                    await this.LoadData(pin);
                };
                this._map.Pins.Add(pin);
            }
        }

        public async Task LoadData(Pin pin)
        {
            Console.WriteLine($"{pin.Position.Latitude} / {pin.Position.Longitude}");
            await Navigation.PushModalAsync(new EstoyAqui(pin));
        }

        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        void BuildPin(Position position)
        {
            this.NewPin(position);
        }

        void NewPin(Position position)
        {
            // Only stored in MyPositionPin, not added to the map; the address reads like "19.4,
            // -99.1".
            MyPositionPin = new Pin
            {
                Address = $"{position.Latitude}, {position.Longitude}",
                Label = "¡Usted está aquí!",
                Position = position,
                Type = PinType.Generic
            };
        }
    }
}
