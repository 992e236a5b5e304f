/*
 * Validates a new password typed twice and sends it to the server for the user id the page was
 * built with. The save handler checks the entries in a fixed order and stops at the first failed
 * rule with an alert. When every rule passes, it posts a JSON body through ApiService. On success
 * it replaces the app's main page; otherwise it shows the first error the service reports. The
 * page's IsBusy flag drives the activity indicator and is cleared before each alert.
 */
namespace ZensaNex.CydeLio.App.Views {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using System;
    using ZensaNex.CydeLio.App.Services;
    using ZensaNex.CydeLio.App.Models;
    using System.Text.RegularExpressions;
    using System.Linq;
    using Newtonsoft.Json;
    
    
    [XamlCompilationAttribute(XamlCompilationOptions.Compile)]
    public partial class NewPassword : ContentPage {

        /// <summary>
        /// These lookaheads succeed if at least one character of the class appears anywhere in the
        /// text, so Regex.Match uses them only as presence checks, not to match the whole password.
        /// </summary>
        static string UperCase = @"(?=.*[A-Z])";
        static string LowerCase = @"(?=.*[a-z])";
        static string SpecialChars = @"(?=.*[`!@#$%^&*\-_=+'/.,])";

        private int UserId { get; set; }

        public NewPassword(int UserId)
        {
            InitializeComponent();
            this.UserId = UserId;
            activityIndicator.IsRunning = true;
            activityIndicator.IsEnabled = true;

            // Binding visibility to the page's own IsBusy means the indicator, though already
            // running, shows only while a save is in progress.
            activityIndicator.BindingContext = this;
            activityIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
        }

        private async void saveButton_Clicked(object sender, EventArgs e)
        {
            IsBusy = true;
            //Validate Form
            if (string.IsNullOrEmpty(NewPasswordEntry.Text)) {
                IsBusy = false;
                await DisplayAlert("Atención", "Ingresa una contraseña", "OK");
                NewPasswordEntry.Focus();
                return;
            }
            if (string.IsNullOrEmpty(ConfirmPassword.Text)) {
                IsBusy = false;
                await DisplayAlert("Atención", "Ingresa confimación de contraseña", "OK");
                ConfirmPassword.Focus();
                return;
            }
            // string.Equals compares ordinally and case-sensitively, so "Abc" and "abc" do not
            // match.
            if (!ConfirmPassword.Text.Equals(NewPasswordEntry.Text)) {
                IsBusy = false;
                ConfirmPassword.Focus();
                await DisplayAlert("Atención", "La nueva contraseña y la contraseña de confirmación no coinciden.", "Ok");
                return;
            }
            // Example: "Abcdef1!" has exactly 8 characters and passes this and every later rule.
            if (NewPasswordEntry.Text.Length < 8) {
                IsBusy = false;
                NewPasswordEntry.Focus();
                await DisplayAlert("Atención", "La contraseña debe contener al menos 8 caracteres.", "OK");
                return;
            }
            if (!Regex.Match(NewPasswordEntry.Text, UperCase).Success) {
                IsBusy = false;
                await DisplayAlert("Atención", "La contraseña debe contener al menos una letra mayúscula.", "OK");
                NewPasswordEntry.Focus();
                return;
            }
            if (!Regex.Match(NewPasswordEntry.Text, LowerCase).Success) {
                IsBusy = false;
                await DisplayAlert("Atención", "La contraseña debe contener al menos una letra minúscula.", "OK");
                NewPasswordEntry.Focus();
                return;
            }
            // In .NET, \d matches any Unicode decimal digit, not only 0 to 9.
            if (!Regex.Match(NewPasswordEntry.Text, @"\d").Success) {
                IsBusy = false;
                await DisplayAlert("Atención", "La contraseña debe contener al menos un número.", "OK");
                NewPasswordEntry.Focus();
                return;
            }
            if (!Regex.Match(NewPasswordEntry.Text, SpecialChars).Success) {
                IsBusy = false;
                await DisplayAlert("Atención", "La contraseña debe contener al menos un símbolo.", "OK");
                NewPasswordEntry.Focus();
                return;
            }

            ApiService Api = new ApiService();
            var PostData = new { 
                UserId = UserId.ToString(),
                NewPassword = NewPasswordEntry.Text,
                ConfirmPassword = ConfirmPassword.Text
            };


            // The user id is serialized as a string, and the post is awaited before Status is
            // read.
            await Api.Post(JsonConvert.SerializeObject(PostData),"ChangePassword.php");

            if (Api.Status) {

                IsBusy = false;
                await DisplayAlert("Correcto", "La contraseña se cambió correctamente.", "Aceptar");
                Application.Current.MainPage = new MainPage();
                
            } else {
                IsBusy = false;
                var response = await Api.Result.Content.ReadAsStringAsync();
                // Only the Value of the first entry in Errors is shown, even if the service
                // reports several.
                await DisplayAlert("Atención", Api.Errors.FirstOrDefault().Value, "Aceptar");
            }
        }
    }
}
