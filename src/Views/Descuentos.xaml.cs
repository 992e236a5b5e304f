using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Descuentos : ContentPage
	{
		public Descuentos ()
		{
			InitializeComponent ();
		}
        
        /// <summary>
        /// Handles the back-arrow tap from the XAML by closing this modal page.
        /// </summary>
        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
    }
}
