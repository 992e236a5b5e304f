/*
 * Describes one discount location: its address, phones, business name, image and social links, and
 * an optional schedule. Every value except idEmpresa is a string, including the discount.
 */
namespace ZensaNex.CydeLio.App.Models
{
    public class DiscountUbicationModel
    {
        public string nombreUbicacion { get; set; }

        /// <summary>
        /// Latitud and longitud are kept as text, so callers must parse them before using them as
        /// numbers.
        /// </summary>
        public string latitud { get; set; }

        public string longitud { get; set; }

        public string descuento { get; set; }

        public string calle { get; set; }

        public string tel1 { get; set; }

        public string tel2 { get; set; }

        public string estado { get; set; }

        public string municipio { get; set; }

        public string nombreComercial { get; set; }

        public int idEmpresa { get; set; }

        public string ubicacion { get; set; }

        public string ImageRoute { get; set; }
        public string ImageRouteFb { get; set; }
        public string ImageRouteTwitter { get; set; }
        public string ImageRouteYoutube { get; set; }
        public string ImageRouteInstagram { get; set; }
        public string ImageRouteCarousel { get; set; }
        public string webPage { get; set; }
        public string facebook { get; set; }
        public string tweeter { get; set; }
        public string instagram { get; set; }
        public string youtube { get; set; }
        /// <summary>
        /// A nested MedicalScheduleModel that stays null unless the source supplies it.
        /// </summary>
        public MedicalScheduleModel Schedule { get; set; }
}
}
