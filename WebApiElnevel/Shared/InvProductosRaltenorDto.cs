/*
 * Flat product row with SKU, Nombre, SubCategoria, Marca, stock and two decimal prices, Precio and
 * PrecioDrop, with no XML attributes.
 */
namespace WebApiElnevel.Shared
{
    public class InvProductosRaltenorDto
    {
        public string SKU { get; set; }
        public string Nombre { get; set; }
        public string SubCategoria { get; set; }
        public decimal Stock { get; set; }
        public decimal Precio { get; set; }
        public decimal PrecioDrop { get; set; }
        public string Marca { get; set; }
    }
}
