/*
 * Minimal product reference: integer Id, Nombre and an Activo flag.
 */
namespace WebApiElnevel.Shared
{
    public class ProductDto
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public bool Activo { get; set; }
    }
}
