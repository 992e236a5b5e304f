/*
 * Sends requests through one HttpClient tied to a base address and records each outcome in shared
 * properties rather than in return values. Get and Post build the query string from Parameters at
 * send time, then set Result and Status and update ContentResult and Errors. CreateToken posts a
 * form and stores the parsed reply in Token. Every call writes the same members, so read them
 * right after the call they belong to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ZensaNex.CydeLio.App.Models;
using Newtonsoft.Json;

namespace ZensaNex.CydeLio.App.Services
{
    class ApiService
    {
        /// <summary>
        /// The client lives as long as this ApiService, and relative url arguments resolve against
        /// the base address set in the constructor.
        /// </summary>
        public HttpClient client { get; }

        public object ContentResult { get; set; }

        
        /// <summary>
        /// Starts empty. NoLog appends to it, while a caught HttpRequestException or a parsed
        /// refusal body replaces it with a new list.
        /// </summary>
        public ICollection<ErrorLog> Errors { get; set; }

        public bool Status { get; set; }

        public string StatusCode { get; set; }

        public HttpResponseMessage Result { get; set; }

        public List<ApiParameterPassword> Parameters { get; set; }

        public UserToken Token { get; set;}
        public ApiService()
        {
            Errors = new List<ErrorLog>();
            client = new HttpClient();
            Parameters = new List<ApiParameterPassword>();
            client.BaseAddress = new Uri(string.Format("https://portal.example/empresa/"));
        }

        /// <summary>
        /// Returns false only when an HttpRequestException is thrown. A failing status still
        /// returns true, with Status false and the error body in ContentResult, and on success the
        /// body is not read.
        /// </summary>
        public async Task<bool> Get(string url)
        {
            try
            {
                Result = await client.GetAsync(url + ParametersToString());

                if (!Result.IsSuccessStatusCode)
                {
                    this.ContentResult = await Result.Content.ReadAsStringAsync();
                    Status = false;
                }
                else
                {
                    Status = true;
                    NoLog();
                }
            }
            catch (HttpRequestException e)
            {
                // Replaces Errors with a single entry holding the exception message, which drops
                // all earlier entries.
                Errors = new ErrorLog().NewLog("Error", e.Message);
                Status = false;
                var InnerException = e.InnerException.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends json as UTF-8 application/json; on a failing status the body's messages go to
        /// Errors.
        /// </summary>
        public async Task<bool> Post(string json, string url)
        {
            try
            {
                var httpContent = new StringContent(json, System.Text.Encoding.UTF8, "application/json");

                Result = await client.PostAsync(url + ParametersToString(), httpContent);

                if (!Result.IsSuccessStatusCode)
                {
                    Status = false;
                    // A refusal carries its messages as an ErrorLogCollection.
                    this.ContentResult = await Result.Content.ReadAsStringAsync();
                    // A refusal body with no Message leaves Errors as it was. A body that is not
                    // JSON makes DeserializeObject throw, and only HttpRequestException is caught
                    // here.
                    Errors = JsonConvert.DeserializeObject<ErrorLogCollection>((string)ContentResult)?.Message?.ToList() ?? Errors;
                }
                else
                {
                    this.ContentResult = await Result.Content.ReadAsStringAsync();
                    Status = true;
                    NoLog();
                }
            }
            catch (HttpRequestException e)
            {
                Errors = new ErrorLog().NewLog("Error", e.Message);
                Status = false;
                var InnerException = e.InnerException.Message;
                return false;
            }
            // As in Get, true means the exchange completed, not that the server accepted it; check
            // Status for that.
            return true;
        }
        /// <summary>
        /// Appends a None/None entry instead of clearing the list, so each success adds one more
        /// entry on top of the earlier ones.
        /// </summary>
        public void NoLog()
        {
            ErrorLog log = new ErrorLog();
            log.Key = "None";
            log.Value = "None";
            Errors.Add(log);
            Status = true;
        }
        

        /// <summary>
        /// Example: one parameter with Email "a b", CardNumber "12" and BirthDate null gives
        /// ?Email=a%20b&amp;CardNumber=12&amp;BirthDate= after the trailing '&amp;' is cut. An
        /// empty list gives an empty string, so the url is sent unchanged.
        /// </summary>
        private string ParametersToString()
        {
            String QueryString = string.Empty;
            if (Parameters.Count > 0)
            {
                QueryString += "?";

                foreach (var param in Parameters)
                {
                    QueryString += "Email=" + Uri.EscapeDataString(param.Email ?? "") + "&CardNumber=" + Uri.EscapeDataString(param.CardNumber ?? "") + "&BirthDate=" + Uri.EscapeDataString(param.BirthDate ?? "") + "&" ;
                }
                QueryString = QueryString.Remove(QueryString.Length - 1);
            }
            return QueryString;
        }


        /// <summary>
        /// Ignores Parameters and Result; it posts email, cardNumber and birthDate as form fields
        /// to ForgotPassword under the base address.
        /// </summary>
        public async Task CreateToken(string email, string numeroserie, string fechanac)
        {
            try
            {
                // Status is reset first so that any failure, including an exception swallowed
                // below, leaves it false.
                Status = false;
                var keyValues = new List<KeyValuePair<string, string>>
                        {
                            new KeyValuePair<string, string>( "email" , email),
                            new KeyValuePair<string, string>( "cardNumber" , numeroserie),
                            new KeyValuePair<string, string>( "birthDate" , fechanac)
                        };

                HttpResponseMessage req;

                req = await client.PostAsync("ForgotPassword", new FormUrlEncodedContent(keyValues));

                if (req.IsSuccessStatusCode)
                {
                    var ResponseBody = await req.Content.ReadAsStringAsync();
                    // The Token argument only serves as a type template; the result is a newly
                    // deserialized UserToken.
                    Token = JsonConvert.DeserializeAnonymousType<UserToken>(ResponseBody, Token);
                    Status = true;
                }
                else
                {
                    // Stores the name of the status enum, such as NotFound, and leaves Token
                    // unchanged.
                    StatusCode = req.StatusCode.ToString();
                }
            }
            catch(Exception ex)
            {

            }
        }
    }
    }
