/*
 * Holds a single string property, Image, with no other data or logic.
 */
namespace ZensaNex.CydeLio.App.Class
{
    class ViewModelImages
    {
        public string Image { get; set; }
    }
}
