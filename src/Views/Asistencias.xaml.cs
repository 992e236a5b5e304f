/*
 * Code-behind for a menu page: each tap handler opens one kind of assistance page modally on top
 * of it, and the last handler closes the topmost modal page. Nothing in this code calls the
 * handlers, so they are wired to gestures in the page's XAML and their names must match the
 * attributes there.
 */
using System;
using ZensaNex.CydeLio.App.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Asistencias : ContentPage
    {
        public Asistencias()
        {
            // Builds the controls declared in XAML and attaches the tap handlers, so it must run
            // before any tap can be handled.
            InitializeComponent();
        }

        /// <summary>
        /// Every tap creates a fresh page instance, so tapping twice quickly can stack two separate
        /// modal pages.
        /// </summary>
        async void TapGestureRecognizer_Tapped_Medica(System.Object sender, System.EventArgs e)
        {
            Navigation.PushModalAsync(new AsisteciaMedica());
        }
        async void TapGestureRecognizer_Tapped_Psicologica(System.Object sender, System.EventArgs e)
        {
            Navigation.PushModalAsync(new AsistenciaPsicologica());
        }
        async void TapGestureRecognizer_Tapped_Nutricional(System.Object sender, System.EventArgs e)
        {
            Navigation.PushModalAsync(new AsistenciaNutricional());
        }
        async void TapGestureRecognizer_Tapped_Salud(System.Object sender, System.EventArgs e)
        {
            Navigation.PushModalAsync(new AsistenciaSalud());
        }
        async void TapGestureRecognizer_Tapped_Mascota(System.Object sender, System.EventArgs e)
        {
            await Navigation.PushModalAsync(new AsistenciaMascotas());
        }
        async void TapGestureRecognizer_Tapped_Hogar(System.Object sender, System.EventArgs e)
        {
            await Navigation.PushModalAsync(new AsistenciaHogar());
        }
        async void TapGestureRecognizer_Tapped_Vial(System.Object sender, System.EventArgs e)
        {
            await Navigation.PushModalAsync(new AsistenciaVial());
        }
        async void TapGestureRecognizer_Tapped_Legal(System.Object sender, System.EventArgs e)
        {
            await Navigation.PushModalAsync(new AsistenciaLegal());
        }
        async void TapGestureRecognizer_Tapped_Tecnologica(System.Object sender, System.EventArgs e)
        {
            await Navigation.PushModalAsync(new AsistenciaTecnologia());
        }
        /// <summary>
        /// Removes whichever modal page is on top of the modal stack, which is this page when it
        /// was itself pushed modally.
        /// </summary>
        async void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
    }
}
