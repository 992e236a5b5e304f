/*
 * Plain data classes for categories, subcategories, details, states and municipalities, each made
 * only of auto-properties with no logic or validation. Several repeat the same property names,
 * such as estado, idCategoria, categoria and tipoProveedor.
 */
using System.Collections.Generic;

namespace ZensaNex.CydeLio.App.Class
{
    public class listCategories
    {
        List<ModelViewCategories> listCategories2 = new List<ModelViewCategories>();
    }
    class ModelViewCategories
    {
        public int idCategoria { get; set; }
        public string categoria { get; set; }
        public string tipoProveedor { get; set; }
    }
    class ModelViewDetails
    {
        public string observaciones { get; set; }
        public string restricciones { get; set; }
    }
    class ModelViewSubCategorie
    {
        public int idCategoria { get; set; }
        public int idSubcategoria { get; set; }
        public string subCategoria { get; set; }
    }
    class ModelViewStateProvider
    {
        public string estado { get; set; }
    }
    class ModelViewMunicipality
    {
        public string estado { get; set; }
        public string municipio { get; set; }
    }
    class ModelViewState
    {
        public string estado { get; set; }
        public int idCategoria { get; set; }
        public string categoria { get; set; }
        public string tipoProveedor { get; set; }
    }
    /// <summary>
    /// Puts the state and municipality fields together with the category fields of ModelViewState
    /// in one record.
    /// </summary>
    class ModelViewMedicalState
    {
        public string estado { get; set; }
        public string municipio { get; set; }
        public int idCategoria { get; set; }
        public string categoria { get; set; }
        public string tipoProveedor { get; set; }
    }
}
