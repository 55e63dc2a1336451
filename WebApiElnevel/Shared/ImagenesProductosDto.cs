/*
 * Pairs a product's string ProductoID with one Imagen value.
 */
namespace WebApiElnevel.Shared
{
    public class ImagenesProductosDto
    {
        public string ProductoID { get; set; }
        public string Imagen { get; set; }
    }
}
