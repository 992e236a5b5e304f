/*
 * Shape that FormatterService.ResultToToken fills from a successful response body.
 */
namespace ZensaNex.CydeLio.App.Models
{
    class ApiToken
    {
        public bool Status { get; set; }
        public string Email { get; set; }
        public string Token { get; set; }
        public string Nombres { get; set; }
        public string NumeroSerie { get; set; }
    }
}
