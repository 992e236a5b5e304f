/*
 * Data behind one map pin: location name, coordinates, phones, address parts, company id, and the
 * promotion's category, discount and dates. Every field except idEmpresa is a string, so latitud
 * and longitud must be parsed before the pin is placed.
 */
namespace ZensaNex.CydeLio.App.Models
{
   public class PinModel
    {
        public string nombreUbicacion { get; set; }

        public string latitud { get; set; }

        public string longitud { get; set; }

        /// <summary>
        /// This is separate from webPage below; the two differ only in letter case and are set
        /// independently.
        /// </summary>
        public string webpage { get; set; }

        public string descuento { get; set; }

        public string restriccion { get; set; }
        public string tel1 { get; set; }
        public string tel2 { get; set; }
        public string webPage { get; set; }
        public string colonia { get; set; }
        public string estado { get; set; }
        public string s_prefijo { get; set; }
        public string calle { get; set; }
        public int idEmpresa { get; set; }

        public string resena { get; set; }

        public string tipoDescuento { get; set; }

        public string tipoProveedor { get; set; }

        public string fechaInicioPromocion { get; set; }

        public string fechaFinPromocion { get; set; }
        public string categoria { get; set; }
        public string subCategoria { get; set; }
        public string nombreComercial { get; set; }
        public string ubicacion { get; set; }
        public string ImageRoute { get; set; }
        
        
    }
}
