/*
 * Code-behind for a compiled-XAML Xamarin.Forms page that adds no logic of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
	 [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class scaner : ContentPage
	{
		public scaner ()
		{
			InitializeComponent ();
		}
	}
}
