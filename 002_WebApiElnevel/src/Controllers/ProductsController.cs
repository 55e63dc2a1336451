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
            return new ProductServices().GetAll();
        }

        [HttpGet, Route("paging")]
        public List<ProductDto> GetAllPaging(int numpag, int tam)
        {
            return new ProductServices().GetAllPaging(numpag, tam);
        }

        [HttpGet, Route("active")]
        public List<ProductDto> GetAllActive(bool status)
        {
            return new ProductServices().GetAllActive(status);
        }

        [HttpPost, Route("stock")]
        public PagedList<InvProductsDto> ListFilteredPage(InvFilterProductsDto input)
        {
            return new ProductServices().ListFilteredPage(input);
        }

        [HttpGet, Route("stock")]
        public List<InvProductsDto> ListFilteredPageEcommercex()
        {
            return new ProductServices().ListFilteredPageEcommercex();
        }

        [HttpGet, Route("ecommerce/dordedex")]
        public List<InvProductosRaltenorDto> ListFilteredPageEcommerce()
        {
            return new ProductServices().ListFilteredPageEcommerce();
        }

        [HttpGet, Route("ecommerce/velbevel")]
        public List<InvProductosRaltenorDto> ListFilteredPageEcommerceVelbevel()
        {
            return new ProductServices().ListFilteredPageEcommerceVelbevel();
        }

        [HttpGet, Route("ecommerce/valrorel")]
        public List<InvProductosRaltenorDto> ListFilteredPageEcommerceValrorel()
        {
            return new ProductServices().ListFilteredPageEcommerceValrorel();
        }

        [HttpGet, Route("ecommerce/raltenor")]
        public List<InvProductosRaltenorDto> ListFilteredPageEcommerceRaltenor()
        {
            return new ProductServices().ListFilteredPageEcommerceRaltenor();
        }

        [HttpPost, Route("torrerio")]
        public PagedList<InvProductosPagTorrerioDto> ListFilteredPageEcommercePagTorrerio(InvFilterProductPagTorrerio input)
        {
            return new ProductServices().ListFilteredPageEcommercePagTorrerio(input);
        }

        [HttpGet, Route("torrerio")]
        public PrincipalDto ListFilteredPageEcommerceTorrerio()
        {
            var services = new ProductServices();
            return new PrincipalDto()
            {
                Datosprincipales = services.ListFilteredPageEcommerceTorrerio(),
                Imagenes = services.ListFilteredProductsStockImagenes(),
                Cuotas = services.ListFilteredProductsStockCuotas(),
            };
        }

        [HttpGet, Route("tiendas")]
        public List<TiendasCreditoDto> ListFilteredProductsStockTiendas()
        {
            return new ProductServices().ListFilteredProductsStockTiendas();
        }
    }
}
