/*
 * Empty class with no members beyond a parameterless constructor.
 */
namespace ZensaNex.CydeLio.App.Services
{
    class WebRequest
    {
        public WebRequest()
        {
        }
    }
}
