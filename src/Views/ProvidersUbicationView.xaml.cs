/*
 * Fetches the device location through GeolocatorService, then builds a street map centred there
 * with a one-mile radius. It fills that map with pins from the shared ProviderUicationsViewModel
 * instance for the same position. Tapping a pin opens a ProviderHere modal for it, while a tap
 * gesture or a load failure pops this modal page. IsBusy keeps a second load from starting while
 * one is running.
 */
using ZensaNex.CydeLio.App.Controls;
using ZensaNex.CydeLio.App.Services;
using ZensaNex.CydeLio.App.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProvidersUbicationView : ContentPage
    {
        GeolocatorService geolocatorService;

        Plugin.Geolocator.Abstractions.Position position;

        Distance defaultDistance;
        ExtendedMap _map;
        public ProvidersUbicationView()
        {
            InitializeComponent();
            geolocatorService = new GeolocatorService();
            BindingContext = this;
            defaultDistance = Distance.FromMiles(1);
            MoveMapToCurrentPosition();
        }
        /// <summary>
        /// This runs as async void from the constructor, so any exception must be caught here, and
        /// a failure shows an alert and closes the page.
        /// </summary>
        async void MoveMapToCurrentPosition()
        {
            try
            {
                if (IsBusy)
                    return;

                IsBusy = true;

                // Clearing first means a missing fix leaves the container empty instead of showing
                // an old map.
                CustomMapContainer.Children.Clear();
                await geolocatorService.GetLocation();

                // A zero latitude or longitude counts as no fix, so no map is built, but IsBusy is
                // still reset below.
                if (geolocatorService.Latitude != 0 && geolocatorService.Longitude != 0)
                {
                    var center = new Xamarin.Forms.Maps.Position(geolocatorService.Latitude, geolocatorService.Longitude);
                    // LoadPins reads this field to query pins for the current location, so it must
                    // be set before that call.
                    this.position = new Plugin.Geolocator.Abstractions.Position()
                    {
                        Latitude = geolocatorService.Latitude,
                        Longitude = geolocatorService.Longitude
                    };
                    var mapSpan = MapSpan.FromCenterAndRadius(center, this.defaultDistance);

                    _map = new ExtendedMap(mapSpan)
                    {
                        MapType = MapType.Street,
                        IsShowingUser = true
                    };

                    // Pins are added before the map goes into the container, so the map appears
                    // already filled.
                    await LoadPins();

                    CustomMapContainer.Children.Add(_map);
                }
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                await DisplayAlert("Atención", $"No se ha podido cargar el mapa, intente de nuevo", "Aceptar");
                await this.Navigation.PopModalAsync();
            }
        }

        async Task LoadPins()
        {
            var ubicationsViewModel = ProviderUicationsViewModel.GetInstance();
            await ubicationsViewModel.LoadPinsByCurrentsLocations(this.position);
            foreach (var pin in ubicationsViewModel.Pins)
            {
                // Each handler captures its own loop pin, so a tap opens that pin's provider.
                pin.Clicked += async (sender, e) =>
                {
                    await LoadData(pin);
                };
                _map.Pins.Add(pin);
            }
        }

        public async Task LoadData(Pin pin)
        {
            Console.WriteLine($"{pin.Position.Latitude} / {pin.Position.Longitude}");

            await Navigation.PushModalAsync(new ProviderHere(pin));
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
    }
}
