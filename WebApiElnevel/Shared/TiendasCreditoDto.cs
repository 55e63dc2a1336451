/*
 * Same shape as CuotasCreditoDto: string ProductoID and Cuotas text.
 */
namespace WebApiElnevel.Shared
{
    public class TiendasCreditoDto
    {
        public string ProductoID { get; set; }
        public string Cuotas { get; set; }
    }
}
