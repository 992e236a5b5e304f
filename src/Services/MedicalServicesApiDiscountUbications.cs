/*
 * Looks up medical, commercial and provider locations as Customer records. getAccountUbication
 * does a GET to a fixed URL. The four coordinate methods each POST a JSON object with latitud and
 * longitud to their own endpoint. The constructor copies coordinates from a GeolocatorService into
 * fields once. The shown methods use their parameters instead of those fields. Every method
 * returns an empty sequence on a non-success status, and lets network or parse errors propagate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using ZensaNex.CydeLio.App.Class;
using ZensaNex.CydeLio.App.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZensaNex.CydeLio.App.Services
{
    class MedicalServicesApiDiscountUbications
    {
        /// <summary>
        /// These fields are filled once, in the constructor, and are not refreshed afterwards. The
        /// coordinate methods' parameters of the same names hide them.
        /// </summary>
        double latitud;
        double longitud;
        private GeolocatorService gs;

        private const string URL = "https://club-portal.example/empresa/MedicalServicesUbication.php";

        public HttpResponseMessage Result
        {
            get;
            set;
        }

        public MedicalServicesApiDiscountUbications()
        {
            // The service's Latitude and Longitude are read immediately after it is created. The
            // fields hold whatever values the service has at that moment.
            gs = new GeolocatorService();
            latitud = gs.Latitude;
            longitud = gs.Longitude;
        }

        /// <summary>
        /// Only getAccountUbication uses this helper. The POST methods build a bare HttpClient
        /// without these Accept and Connection headers.
        /// </summary>
        private HttpClient getCliente()
        {
            HttpClient client = new HttpClient();

            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Connection", "close");

            return client;
        }

        public async Task<IEnumerable<Customer>> getAccountUbication()
        {
            using var cliente = getCliente();
            using var response = await cliente.GetAsync(URL);
            if (response.IsSuccessStatusCode)
            {
                var resultado = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<IEnumerable<Customer>>(resultado);
            }
            return Enumerable.Empty<Customer>();
        }

        /// <summary>
        /// The latitud and longitud here are the parameters, not the fields set in the constructor.
        /// </summary>
        public async Task<IEnumerable<Customer>> getAccountUbicationByCurrentLocation(double latitud, double longitud)
        {
            var url = "https://club-portal.example/empresa/testmedicos.php";

            var contentType = "application/json";

            // Latitude 19.5 and longitude -99.25 serialize as {"latitud": 19.5, "longitud":
            // -99.25}. JSON numbers always use a decimal point, whatever the device culture.
            JObject o = new JObject();
            o.Add("latitud", latitud);
            o.Add("longitud", longitud);

            // With UTF-8 and this media type, the request carries a Content-Type of
            // application/json with a utf-8 charset.
            var content = new StringContent(o.ToString(), Encoding.UTF8, contentType);
         
            using var cliente = new HttpClient();

            // The POST body is the coordinate object. The reply is expected to be a JSON array of
            // Customer records.
            using var response = await cliente.PostAsync(url, content);
            if (response.IsSuccessStatusCode)
            {
                var resultado = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<IEnumerable<Customer>>(resultado);
            }

            return Enumerable.Empty<Customer>();
        }

        public async Task<IEnumerable<Customer>> getAccountUbicationByCurrentPin(double latitud, double longitud)
        {
            // The request is built exactly as in getAccountUbicationByCurrentLocation; only the
            // endpoint differs.
            var url = "https://club-portal.example/empresa/testmedicospin.php";

            var contentType = "application/json";

            JObject o = new JObject();
            o.Add("latitud", latitud);
            o.Add("longitud", longitud);

            var content = new StringContent(o.ToString(), Encoding.UTF8, contentType);

            using var cliente = new HttpClient();

            using var response = await cliente.PostAsync(url, content);
            if (response.IsSuccessStatusCode)
            {
                var resultado = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<IEnumerable<Customer>>(resultado);
            }

            return Enumerable.Empty<Customer>();
        }

        //Comercial
        public async Task<IEnumerable<Customer>> getAccountUbicationByCurrentLocationComercial(double latitud, double longitud)
        {
            // The body and response handling match the medical lookup; only this commercial
            // endpoint differs.
            var url = "https://club-portal.example/empresa/testcomercial.php";

            var contentType = "application/json";

            JObject o = new JObject();
            o.Add("latitud", latitud);
            o.Add("longitud", longitud);

            var content = new StringContent(o.ToString(), Encoding.UTF8, contentType);

            using var cliente = new HttpClient();

            using var response = await cliente.PostAsync(url, content);
            if (response.IsSuccessStatusCode)
            {
                var resultado = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<IEnumerable<Customer>>(resultado);
            }

            return Enumerable.Empty<Customer>();
        }

        //Provedores
        public async Task<IEnumerable<Customer>> getAccountUbicationByCurrentLocationProviders(double latitud, double longitud)
        {
            // The same coordinate POST, sent to the providers endpoint.
            var url = "https://club-portal.example/empresa/testProviders.php";

            var contentType = "application/json";

            JObject o = new JObject();
            o.Add("latitud", latitud);
            o.Add("longitud", longitud);

            var content = new StringContent(o.ToString(), Encoding.UTF8, contentType);

            using var cliente = new HttpClient();

            using var response = await cliente.PostAsync(url, content);
            if (response.IsSuccessStatusCode)
            {
                var resultado = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<IEnumerable<Customer>>(resultado);
            }

            return Enumerable.Empty<Customer>();
        }

    }
}
