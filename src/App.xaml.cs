/*
 * Loads the application's XAML, then sets MainPage as the starting root page.
 */
using Xamarin.Forms;
using ZensaNex.CydeLio.App.Views;

namespace ZensaNex.CydeLio.App
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            MainPage = new MainPage();
        }
    }
}
