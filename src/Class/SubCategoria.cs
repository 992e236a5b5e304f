/*
 * Retrieves subcategories as ModelViewSubCategorie items, with one GET per getSubCategoria call
 * through a freshly made client. The client asks for JSON and a closed connection, and both it and
 * the response are disposed when the method returns. A non-success status returns an empty
 * sequence instead of throwing, but an HttpRequestException from the send is not caught here.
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
    class SubCategoria
    {
        const string URL = @"https://portal.example/empresa/SubCategoria.php";

        private HttpClient getClient()
        {
            var client = new HttpClient();

            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Connection", "close");

            return client;
        }

        public async Task<IEnumerable<ModelViewSubCategorie>> getSubCategoria()
        {
            using var client = getClient();
            using var response = await client.GetAsync(URL);
            if (response.IsSuccessStatusCode)
            {
                var responseContent = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<IEnumerable<ModelViewSubCategorie>>(responseContent);
            }

            return Enumerable.Empty<ModelViewSubCategorie>();
        }

    }
}
