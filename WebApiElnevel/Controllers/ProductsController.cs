using System.Collections.Generic;
using System.Web.Http;
using WebApiElnevel.Models;
using WebApiElnevel.Service;
using WebApiElnevel.Shared;

namespace WebApiElnevel.Controllers
{
    [RoutePrefix("api/products")]
    public class ProductsController : ApiController
    {
        [HttpGet, Route("")]
        public List<ProductDto> GetAll()
        {
            using (var services = new ProductServices())
            {
                return services.GetAll();
            }
        }

        [HttpGet, Route("paging")]
        public List<ProductDto> GetAllPaging(int numpag, int tam)
        {
            using (var services = new ProductServices())
            {
                return services.GetAllPaging(numpag, tam);
            }
        }

        [HttpGet, Route("active")]
        public List<ProductDto> GetAllActive(bool status)
        {
            using (var services = new ProductServices())
            {
                return services.GetAllActive(status);
            }
        }

        [HttpPost, Route("stock")]
        public PagedList<InvProductsDto> ListFilteredPage(InvFilterProductsDto input)
        {
            using (var services = new ProductServices())
            {
                return services.ListFilteredPage(input);
            }
        }

        [HttpGet, Route("stock")]
        public List<InvProductsDto> ListFilteredPageEcommercex()
        {
            using (var services = new ProductServices())
            {
                return services.ListFilteredPageEcommercex();
            }
        }

        [HttpGet, Route("ecommerce/dordedex")]
        public List<InvProductosRaltenorDto> ListFilteredPageEcommerceDordedex()
        {
            using (var services = new ProductServices())
            {
                return services.ListFilteredPageEcommerceDordedex();
            }
        }

        [HttpGet, Route("ecommerce/velbevel")]
        public List<InvProductosRaltenorDto> ListFilteredPageEcommerceVelbevel()
        {
            using (var services = new ProductServices())
            {
                return services.ListFilteredPageEcommerceVelbevel();
            }
        }

        [HttpGet, Route("ecommerce/valrorel")]
        public List<InvProductosRaltenorDto> ListFilteredPageEcommerceValrorel()
        {
            using (var services = new ProductServices())
            {
                return services.ListFilteredPageEcommerceValrorel();
            }
        }

        [HttpGet, Route("ecommerce/raltenor")]
        public List<InvProductosRaltenorDto> ListFilteredPageEcommerceRaltenor()
        {
            using (var services = new ProductServices())
            {
                return services.ListFilteredPageEcommerceRaltenor();
            }
        }

        [HttpPost, Route("torrerio")]
        public PagedList<InvProductosPagTorrerioDto> ListFilteredPageEcommercePagTorrerio(InvFilterProductPagTorrerio input)
        {
            using (var services = new ProductServices())
            {
                return services.ListFilteredPageEcommercePagTorrerio(input);
            }
        }

        [HttpGet, Route("torrerio")]
        public PrincipalDto ListFilteredPageEcommerceTorrerio()
        {
            using (var services = new ProductServices())
            {
                return new PrincipalDto()
                {
                    Datosprincipales = services.ListFilteredPageEcommerceTorrerio(),
                    Imagenes = services.ListFilteredProductsStockImagenes(),
                    Cuotas = services.ListFilteredProductsStockCuotas(),
                };
            }
        }

        [HttpGet, Route("tiendas")]
        public List<TiendasCreditoDto> ListFilteredProductsStockTiendas()
        {
            using (var services = new ProductServices())
            {
                return services.ListFilteredProductsStockTiendas();
            }
        }
    }
}
