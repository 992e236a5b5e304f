/*
 * Fetches lists of provider, location, promotion and medical-filter records from fixed HTTP
 * endpoints and turns the JSON replies into Customer or PromotionsImage sequences. Each fetcher
 * class holds one URL constant, builds a fresh HttpClient through its own getClient, sends one
 * GET, and deserializes the body with Newtonsoft.Json when the status is a success. A non-success
 * status yields an empty sequence instead of null, while network failures and malformed JSON throw
 * to the caller. No state is shared between calls or classes, so the fetchers can be called in any
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ZensaNex.CydeLio.App.Models;
using Newtonsoft.Json;

namespace ZensaNex.CydeLio.App.Class
{
    /// <summary>
    /// One record as the endpoints return it; Newtonsoft.Json fills each property from the JSON key
    /// of the same name, matched case-insensitively by default, ignores keys with no property, and
    /// leaves absent ones at null, or 0 for idEmpresa.
    /// </summary>
    public class Customer
    {
        public string nombreUbicacion { get; set; }

        /// <summary>
        /// Coordinates arrive and stay as text, so any numeric use must parse them first; a value
        /// such as "19.43" parses, an empty or null one does not.
        /// </summary>
        public string latitud { get; set; }
        public string longitud { get; set; }

        public string descuento { get; set; }
        public string municipio { get; set; }
        public string restriccion { get; set; }
        public string tel1 { get; set; }
        public string tel2 { get; set; }
        public string facebook { get; set; }
        public string tweeter { get; set; }
        public string instagram { get; set; }
        public string youtube { get; set; }
        public string webPage { get; set; }
        public string colonia { get; set; }
        public string estado { get; set; }
        public string s_prefijo { get; set; }
        public string calle { get; set; }
        /// <summary>
        /// The only numeric field; Newtonsoft converts a JSON string such as "12" to 12, while a
        /// non-numeric value makes deserialization throw.
        /// </summary>
        public int idEmpresa { get; set; }
        public string resena { get; set; }
        public string tipoDescuento { get; set; }
        public string tipoProveedor { get; set; }
        /// <summary>
        /// Promotion dates are kept as raw strings with no parsing or range check, so their format
        /// is whatever the server sends.
        /// </summary>
        public string fechaInicioPromocion { get; set; }
        public string fechaFinPromocion { get; set; }
        public string categoria { get; set; }
        public string subCategoria { get; set; }
        public string nombreComercial { get; set; }
        public string ubicacion { get; set; } 

        /// <summary>
        /// Filled only when the reply contains an ImageRoute key; otherwise it stays null.
        /// </summary>
        public string ImageRoute { get; set; }

        //Lista de horarios
        public MedicalScheduleModel Schedule
        {
            get;
            set;
        }

        /// <summary>
        /// Populated only if the JSON carries a matching pinModel object; otherwise null, so
        /// readers must check before use.
        /// </summary>
        public PinModel pinModel { get; set; }

    }
    /// <summary>
    /// A narrower record with a subset of Customer's property names and no schedule, social links
    /// or address beyond calle; because the names match, a payload that fills Customer fills the
    /// shared fields here too.
    /// </summary>
    public class GPSD
    {
        public string nombreUbicacion { get; set; }

        public string latitud { get; set; }
        public string longitud { get; set; }

        public string tipoProveedor { get; set; }

        public string descuento { get; set; }
        public string restriccion { get; set; }
        public string webPage { get; set; }

        public string calle { get; set; }
        public int idEmpresa { get; set; }
        public string resena { get; set; }
        public string tipoDescuento { get; set; }
        public string fechaInicioPromocion { get; set; }
        public string fechaFinPromocion { get; set; }
        public string categoria { get; set; }
        public string subCategoria { get; set; }
        public string nombreComercial { get; set; }

        public string ImageRoute { get; set; }

        public PinModel pinModel { get; set; }

    }

    /// <summary>
    /// Holds just two fields, so deserializing a richer reply into it keeps ImageRoute and
    /// idEmpresa and drops every other key.
    /// </summary>
    public class PromotionsImage
    {
        public string ImageRoute { get; set; }

        public int idEmpresa { get; set; }
    }

    /// <summary>
    /// Fetcher for the promotions-details endpoint, read as full Customer records; Promotions below
    /// requests the same URL but keeps only the image fields.
    /// </summary>
    class ManagerUbications
    {
        const string URL = "https://partners.example/empresa/PromotionsDetails.php";

        /// <summary>
        /// A new client is built on every call, and getUbications disposes it. With "Connection:
        /// close", each request opens its own connection and does not reuse a pooled one.
        /// </summary>
        HttpClient getClient()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Connection", "close");
            return client;
        }

        /// <summary>
        /// The using declarations dispose the client and the response when the method ends, whether
        /// it returns or throws, so nothing carries over between calls.
        /// </summary>
        public async System.Threading.Tasks.Task<IEnumerable<Customer>> getUbications()
        {
            using System.Net.Http.HttpClient client = getClient();
            using var response = await client.GetAsync(URL);

            // IsSuccessStatusCode is true only for 200 through 299; a 404 or 500, for example,
            // skips the body and returns an empty sequence.
            if (response.IsSuccessStatusCode)
            {
                var contenido = await response.Content.ReadAsStringAsync();

                // A body of [] yields an empty sequence, but a body of the JSON literal null
                // yields null, so callers cannot rely on a non-null result here.
                return JsonConvert.DeserializeObject<IEnumerable<Customer>>(contenido);
            }

            return Enumerable.Empty<Customer>();
        }

    }

    /// <summary>
    /// Requests a URL ending in a slash and reads the reply as a JSON array of PromotionsImage; any
    /// body that is not JSON makes DeserializeObject throw rather than return an empty sequence.
    /// </summary>
    class ManagerUbicationsImages
    {
        const string URL = "https://partners.example/data/tmpuploads/promociones/";

        HttpClient getClient()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Connection", "close");
            return client;
        }

        /// <summary>
        /// Has the same name as ManagerUbications.getUbications but returns PromotionsImage items,
        /// so the two results are not interchangeable.
        /// </summary>
        public async System.Threading.Tasks.Task<IEnumerable<PromotionsImage>> getUbications()
        {
            using System.Net.Http.HttpClient client = getClient();
            using var response = await client.GetAsync(URL);

            if (response.IsSuccessStatusCode)
            {
                var contenido = await response.Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<IEnumerable<PromotionsImage>>(contenido);
            }

            return Enumerable.Empty<PromotionsImage>();
        }
    }
    /// <summary>
    /// Uses the same URL as ManagerUbications; for a record such as
    /// {"idEmpresa":5,"ImageRoute":"a.jpg","calle":"X"}, this class keeps idEmpresa 5 and
    /// ImageRoute a.jpg and drops calle.
    /// </summary>
    class Promotions
    {
        const string URL = "https://partners.example/empresa/PromotionsDetails.php";

        HttpClient getClient()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Connection", "close");
            return client;
        }

        /// <summary>
        /// Each call issues a new request; nothing is cached, so two calls mean two round trips.
        /// </summary>
        public async System.Threading.Tasks.Task<IEnumerable<PromotionsImage>> getUbications()
        {
            using System.Net.Http.HttpClient client = getClient();
            using var response = await client.GetAsync(URL);

            if (response.IsSuccessStatusCode)
            {
                var contenido = await response.Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<IEnumerable<PromotionsImage>>(contenido);
            }

            return Enumerable.Empty<PromotionsImage>();
        }
    }

    /// <summary>
    /// Returns Customer records like GPSDetails does but calls a different endpoint; any key this
    /// server omits stays null in the result.
    /// </summary>
    class DetailsGPS
    {
        const string URL = "https://partners.example/empresa/DetailsGps.php";

        HttpClient getClient()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Connection", "close");
            return client;
        }

        public async System.Threading.Tasks.Task<IEnumerable<Customer>> getUbications()
        {
            using System.Net.Http.HttpClient client = getClient();
            // By default GetAsync completes only after the full body is buffered, so
            // ReadAsStringAsync below reads from memory.
            using var response = await client.GetAsync(URL);

            if (response.IsSuccessStatusCode)
            {
                var contenido = await response.Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<IEnumerable<Customer>>(contenido);
            }

            return Enumerable.Empty<Customer>();
        }
    }

    /// <summary>
    /// Reads the GPS details endpoint into Customer rather than GPSD, so it also accepts keys that
    /// GPSD lacks, such as municipio or tel1.
    /// </summary>
    class GPSDetails
    {
        const string URL = "https://partners.example/empresa/GPSDetails.php";

        HttpClient getClient()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Connection", "close");
            return client;
        }

        /// <summary>
        /// A canceled or timed-out request throws from GetAsync; since each call makes a new
        /// HttpClient, the default 100-second timeout applies afresh every time.
        /// </summary>
        public async System.Threading.Tasks.Task<IEnumerable<Customer>> getUbications()
        {
            using System.Net.Http.HttpClient client = getClient();
            using var response = await client.GetAsync(URL);

            if (response.IsSuccessStatusCode)
            {
                var contenido = await response.Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<IEnumerable<Customer>>(contenido);
            }

            return Enumerable.Empty<Customer>();
        }
    }

    /// <summary>
    /// Follows the same request-and-parse steps as the other fetchers, aimed at the medical-states
    /// endpoint and typed as Customer.
    /// </summary>
    class StateMedicineFilter
    {
        const string URL = "https://partners.example/empresa/medicalStates.php";

        HttpClient getClient()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Connection", "close");
            return client;
        }

        /// <summary>
        /// An error status gives an empty sequence, which a caller cannot tell apart from a
        /// successful empty reply.
        /// </summary>
        public async System.Threading.Tasks.Task<IEnumerable<Customer>> getMedicineFilter()
        {
            using System.Net.Http.HttpClient client = getClient();
            using var response = await client.GetAsync(URL);

            if (response.IsSuccessStatusCode)
            {
                var contenido = await response.Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<IEnumerable<Customer>>(contenido);
            }

            return Enumerable.Empty<Customer>();
        }
    }

    /// <summary>
    /// Differs from StateMedicineFilter only in its URL; the method name getMedicineFilter is
    /// repeated, so the class, not the method, selects the endpoint.
    /// </summary>
    class OnlyStateMedicineFilter
    {
        const string URL = "https://partners.example/empresa/statesMedicineFilter.php";

        HttpClient getClient()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Connection", "close");
            return client;
        }

        /// <summary>
        /// The whole reply is read into one string before parsing, so a large reply is held both as
        /// text and as objects until the text goes out of scope.
        /// </summary>
        public async System.Threading.Tasks.Task<IEnumerable<Customer>> getMedicineFilter()
        {
            using System.Net.Http.HttpClient client = getClient();
            using var response = await client.GetAsync(URL);

            if (response.IsSuccessStatusCode)
            {
                var contenido = await response.Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<IEnumerable<Customer>>(contenido);
            }

            return Enumerable.Empty<Customer>();
        }
    }

    /// <summary>
    /// Fetches municipality-level medical data as Customer records; no query string is sent, so the
    /// server alone decides what to return.
    /// </summary>
    class MunicipalityMedicineFilter
    {
        const string URL = "https://partners.example/empresa/MedicineMunicipality.php";

        HttpClient getClient()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Connection", "close");
            return client;
        }

        public async System.Threading.Tasks.Task<IEnumerable<Customer>> getMedicineFilter()
        {
            using System.Net.Http.HttpClient client = getClient();
            using var response = await client.GetAsync(URL);

            if (response.IsSuccessStatusCode)
            {
                var contenido = await response.Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<IEnumerable<Customer>>(contenido);
            }

            return Enumerable.Empty<Customer>();
        }
    }

    /// <summary>
    /// Sends a plain GET to the medicine filter endpoint; the request itself carries no filter
    /// values such as state, municipality or category.
    /// </summary>
    class MedicineFilter
    {
        const string URL = "https://partners.example/empresa/MedicineFilter.php";

        HttpClient getClient()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Connection", "close");
            return client;
        }

        public async System.Threading.Tasks.Task<IEnumerable<Customer>> getMedicineFilter()
        {
            using System.Net.Http.HttpClient client = getClient();
            // The Accept header asks for JSON, but the response content type is not checked before
            // parsing.
            using var response = await client.GetAsync(URL);

            if (response.IsSuccessStatusCode)
            {
                var contenido = await response.Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<IEnumerable<Customer>>(contenido);
            }

            return Enumerable.Empty<Customer>();
        }
    }

    /// <summary>
    /// Companion of MedicineFilter on a separate list endpoint; both return
    /// IEnumerable&lt;Customer&gt; and handle errors and empty replies the same way.
    /// </summary>
    class MedicineFilterList
    {
        const string URL = "https://partners.example/empresa/MedicineFilterList.php";

        HttpClient getClient()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Connection", "close");
            return client;
        }

        public async System.Threading.Tasks.Task<IEnumerable<Customer>> getMedicineFilter()
        {
            using System.Net.Http.HttpClient client = getClient();
            using var response = await client.GetAsync(URL);

            if (response.IsSuccessStatusCode)
            {
                var contenido = await response.Content.ReadAsStringAsync();

                // Newtonsoft builds a List behind the IEnumerable, so enumerating the result more
                // than once does not repeat the request.
                return JsonConvert.DeserializeObject<IEnumerable<Customer>>(contenido);
            }

            return Enumerable.Empty<Customer>();
        }
    }

    /// <summary>
    /// Loads filter options from the filters endpoint as Customer records, the same shape used for
    /// locations.
    /// </summary>
    class ManagerUbicationsFilters
    {
        const string URL = "https://partners.example/empresa/Filters.php";

        HttpClient getClient()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Connection", "close");
            return client;
        }

        /// <summary>
        /// Awaits two steps in order, the GET and then the body read; the second is skipped when
        /// the status is not a success.
        /// </summary>
        public async System.Threading.Tasks.Task<IEnumerable<Customer>> getFilters()
        {
            using System.Net.Http.HttpClient client = getClient();
            using var response = await client.GetAsync(URL);

            if (response.IsSuccessStatusCode)
            {
                var contenido = await response.Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<IEnumerable<Customer>>(contenido);
            }

            return Enumerable.Empty<Customer>();
        }
    }

    /// <summary>
    /// State-level counterpart of ManagerUbicationsFilters, with its own URL and the same
    /// getFilters signature.
    /// </summary>
    class ManagerUbicationsStateFilters
    {
        const string URL = "https://partners.example/empresa/StatesFilter.php";

        HttpClient getClient()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Connection", "close");
            return client;
        }

        public async System.Threading.Tasks.Task<IEnumerable<Customer>> getFilters()
        {
            using System.Net.Http.HttpClient client = getClient();
            using var response = await client.GetAsync(URL);

            // A 204 No Content still counts as success, so its empty body is passed to
            // DeserializeObject.
            if (response.IsSuccessStatusCode)
            {
                var contenido = await response.Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<IEnumerable<Customer>>(contenido);
            }

            return Enumerable.Empty<Customer>();
        }
    }

    /// <summary>
    /// Fetches service details as Customer records through getUMedicines; only the method name
    /// differs from the other fetchers, and the steps are the same.
    /// </summary>
    class ApiServiceDetails
    {
        const string URL = "https://partners.example/empresa/ServiceDetails.php";

        HttpClient getClient()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Connection", "close");
            return client;
        }

        public async System.Threading.Tasks.Task<IEnumerable<Customer>> getUMedicines()
        {
            using System.Net.Http.HttpClient client = getClient();
            using var response = await client.GetAsync(URL);

            if (response.IsSuccessStatusCode)
            {
                var contenido = await response.Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<IEnumerable<Customer>>(contenido);
            }

            return Enumerable.Empty<Customer>();
        }
    }

    /// <summary>
    /// Fetches doctor providers from their own endpoint in the shared Customer shape, so fields
    /// such as Schedule are filled only if the reply includes them.
    /// </summary>
    class ManagerUbicationsDoctor
    {
        const string URL = "https://partners.example/empresa/ProviderDoctor.php";

        HttpClient getClient()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Connection", "close");
            return client;
        }

        public async System.Threading.Tasks.Task<IEnumerable<Customer>> getUbications()
        {
            using System.Net.Http.HttpClient client = getClient();
            using var response = await client.GetAsync(URL);

            if (response.IsSuccessStatusCode)
            {
                var contenido = await response.Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<IEnumerable<Customer>>(contenido);
            }

            return Enumerable.Empty<Customer>();
        }
    }

    /// <summary>
    /// getUbicationsMedicalServices follows the same GET, status check and parse steps as the other
    /// fetchers and returns an empty sequence on a failed status.
    /// </summary>
    class DetailsOfMedicalServices
    {
        const string URL = "https://partners.example/empresa/DetailsOfMedicalServices.php";

        HttpClient getClient()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Connection", "close");
            return client;
        }

        public async System.Threading.Tasks.Task<IEnumerable<Customer>> getUbicationsMedicalServices()
        {
            using System.Net.Http.HttpClient client = getClient();
            using var response = await client.GetAsync(URL);

            if (response.IsSuccessStatusCode)
            {
                var contenido = await response.Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<IEnumerable<Customer>>(contenido);

            }

            return Enumerable.Empty<Customer>();
        }
    }
}
