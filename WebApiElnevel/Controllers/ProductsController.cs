/*
 * Serves product and stock queries under api/products by passing each action's inputs to the
 * controller's ProductServices; every action except GET torrerio returns the service result
 * unchanged. Simple parameters such as numpag, tam and status are bound from the query string,
 * while the two POST routes read their filter object from the request body. GET torrerio is the
 * one action that builds its response from three service calls. The controller creates its
 * ProductServices when it is constructed and releases it in Dispose.
 */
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
        // Web API makes one controller a request and disposes it when the request ends.
        private readonly ProductServices _services = new ProductServices();

        [HttpGet, Route("")]
        public List<ProductDto> GetAll()
        {
            return _services.GetAll();
        }

        /// <summary>
        /// The query gives both numbers, e.g. ?numpag=2&amp;tam=2, which the tests expect to return
        /// products 4 and 5.
        /// </summary>
        [HttpGet, Route("paging")]
        public List<ProductDto> GetAllPaging(int numpag, int tam)
        {
            return _services.GetAllPaging(numpag, tam);
        }

        [HttpGet, Route("active")]
        public List<ProductDto> GetAllActive(bool status)
        {
            return _services.GetAllActive(status);
        }

        /// <summary>
        /// POST and GET share the stock route, and the HTTP method picks the action: POST returns a
        /// page filtered by the body, GET returns the full list.
        /// </summary>
        [HttpPost, Route("stock")]
        public PagedList<InvProductsDto> ListFilteredPage(InvFilterProductsDto input)
        {
            return _services.ListFilteredPage(input);
        }

        [HttpGet, Route("stock")]
        public List<InvProductsDto> ListFilteredPageEcommercex()
        {
            return _services.ListFilteredPageEcommercex();
        }

        [HttpGet, Route("ecommerce/dordedex")]
        public List<InvProductosRaltenorDto> ListFilteredPageEcommerceDordedex()
        {
            return _services.ListFilteredPageEcommerceDordedex();
        }

        [HttpGet, Route("ecommerce/velbevel")]
        public List<InvProductosRaltenorDto> ListFilteredPageEcommerceVelbevel()
        {
            return _services.ListFilteredPageEcommerceVelbevel();
        }

        [HttpGet, Route("ecommerce/valrorel")]
        public List<InvProductosRaltenorDto> ListFilteredPageEcommerceValrorel()
        {
            return _services.ListFilteredPageEcommerceValrorel();
        }

        [HttpGet, Route("ecommerce/raltenor")]
        public List<InvProductosRaltenorDto> ListFilteredPageEcommerceRaltenor()
        {
            return _services.ListFilteredPageEcommerceRaltenor();
        }

        /// <summary>
        /// The torrerio route also splits by method: POST returns a page filtered by the body, and
        /// GET returns the grouped data below.
        /// </summary>
        [HttpPost, Route("torrerio")]
        public PagedList<InvProductosPagTorrerioDto> ListFilteredPageEcommercePagTorrerio(InvFilterProductPagTorrerio input)
        {
            return _services.ListFilteredPageEcommercePagTorrerio(input);
        }

        [HttpGet, Route("torrerio")]
        public PrincipalDto ListFilteredPageEcommerceTorrerio()
        {
            // Main rows, images and instalments come from three separate calls on the same
            // ProductServices, made one after another.
            return new PrincipalDto()
            {
                Datosprincipales = _services.ListFilteredPageEcommerceTorrerio(),
                Imagenes = _services.ListFilteredProductsStockImagenes(),
                Cuotas = _services.ListFilteredProductsStockCuotas(),
            };
        }

        [HttpGet, Route("tiendas")]
        public List<TiendasCreditoDto> ListFilteredProductsStockTiendas()
        {
            return _services.ListFilteredProductsStockTiendas();
        }

        /// <summary>
        /// The services are released only on the disposing path; base cleanup runs either way.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _services.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
