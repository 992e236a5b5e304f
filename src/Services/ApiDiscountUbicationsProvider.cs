/*
 * Reads provider locations from one portal endpoint with a GET. It returns them as
 * DiscountUbicationModel items, or an empty sequence when the server answers with a non-success
 * status.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Collections.Generic;
using ZensaNex.CydeLio.App.Models;
using Newtonsoft.Json;
using ZensaNex.CydeLio.App.Class;

namespace ZensaNex.CydeLio.App.Services
{
    class ApiDiscountUbicationsProvider
    {
        private const string URL = "https://club-portal.example/empresa/ProviderUbications.php";

        public HttpResponseMessage Result
        {
            get;
            set;
        }


        /// <summary>
        /// Each call gets its own client, which asks for JSON and for the connection to be closed
        /// after the reply.
        /// </summary>
        private HttpClient getCliente()
        {
            HttpClient client = new HttpClient();

            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Connection", "close");

            return client;
        }

        public async Task<IEnumerable<DiscountUbicationModel>> getAccountUbication()
        {
            using var cliente = getCliente();
            using var response = await cliente.GetAsync(URL);
            if (response.IsSuccessStatusCode)
            {
                // Only reached on a success status. Malformed JSON throws from here to the caller.
                var resultado = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<IEnumerable<DiscountUbicationModel>>(resultado);
            }
            return Enumerable.Empty<DiscountUbicationModel>();
        }
    }
}
