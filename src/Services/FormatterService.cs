/*
 * Turns HttpResponseMessage replies into typed results and reports the outcome through the shared
 * Status and StatusCode members instead of exceptions. ResultToToken and ResultToUserInfo follow
 * one pattern: reset Status, parse the body only on a success status, and otherwise return a new
 * empty object. Both write the same fields, so read them right after the call they describe.
 */
using ZensaNex.CydeLio.App.Class;
using ZensaNex.CydeLio.App.Models;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Net.Http.Headers;


namespace ZensaNex.CydeLio.App.Services
{
    class FormatterService
    {
        public bool Status { get; set; }

        public HttpStatusCode StatusCode;

       
        public async Task<ApiToken> ResultToToken(HttpResponseMessage Content)
        {
            ApiToken obj = new ApiToken();

            // Status is reset before the check, so a failure never reports the previous call's
            // success.
            Status = false;
            if (Content != null)
            {
               
                if (Content.IsSuccessStatusCode)
                {
                    var ResponseBody = await Content.Content.ReadAsStringAsync();
                    obj = JsonConvert.DeserializeObject<ApiToken>(ResponseBody);
                    Status = true;
                    return obj;
                }
                // StatusCode is set only on failure, so a success leaves the previous value in
                // place.
                StatusCode = Content.StatusCode;
            }
            else
            {
                // A null response is recorded as status 0.
                StatusCode = 0;
            }
            return obj;
        }
        /// <summary>
        /// Returns true on every path. On success the body is read but not kept, and Status is
        /// never set true here. A null Content ends in the catch with Status false.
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


        public async Task<UserInfoModel> ResultToUserInfo(HttpResponseMessage Content)
        {
            UserInfoModel obj = new UserInfoModel();

            Status = false;
            if (Content != null)
            {

                if (Content.IsSuccessStatusCode)
                {
                    var ResponseBody = await Content.Content.ReadAsStringAsync();
                    obj = JsonConvert.DeserializeObject<UserInfoModel>(ResponseBody);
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

    }
}
