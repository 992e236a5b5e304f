using Xamarin.Forms;

namespace ZensaNex.CydeLio.App.Controls
{
    /// <summary>
    /// The search bar of the list pages.
    /// </summary>
    public class CustomSearchBar : SearchBar
    {
    }
}
