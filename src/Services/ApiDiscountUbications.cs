/*
 * Fetches location, customer, medical schedule and map pin lists from the club portal's PHP
 * endpoints with HTTP GET, and turns each JSON body into a typed sequence with Json.NET. Each
 * public method gets a new client from getCliente and disposes both the client and the response
 * before it returns. A non-success status gives an empty sequence. A network error or malformed
 * JSON is not caught and surfaces as an exception from the awaited task. The methods share only
 * the URL constant and keep no state between calls, so they can be called in any order.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Collections.Generic;
using ZensaNex.CydeLio.App.Models;
using Newtonsoft.Json;
using ZensaNex.CydeLio.App.Class;
using Newtonsoft.Json.Linq;

namespace ZensaNex.CydeLio.App.Services
{
    class ApiDiscountUbications
    {
        /// <summary>
        /// This endpoint is shared by getAccountUbication, getAccountUbicationGPS and
        /// getAccountUbication2. The GPS variant appends a query string to it.
        /// </summary>
        private const string URL = "https://club-portal.example/empresa/ubicacionGPS.php";

        public HttpResponseMessage Result
        {
            get;
            set;
        }


        /// <summary>
        /// A new client is built for each call. Its default headers ask for JSON and ask the server
        /// to close the connection after the response, so no connection is kept open for the next
        /// request.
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
            // The response and the client are both disposed at the end of the method, after the
            // body has been read.
            using var response = await cliente.GetAsync(URL);
            if (response.IsSuccessStatusCode)
            {
                var resultado = await response.Content.ReadAsStringAsync();
                // A body of JSON null deserializes to null here, not to an empty sequence.
                return JsonConvert.DeserializeObject<IEnumerable<DiscountUbicationModel>>(resultado);
            }
            return Enumerable.Empty<DiscountUbicationModel>();
        }

        public async Task<IEnumerable<DiscountUbicationModel>> getAccountUbicationGPS(string latp, string longp)
        {
            using var cliente = getCliente();
            // The coordinates are concatenated as given, with no URL encoding. For example,
            // "19.43" and "-99.13" produce "?latp=19.43&longp=-99.13", so callers must pass text
            // already in the form the server expects.
            string parametersgps = "?latp=" + latp + "&longp=" + longp;
            using var response = await cliente.GetAsync(URL + parametersgps);
            if (response.IsSuccessStatusCode)
            {
                var resultado = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<IEnumerable<DiscountUbicationModel>>(resultado);
            }
            return Enumerable.Empty<DiscountUbicationModel>();
        }


        /// <summary>
        /// This sends the same request as getAccountUbication to the same URL, but reads the body
        /// as Customer records instead of DiscountUbicationModel items.
        /// </summary>
        public async Task<IEnumerable<Customer>> getAccountUbication2()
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


        public async Task<IEnumerable<MedicalScheduleModel>> getMedicalSchedules(string CompanyId, string State)
        {
            using var cliente = getCliente();
            string url = "https://club-portal.example/empresa/MedicalSchedule.php";
            // CompanyId and State are inserted raw into the query string, so a value containing
            // "&" or a space would change the query the server receives.
            string medicalParameters = "?CompanyId=" + CompanyId + "&State=" + State;
            using var response = await cliente.GetAsync(url + medicalParameters);
            if (response.IsSuccessStatusCode)
            {
                var resultado = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<IEnumerable<MedicalScheduleModel>>(resultado);
            }
            return Enumerable.Empty<MedicalScheduleModel>();
        }


        public async Task<IEnumerable<PinModel>> getUbications(double latitud, double longitud) 
        {
            using var cliente = getCliente();
            string url = "https://club-portal.example/empresa/PromotionsDetails.php";
            // InvariantCulture keeps the decimal point in the query. Latitude 19.5 and longitude
            // -99.25 become "?latitud=19.5&longitud=-99.25", where a culture that uses a comma as
            // its decimal separator would otherwise write "19,5".
            string realTimeParamers = "?latitud=" + latitud.ToString(CultureInfo.InvariantCulture) + "&longitud=" + longitud.ToString(CultureInfo.InvariantCulture);
            using var response = await cliente.GetAsync(url + realTimeParamers);
            if (response.IsSuccessStatusCode)
            {
                var resultado = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<IEnumerable<PinModel>>(resultado);
            }
            return Enumerable.Empty<PinModel>();
        }
    }
}
