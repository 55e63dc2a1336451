/*
 * Groups a list of products with separate image and Cuotas rows keyed by ProductoID.
 */
using System.Collections.Generic;

namespace WebApiElnevel.Shared
{
    public class PrincipalDto
    {
        public List<InvProductosPagTorrerioDto> Datosprincipales { get; set; }
        public List<ImagenesProductosDto> Imagenes { get; set; }
        public List<CuotasCreditoDto> Cuotas { get; set; }
    }
}
