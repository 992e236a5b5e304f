using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace ZensaNex.CydeLio.App.Class
{
    /// <summary>
    /// The states that have partners, for the state pickers.
    /// </summary>
    class StateProvider
    {
        const string URL = "https://partners.example/empresa/StatesProvider.php";

        public Task<IEnumerable<ModelViewStateProvider>> getStateProvider() => ListLoader.Get<ModelViewStateProvider>(URL);
    }

    /// <summary>
    /// The states with the categories found in each.
    /// </summary>
    class State
    {
        const string URL = "https://partners.example/empresa/States.php";

        public Task<IEnumerable<ModelViewState>> getState() => ListLoader.Get<ModelViewState>(URL);
    }

    /// <summary>
    /// Every municipality with its state; the pickers keep those of the chosen state.
    /// </summary>
    class Municipality
    {
        const string URL = "https://partners.example/empresa/Municipality.php";

        public Task<IEnumerable<ModelViewMunicipality>> getMunicipality() => ListLoader.Get<ModelViewMunicipality>(URL);
    }

    /// <summary>
    /// The states and municipalities of the medical network, with the categories found in each.
    /// </summary>
    class MedicalState
    {
        const string URL = "https://partners.example/empresa/medicalStates.php";

        public Task<IEnumerable<ModelViewMedicalState>> getMedicalState() => ListLoader.Get<ModelViewMedicalState>(URL);
    }

    /// <summary>
    /// The GET of the managers in ubications.cs: a new client per call, a JSON array in the reply,
    /// and an empty sequence on a failing status.
    /// </summary>
    static class ListLoader
    {
        public static async Task<IEnumerable<T>> Get<T>(string url)
        {
            using var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Connection", "close");
            using var response = await client.GetAsync(url);

            if (response.IsSuccessStatusCode)
            {
                var contenido = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<IEnumerable<T>>(contenido);
            }

            return Enumerable.Empty<T>();
        }
    }
}
