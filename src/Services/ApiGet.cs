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
            var client2 = new HttpClient(new NativeMessageHandler())
            {
                BaseAddress = new Uri(_baseUrl)
            };

            return client2;
        }

        public async Task<List<LoginModel>> GetUser()
        {
            List<LoginModel> currencyList = new List<LoginModel>();
            try
            {
                string test = _baseUrl + "validate.php?email=member@mail.example&passwordd=PASSWORD_PLACEHOLDER";
 
                using (HttpClient httpClient = CreateClient())
                {
                    var response = await httpClient.GetAsync(test);

                    var content = await response.Content.ReadAsStringAsync();
                    var usuario = JsonConvert.DeserializeObject<LoginModel>(content);

                    if (usuario != null)
                    {
                        currencyList.Add(usuario);
                    }
                }
            }
            catch (Exception objrror)
            {
                Console.WriteLine("Ocurrió un problema " + objrror.Message);
            }

            return currencyList;
        }


        public static ApiGet Instance { get; } = new ApiGet();

    }
}
