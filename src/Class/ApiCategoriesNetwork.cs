/*
 * Fetches a second list of ModelViewCategories using the same single-use client: getClient sets
 * the Accept and Connection headers, and getCategories sends one GET, then disposes the client and
 * the response on exit. Only a success body is read and parsed; other statuses give an empty
 * sequence. A body of JSON null parses to null, not to an empty sequence.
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
    class ApiCategoriesNetwork
    {
        const string URL = "https://portal.example/empresa/CategoriaRedPrestadoresMedicos.php";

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
