/*
 * Sends one GET to the portal's validate endpoint through a ModernHttpClient NativeMessageHandler,
 * and exposes one shared static Instance. GetUser reads the body as a single LoginModel and
 * returns it inside a list. That list is empty whenever nothing usable comes back.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using ZensaNex.CydeLio.App.Class;
using System.Collections.Generic;
using ZensaNex.CydeLio.App.Models;
using Newtonsoft.Json;
using ModernHttpClient;

namespace ZensaNex.CydeLio.App.Services
{
    public class ApiGet
    {
        private static string _baseUrl { get { return "https://club-portal.example/empresa/"; } }

        private HttpClient CreateClient()
        {
            // The BaseAddress is set, but GetUser passes an absolute URL, so the base address does
            // not change where that request goes.
            return new HttpClient(new NativeMessageHandler())
            {
                BaseAddress = new Uri(_baseUrl)
            };
        }

        public async Task<List<LoginModel>> GetUser()
        {
            List<LoginModel> users = new List<LoginModel>();
            try
            {
                string url = _baseUrl + "validate.php?email=member@mail.example&passwordd=PASSWORD_PLACEHOLDER";
 
                using (HttpClient httpClient = CreateClient())
                {
                    // The status code is not checked, so an error body is also handed to the
                    // deserializer.
                    var response = await httpClient.GetAsync(url);

                    var content = await response.Content.ReadAsStringAsync();
                    var usuario = JsonConvert.DeserializeObject<LoginModel>(content);

                    // A null result, such as from a JSON null body, leaves the list empty.
                    if (usuario != null)
                    {
                        users.Add(usuario);
                    }
                }
            }
            catch (Exception error)
            {
                // Every exception, whether from the network or from parsing, ends here. It is
                // written to the console and the list is returned, so a caller sees the same empty
                // list for a failure as for no match.
                Console.WriteLine("Ocurrió un problema " + error.Message);
            }

            return users;
        }


        /// <summary>
        /// This static instance is created once, when the type is initialized.
        /// </summary>
        public static ApiGet Instance { get; } = new ApiGet();

    }
}
