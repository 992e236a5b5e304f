/*
 * Fetches login records with a plain GET to the validate endpoint, sending no parameters. It reads
 * the reply as a JSON array of LoginModel, or returns an empty sequence when the status is not a
 * success.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ZensaNex.CydeLio.App.Class;
using Newtonsoft.Json;
using ZensaNex.CydeLio.App.Models;
using System.Collections.Generic;

namespace ZensaNex.CydeLio.App.Services
{
    class ApiLogin
    {
        private const string URL = "https://club-portal.example/empresa/validate.php";

        public HttpResponseMessage Result
        {
            get;
            set;
        }

        /// <summary>
        /// This flag is only ever set to true in getLogin. After one successful call it stays true
        /// for the lifetime of the instance.
        /// </summary>
        public bool Status
        {
            get;
            set;
        }

        private HttpClient getCliente()
        {
            HttpClient client = new HttpClient();

            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Connection", "close");

            return client;
        }

        public async Task<IEnumerable<LoginModel>> getLogin()
        {
            using var cliente = getCliente();

            using var response = await cliente.GetAsync(URL);

            if (response.IsSuccessStatusCode)
            {
                // The flag is set before the body is read, so it is already true even if
                // deserialization then throws.
                Status = true;

                var resultado = await response.Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<IEnumerable<LoginModel>>(resultado);
            }

            return Enumerable.Empty<LoginModel>();
        }
    }
}
