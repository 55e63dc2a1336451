/*
 * Pairs a product's string ProductoID with its Cuotas text.
 */
namespace WebApiElnevel.Shared
{
    public class CuotasCreditoDto
    {
        public string ProductoID { get; set; }
        public string Cuotas { get; set; }
    }
}
