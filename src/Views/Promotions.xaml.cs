/*
 * Builds the page from its XAML and then fills the listC carousel with twenty image models,
 * numbered 0 to 19, in the constructor.
 */
using System.Collections.Generic;
using System.Net.Http;
using ZensaNex.CydeLio.App.Models;
using ZensaNex.CydeLio.App.ViewModels;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Promotions : ContentPage
    {
        public Promotions()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because listC is only assigned once the XAML has
            // loaded.
            LoadImages();
        }

        public async void LoadImages() {
            var carouselList = new List<DiscountUbicationModel>();

            for (int i = 0; i < 20; i++)
            {
                // The index is appended before the extension, so i = 3 gives an address ending in
                // promocion_3.jpg.
                carouselList.Add(new DiscountUbicationModel { ImageRouteCarousel = "https://images.example/data/tmpuploads/promociones/promocion_" + i + ".jpg" });
            }

            listC.ItemsSource = carouselList;
        }

    }
}
