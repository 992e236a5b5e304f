/*
 * A Xamarin.Forms page that collects an email, a card number and a year, month and day chosen from
 * pickers, then sends them as JSON to a validation endpoint. The constructor fills the three
 * pickers. Their SelectedIndexChanged handlers copy each choice into the Selected* properties,
 * which the save handler checks before building the request. If both the request and the
 * conversion of its result succeed, the page pushes NewPassword with the returned user id. The
 * page's IsBusy flag drives the activity indicator's visibility while the request runs.
 */
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ZensaNex.CydeLio.App.Models;
using ZensaNex.CydeLio.App.Services;

using Newtonsoft.Json;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgotPassword : ContentPage
    {
        /// <summary>
        /// Scratch list reassigned to a new instance before each picker is filled, so every picker
        /// keeps its own list as ItemsSource.
        /// </summary>
        List<string> Items { get; set; }

        /// <summary>
        /// Today's date as zero-padded strings; only CurrentYear is read, to start the year list.
        /// </summary>
        string CurrentDay { get; set; }
        string CurrentMonth { get; set; }
        string CurrentYear { get; set; }

        /// <summary>
        /// Set only by the picker handlers and null until a choice is made, which is what the save
        /// handler tests.
        /// </summary>
        string SelectedDay { get; set; }
        string SelectedMonth { get; set; }
        string SelectedYear { get; set; }

        public ForgotPassword()
        {
            InitializeComponent();
            this.activityIndicator.IsRunning = true;
            activityIndicator.IsEnabled = true;
            activityIndicator.BindingContext = this;
            // The indicator spins from the start but is visible only while the page's IsBusy is
            // true.
            this.activityIndicator.SetBinding(ActivityIndicator.IsVisibleProperty, "IsBusy");

            CurrentDay = DateTime.Now.ToString("dd");
            CurrentMonth = DateTime.Now.ToString("MM");
            CurrentYear = DateTime.Now.ToString("yyyy");

            Items = new List<string>();
            // Years run newest first down to 1900, so a current year of 2024 yields 125 entries.
            for (int i = Int32.Parse(CurrentYear); i >= 1900; i--)
            {
                Items.Add(i.ToString());
            }
            YearPicker.ItemsSource = Items;

            //Llenar Mes
            Items = new List<string>();
            string day = string.Empty;
            for (int i = 1; i <= 12; i++)
            {

                day = i.ToString();
                if (i < 10)
                {
                    // Pads single digits, so 5 becomes "05" and every entry has two characters.
                    day = i.ToString().PadLeft(2, '0');
                }

                Items.Add(day);
            }
            MonthPicker.ItemsSource = Items;

            //Llenar Día
            Items = new List<string>();
            // Offers 1 to 31 whatever month is chosen.
            for (int i = 1; i <= 31; i++)
            {
                day = i.ToString();
                if (i < 10)
                {
                    day = i.ToString().PadLeft(2, '0');
                }

                Items.Add(day);
            }
            DayPicker.ItemsSource = Items;
        }

        /// <summary>
        /// Checks the inputs in order and stops at the first empty one after showing an alert.
        /// </summary>
        private async void saveButton_Clicked(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(emailForgotPasswordEntry.Text))
            {
                await DisplayAlert("Error", "Debes ingresar un correo", "Aceptar");
                emailForgotPasswordEntry.Focus();
                return;
            }

            if (string.IsNullOrEmpty(NumeroTarjeta.Text))
            {
                await DisplayAlert("Error", "Debes ingresar un Número de Tarjeta", "Aceptar");
                NumeroTarjeta.Focus();
                return;
            }

            if (string.IsNullOrEmpty(SelectedYear))
            {
                await DisplayAlert("Error", "Debes ingresar un Número un Año", "Aceptar");
                NumeroTarjeta.Focus();
                return;
            }

            if (string.IsNullOrEmpty(SelectedMonth))
            {
                await DisplayAlert("Error", "Debes ingresar un Mes", "Aceptar");
                NumeroTarjeta.Focus();
                return;
            }

            if (string.IsNullOrEmpty(SelectedDay))
            {
                await DisplayAlert("Error", "Debes ingresar un Día", "Aceptar");
                NumeroTarjeta.Focus();
                return;
            }



            // Joins the choices year first, e.g. 1990, 05 and 07 give "1990-05-07".
            var date = SelectedYear + "-" + SelectedMonth + "-" + SelectedDay;
            // Each branch below resets IsBusy before it navigates or shows an alert, so the
            // indicator hides again.
            IsBusy = true;

            var Api = new ApiService();
            var user = new
            {
                Mail = emailForgotPasswordEntry.Text,
                Card = NumeroTarjeta.Text,
                Date = date
            };

            // Api.Status then tells whether the request succeeded, and Api.Result holds the
            // response passed to the formatter.
            await Api.Post(JsonConvert.SerializeObject(user), "ValidateUser.php");

            if (Api.Status)
            {
                var Formatter = new FormatterService();
                var UserInfo = await Formatter.ResultToUserInfo(Api.Result);

                //Vefificar si hay error en la convercion                
                if (Formatter.Status)
                {
                    IsBusy = false;
                    // The user id from the converted response is handed to the modal new-password
                    // page.
                    await Navigation.PushModalAsync(new NewPassword(UserInfo.UserId));
                }
                else
                {
                    IsBusy = false;
                    await DisplayAlert("Error", "Usuario no encontrado.", "Aceptar");
                }
            }
            else
            {
                IsBusy = false;
                await DisplayAlert("Error", "Ocurrio un error, intentalo más tarde.", "Aceptar");
            }

        }

        private void YearPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = YearPicker.SelectedIndex;
            // An index of -1 means nothing is selected, so the earlier value is kept.
            if (selectedIndex != -1)
            {
                SelectedYear = YearPicker.Items[YearPicker.SelectedIndex];
            }
        }

        private void MonthPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = MonthPicker.SelectedIndex;
            if (selectedIndex != -1)
            {
                SelectedMonth = MonthPicker.Items[MonthPicker.SelectedIndex];
            }
        }

        private void DayPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = DayPicker.SelectedIndex;
            if (selectedIndex != -1)
            {
                SelectedDay = DayPicker.Items[DayPicker.SelectedIndex];
            }
        }

        private async void CancelButton_Clicked(object sender, EventArgs e)
        {
            // Closes this modal page without sending anything.
            await this.Navigation.PopModalAsync();
        }


        private async void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
        {
            // Also closes the modal page, the same as the cancel button.
            await this.Navigation.PopModalAsync();
        }
    }
}
