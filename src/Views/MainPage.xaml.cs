/*
 * Login screen for the app. Blank email or password fields are caught on the page before any
 * request is made. Otherwise the credentials are posted as JSON to "validate.php" and a blocking
 * connectivity check runs on a worker thread. If both succeed, the server reply is turned into a
 * token by FormatterService, stored through DataAccess, and the app's root page becomes AppMenu.
 * The activity indicator follows the page's IsBusy flag, which the handlers set around their work.
 * Other buttons open the activation site in a browser or show the password-recovery page.
 */
using ZensaNex.CydeLio.App.Models;
using ZensaNex.CydeLio.App.Services;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Share;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        ApiService Api { get; }
        ApiLogin apiLogin { get; }
        public MainPage()
        {
            InitializeComponent();
            Api = new ApiService();
            apiLogin = new ApiLogin();
            // Binding the indicator's IsVisible to "IsBusy" with this page as context means every
            // base.IsBusy assignment below shows or hides the spinner.
            BindingContext = this;
            activityIndicator.IsRunning = true;
            activityIndicator.IsEnabled = true;
            activityIndicator.BindingContext = this;
            activityIndicator.SetBinding(ActivityIndicator.IsVisibleProperty, new Binding("IsBusy"));

            // Both error labels stay hidden until a login attempt fails validation.
            msjError.IsVisible = false;
            emptyEmail.IsVisible = false;
        }

        async void buttonLogin_Clicked(object sender, EventArgs e) //Metodo que se ejecuta para validar el login
        {
            // A blank email stops here with a "required" hint and no network call.
            if (string.IsNullOrEmpty(email.Text))
            {
                email.Focus();
                emptyEmail.IsVisible = true;
                emptyEmail.Text = "Campo requerido";
                return;
            }
            // A blank password shows the same message as credentials the server rejects.
            if (string.IsNullOrEmpty(passwordd.Text))
            {
                msjError.IsVisible = true;
                msjError.Text = "Usuario y/o contraseña incorrecta";
                emptyEmail.IsVisible = false;
                passwordd.Focus();
                return;
            }
            ApiService Api = new ApiService();
            // Json.NET serializes this anonymous object with the property names as written, email
            // and password.
            var login = new { email = email.Text, password = passwordd.Text};
            base.IsBusy = true;
            // The request is sent before connectivity is checked, and Api.Result is read further
            // down only when Post returned true.
            bool validateLogin = await Api.Post(JsonConvert.SerializeObject(login), "validate.php");
            // CheckInternetConnection can block for up to ten seconds, so it runs through Task.Run
            // instead of on the UI thread.
            if (await Task.Run(CheckInternetConnection))
            {
                if (validateLogin == true)
                {
                    base.IsBusy = true;
                    FormatterService Formatter = new FormatterService();
                    var token = await Formatter.ResultToToken(Api.Result);
                    // Formatter.Status tells whether the reply could be converted at all, and
                    // token.Status tells whether the server accepted the credentials.
                    if (Formatter.Status == true)
                    {
                        if (token.Status)
                        {
                            DataAccess dataAccess = new DataAccess();
                            // The server's token string is saved in the model's password field.
                            UserTokenModel newToken = new UserTokenModel
                            {
                                email = token.Email,
                                password = token.Token,
                                nombres = token.Nombres,
                                numeroSerie = token.NumeroSerie
                            };
                            // The stored token is deleted before the new one is added.
                            dataAccess.DeleteToken();
                            dataAccess.AddToken(newToken);
                            // Replacing Application.Current.MainPage makes AppMenu the root, so
                            // the login page is no longer on the navigation stack.
                            Application.Current.MainPage = new AppMenu();
                        }
                        else
                        {
                            msjError.IsVisible = true;
                            msjError.Text = "Usuario y/o contraseña incorrecta";
                            emptyEmail.IsVisible = false;
                        }
                        base.IsBusy = false;
                    }
                    else
                    {
                        await DisplayAlert("Error", "Ocurrio un error, intentalo más tarde.", "Aceptar");
                    }
                    base.IsBusy = false;
                }
                else
                {
                    await DisplayAlert("Error", "No se pudo comunicar con el servidor, intentalo más tarde.", "Aceptar");
                }
                base.IsBusy = false;
            }
            else
            {
                await DisplayAlert("Error", "Conexión a internet requerida.", "Aceptar");
            }
            // This final reset clears the busy state on every path that reaches the end of the
            // handler.
            base.IsBusy = false;
        }

        /// <summary>
        /// Blocks the calling thread for up to 10000 ms while it contacts the server, so the log-in
        /// runs it on a worker thread. Only a WebException counts as offline; other exceptions
        /// propagate.
        /// </summary>
        public bool CheckInternetConnection() //Método para comprobar conexión a internet
        {
            String server = "https://members.example/empresa/";
            try
            {
                var request = (HttpWebRequest)System.Net.WebRequest.Create(server);
                request.Timeout = 10000;
                var response = request.GetResponse();
                response.Close();
                return true;
            }
            catch (WebException)
            {
                return false;
            }
        }
       
        void buttonRegister_Clicked(object sender, EventArgs e)
        {
            base.IsBusy = true;
            CrossShare.Current.OpenBrowser("https://members.example/activacion.html");
            base.IsBusy = false;
        }

        void RemembermeSwitch_Toggled(object sender, ToggledEventArgs e)
        {
            // Turning the switch on disables it. Turning it off pushes a new login page modally.
            if (RemembermeSwitch.IsToggled)
            {
                RemembermeSwitch.IsEnabled = false;
            }
            else
            {
                RemembermeSwitch.IsToggled = false;
                RemembermeSwitch.IsEnabled = true;
                Navigation.PushModalAsync(new MainPage());
            }
        }

        void forgotPasswordButton_Clicked(object sender, EventArgs e)
        {
            // The modal push is not awaited, so the handler returns before the page appears.
            Navigation.PushModalAsync(new ForgotPassword());
        }
    }
}
