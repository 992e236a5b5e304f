using Xamarin.Forms.Maps;

namespace ZensaNex.CydeLio.App.Controls
{
    /// <summary>
    /// A map that opens on the region it is made from.
    /// </summary>
    public class ExtendedMap : Map
    {
        public ExtendedMap(MapSpan region) : base(region)
        {
        }
    }
}
