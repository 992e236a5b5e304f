/*
 * Fills a carousel with thirteen numbered promotion image URLs and closes the modal page when the
 * tap handler runs.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing;
using ZXing.Mobile;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CarouselPagePromotions : ContentPage
    {
        public CarouselPagePromotions()
        {
            InitializeComponent();

            List<string> images = new List<string>();

            // Bounds are inclusive, giving promocion_1.jpg through promocion_13.jpg.
            for (int i=1; i<=13; i++)
            {
                images.Add("https://promo-portal.example/data/tmpuploads/promociones/promocion_" + i + ".jpg");
            }

            // This must come after InitializeComponent, which creates MainCarouselView.
            MainCarouselView.ItemsSource = images;
        }

        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // This assumes the page was pushed modally.
            await Navigation.PopModalAsync();
        }
    }
}
