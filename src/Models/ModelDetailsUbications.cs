/*
 * Detail record for one location and its promotion: category, subcategory, discount fields,
 * coordinates and image route. Promotion dates and coordinates are plain strings, so any
 * comparison or map use needs parsing first. Both webPage and webpage exist as separate properties
 * that differ only in letter case.
 */
using Newtonsoft.Json;


namespace ZensaNex.CydeLio.App.Models
{
    class ModelDetailsUbications
    {
        public string restriccion { get; set; }
        public string webPage { get; set; }
        public string estado { get; set; }
        public string calle { get; set; }
        public int idEmpresa { get; set; }
        public string resena { get; set; }

        public string tipoDescuento { get; set; }

        public string fechaInicioPromocion { get; set; }

        public string fechaFinPromocion { get; set; }
        public string categoria { get; set; }
        public string subCategoria { get; set; }
        public string nombreComercial { get; set; }
        public string ubicacion { get; set; }
        public string ImageRoute { get; set; }
        public string nombreUbicacion { get; set; }
        public string latitud { get; set; }
        public string longitud { get; set; }
        public string webpage { get; set; }
        public string descuento { get; set; }
    }
}
