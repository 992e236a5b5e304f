namespace ZensaNex.CydeLio.App.Views {
    
    
    /// <summary>
    /// Seguros
    /// </summary>
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class Seguros : global::Xamarin.Forms.ContentPage {
        
        public Seguros() {
            this.InitializeComponent();
        }
        
        private async void TapGestureRecognizer_Tapped_Vida(object sender, global::System.EventArgs e) {
            
            Navigation.PushModalAsync(new BeneficiosSeguros());
        }
        
        private async void TapGestureRecognizer_Tapped_Accidente(object sender, global::System.EventArgs e) {
            
            Navigation.PushModalAsync(new GastosMedicos());
        }
        
        private async void TapGestureRecognizer_Tapped_Organicas(object sender, global::System.EventArgs e) {
            
            Navigation.PushModalAsync(new SeguroPerdidasOrganicas());
        }
        
        private async void TapGestureRecognizer_Tapped_Dental(object sender, global::System.EventArgs e) {
            
            Navigation.PushModalAsync(new CoberturaDental());
        }
        
        private async void TapGestureRecognizer_Tapped_Funeraria(object sender, global::System.EventArgs e) {
            
            Navigation.PushModalAsync(new GastosFunerarios());
        }
        
        private async void TapGestureRecognizer_Tapped_Informacion(object sender, global::System.EventArgs e) {
            
            Navigation.PushModalAsync(new MedicalServicesInformation());
        }
        
        private async void TapGestureRecognizer_Tapped(object sender, global::System.EventArgs e) {
            
            await Navigation.PopModalAsync();
        }
    }
}
