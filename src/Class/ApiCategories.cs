/*
 * Fetches the category list over HTTP. getClient builds a new HttpClient on every call that asks
 * for JSON and for the connection to close after the reply, and getCategories disposes both the
 * client and the response when it returns. A success status yields the body parsed as
 * ModelViewCategories. Any other status yields an empty sequence, and a failed send raises to the
 * caller.
 */
using ZensaNex.CydeLio.App.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace ZensaNex.CydeLio.App.Class
{
    class ApiCategories
    {
        const string URL = @"https://portal.example/empresa/categorias.php";

        private HttpClient getClient()
        {
            var client = new HttpClient();

            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Connection", "close");

            return client;
        }

        public async Task<IEnumerable<ModelViewCategories>> getCategories()
        {

            using var client = getClient();
            using var response = await client.GetAsync(URL);
            if (response.IsSuccessStatusCode)
            {
                var responseContent = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<IEnumerable<ModelViewCategories>>(responseContent);
            }

            return Enumerable.Empty<ModelViewCategories>();
        }

    }
}
