/*
 * Main menu page that greets the signed-in member from the token that DataAccess holds, opens each
 * feature page modally when its tap handler fires, and on a confirmed logout deletes the token and
 * swaps the application's root page. The token is read once, when the page is built, so the labels
 * show whatever was stored at that moment.
 */
using ZensaNex.CydeLio.App.Models;
using ZensaNex.CydeLio.App.Services;
using Plugin.Messaging;
using Plugin.Share;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppMenu : ContentPage
    {
        public AppMenu()
        {
            DataAccess dataAccess = new DataAccess();
            UserTokenModel userToken = dataAccess.GetToken();

            // The labels are set only after this call, because InitializeComponent is what creates
            // UserLabel and SocioLabel from the XAML.
            InitializeComponent();

            UserLabel.Text = "¡Bienvenid@ " + userToken.nombres + "!";
            SocioLabel.Text = "Socio: " + userToken.numeroSerie;
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new Beneficios());
        }

        private void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new ServiciosMedicos());
        }

        private void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new Asistencias());
        }

        private void TapGestureRecognizer_Tapped_3(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new Seguros());
        }

        private void TapGestureRecognizer_Tapped_4(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new UbicationsView());
        }

        private void TapGestureRecognizer_Tapped_6(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new PuntosRecompensa());
        }

        private async void Button_Clicked_1(object sender, EventArgs e)
        {
            // DisplayAlert returns true only when the user picks "Si", so "No" leaves the session
            // untouched.
            bool answer = await DisplayAlert("Cerrar Sesión", "Esta seguro que desea cerrar sesión", "Si", "No");
            if (answer)
            {
                DataAccess dataAccess = new DataAccess();
                dataAccess.DeleteToken();
                // Replacing MainPage rather than pushing a page drops the whole navigation stack,
                // so back navigation cannot return to this menu.
                Application.Current.MainPage = new MainPage();
            }
        }
    }
}
