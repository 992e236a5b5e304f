/*
 * Shows the device's surroundings on a map with medical service pins, opened as a modal page. The
 * constructor starts MoveMapToCurrentPosition without awaiting it. That method reads the location,
 * stores it in the position field, builds a one-mile street map and calls LoadPins, which gets
 * pins for that position from the shared view model instance. Tapping a pin opens its details
 * page, and a loading failure shows an alert and closes this page.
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
    public partial class ImHereMedicalServices : ContentPage
    {
        GeolocatorService geolocatorService;
        Plugin.Geolocator.Abstractions.Position position;
        Distance defaultDistance;
        ExtendedMap _map;

        public ImHereMedicalServices()
        {
            InitializeComponent();
            BindingContext = this;
            geolocatorService = new GeolocatorService();
            defaultDistance = Distance.FromMiles(1);

            MoveMapToCurrentPosition();
        }

        private async void MoveMapToCurrentPosition()
        {
            try
            {
                // IsBusy stops a second load while one is running; both the success and error
                // paths reset it.
                if (IsBusy)
                {
                    return;
                }
                IsBusy = true;
                // Clearing first leaves only the map built by this call in the container.
                CustomMapContainer.Children.Clear();

                await geolocatorService.GetLocation();

                // The map is built only when both coordinates are nonzero; otherwise the container
                // stays empty and no alert is shown.
                if (geolocatorService.Latitude != 0 && geolocatorService.Longitude != 0)
                {
                    var position = new Xamarin.Forms.Maps.Position(geolocatorService.Latitude, geolocatorService.Longitude);
                    // This must be set before LoadPins, which passes this field to the view model.
                    this.position = new Plugin.Geolocator.Abstractions.Position
                    {
                        Latitude = geolocatorService.Latitude,
                        Longitude = geolocatorService.Longitude
                    };
                    var mapSpan = MapSpan.FromCenterAndRadius(position, defaultDistance);
                    _map = new ExtendedMap(mapSpan)
                    {
                        MapType = MapType.Street,
                        IsShowingUser = true
                    };
                    await LoadPins();
                    CustomMapContainer.Children.Add(_map);
                }
                IsBusy = false;
            }
            catch (Exception)
            {
                IsBusy = false;
                await DisplayAlert("Atención", "No se ha podido cargar el mapa, intente de nuevo", "Aceptar");
                await Navigation.PopModalAsync();
            }
        }

        private async Task LoadPins()
        {
            var instance = MedicalServiceUbicationsViewModel.GetInstance();
            await instance.LoadPinsByCurrentsLocations(position);
            foreach (var pin in instance.Pins)
            {
                // Each handler captures its own pin, so a click opens the details for that pin.
                pin.Clicked += async (sender, e) =>
                     await LoadData(pin);
                _map.Pins.Add(pin);
            }
        }

        public async Task LoadData(Pin pin)
        {
            
            Console.WriteLine(pin.Position.Latitude + " / " + pin.Position.Longitude);

            await Navigation.PushModalAsync(new ImHereDetails(pin));
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
    }
}
