/*
 * Holds a page's tap handlers: six of them each push a new detail page modally on top of the
 * navigation stack, and the plain TapGestureRecognizer_Tapped handler pops the top modal page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Seguros : ContentPage {
        
        public Seguros() {
            // Builds the page's view tree from its XAML, which the attribute above compiles at
            // build time.
            this.InitializeComponent();
        }
        
        private async void TapGestureRecognizer_Tapped_Vida(object sender, EventArgs e) {
            
            // Each tap makes a fresh page, so reopening after going back shows a new instance with
            // no kept state.
            Navigation.PushModalAsync(new BeneficiosSeguros());
        }
        
        private async void TapGestureRecognizer_Tapped_Accidente(object sender, EventArgs e) {
            
            Navigation.PushModalAsync(new GastosMedicos());
        }
        
        private async void TapGestureRecognizer_Tapped_Organicas(object sender, EventArgs e) {
            
            Navigation.PushModalAsync(new SeguroPerdidasOrganicas());
        }
        
        private async void TapGestureRecognizer_Tapped_Dental(object sender, EventArgs e) {
            
            Navigation.PushModalAsync(new CoberturaDental());
        }
        
        private async void TapGestureRecognizer_Tapped_Funeraria(object sender, EventArgs e) {
            
            Navigation.PushModalAsync(new GastosFunerarios());
        }
        
        private async void TapGestureRecognizer_Tapped_Informacion(object sender, EventArgs e) {
            
            Navigation.PushModalAsync(new MedicalServicesInformation());
        }
        
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e) {
            
            // Removes the top of the modal stack; awaiting it ends the handler only once the pop
            // has finished.
            await Navigation.PopModalAsync();
        }
    }
}
