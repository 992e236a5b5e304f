/*
 * Parses HttpResponseMessage replies into ApiPassword objects the same way FormatterService does:
 * the result comes back as a value, and the outcome goes to Status and StatusCode.
 */
using ZensaNex.CydeLio.App.Class;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Net.Http.Headers;


namespace ZensaNex.CydeLio.App.Services
{
    class FormatterServicePassword
    {
        public bool Status { get; set; }

        public HttpStatusCode StatusCode;

       
        /// <summary>
        /// Status is reset to false and set true only after a success body is parsed. A failing
        /// status stores its code and a null response stores 0, and both cases return a new
        /// ApiPassword.
        /// </summary>
        public async Task<ApiPassword> ResultToToken(HttpResponseMessage Content)
        {
            ApiPassword obj = new ApiPassword();

            Status = false;
            if (Content != null)
            {
               
                if (Content.IsSuccessStatusCode)
                {
                    var ResponseBody = await Content.Content.ReadAsStringAsync();
                    obj = JsonConvert.DeserializeObject<ApiPassword>(ResponseBody);
                    Status = true;
                    return obj;
                }
                StatusCode = Content.StatusCode;
            }
            else
            {
                StatusCode = 0;
            }
            return obj;
        }

        /// <summary>
        /// The return value is true on every path, so only Status and StatusCode show a failure. A
        /// successful body is read and then discarded.
        /// </summary>
        public async Task<bool> viewData(HttpResponseMessage Content)
        {
            try
            {
               

                if (Content.IsSuccessStatusCode)
                {

                    var ResponseBody = await Content.Content.ReadAsStringAsync();

                  

                }
                else
                {
                    Status = false;
                    StatusCode = Content.StatusCode;
                }
            }
            catch (Exception ex)
            {
                Status = false;
            }
            return true;
        }
    }
}
