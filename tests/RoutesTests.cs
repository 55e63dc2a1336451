/*
 * xUnit tests that host WebApiConfig's routes in an HttpServer, call them through HttpClient, and
 * check the JSON that comes back against the rows the fixture loads. All tests in the class share
 * one SqlServerFixture and so one database, so rows added by one test stay for the rest of the
 * run. The two role tests therefore use different names, Admin and Sales, and count only their
 * own. The route tests assume the seeded data holds 12 products with one inactive, which leaves 11
 * in each active list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using WebApiElnevel.Models;
using WebApiElnevel.Persistance;
using WebApiElnevel.Shared;
using Xunit;

namespace WebApiElnevel.Tests
{
    /// <summary>
    /// Calls the routes in memory, through controller, service, EF6 and SqlClient to the stand-in.
    /// </summary>
    public class RoutesTests : IClassFixture<SqlServerFixture>
    {
        private readonly HttpClient _client;

        /// <summary>
        /// Asking for the fixture makes xUnit build it, and so start the database, before this
        /// constructor runs.
        /// </summary>
        public RoutesTests(SqlServerFixture server)
        {
            var config = new HttpConfiguration();
            WebApiConfig.Register(config);
            // With HttpServer as its handler, the client sends each request straight into the Web
            // API pipeline, with no network listener.
            _client = new HttpClient(new HttpServer(config));
        }

        /// <summary>
        /// Blocks on .Result; a non-success status throws in EnsureSuccessStatusCode before the
        /// body is read.
        /// </summary>
        private T Get<T>(string route)
        {
            var response = _client.GetAsync("http://localhost/api/" + route).Result;
            return response.EnsureSuccessStatusCode().Content.ReadAsAsync<T>().Result;
        }

        private T Post<T>(string route, object body)
        {
            var response = _client.PostAsJsonAsync("http://localhost/api/" + route, body).Result;
            return response.EnsureSuccessStatusCode().Content.ReadAsAsync<T>().Result;
        }

        /// <summary>
        /// Counts the roles with that name by reading the database directly through a fresh
        /// IdentitySystemDbContext, not through the API.
        /// </summary>
        private static int Roles(string name)
        {
            return new IdentitySystemDbContext().Roles.Count(r => r.Name == name);
        }

        [Fact]
        public void AllProductsIncludeTheInactiveOne()
        {
            var products = Get<List<ProductDto>>("products");
            // The full list keeps inactive product 2, so it holds one more row than the active
            // lists.
            Assert.Equal(12, products.Count);
            Assert.False(products.Single(p => p.Id == 2).Activo);
        }

        [Fact]
        public void PagingSkipsToThePageOfActiveProducts()
        {
            var page = Get<List<ProductDto>>("products/paging?numpag=2&tam=2");
            // Among active products, id 2 is missing, so page 1 of size 2 holds 1 and 3, and page
            // 2 holds 4 and 5.
            Assert.Equal(new[] { 4, 5 }, page.Select(p => p.Id));
        }

        [Fact]
        public void ActiveFiltersByStatus()
        {
            var products = Get<List<ProductDto>>("products/active?status=false");
            // Single throws unless exactly one inactive product comes back.
            Assert.Equal("Chair", products.Single().Nombre);
        }

        [Fact]
        public void StockPageCarriesTheCount()
        {
            // The first page of two holds ids 1 and 3, while Count reports all 11 active products
            // rather than the page size.
            var page = Post<PagedList<InvProductsDto>>("products/stock", new InvFilterProductsDto { PageNumber = 1, PageSize = 2 });
            Assert.Equal(new[] { 1, 3 }, page.Results.Select(p => p.ID));
            // Decimal prices must come back exactly, e.g. 120.75 here and 12.18 below.
            Assert.Equal(120.75m, page.Results[1].Price);
            Assert.Equal(11, page.Count);
        }

        [Fact]
        public void StockListHasEveryActiveProduct()
        {
            var products = Get<List<InvProductsDto>>("products/stock");
            Assert.Equal(11, products.Count);
            Assert.Equal(12.18m, products[0].PriceIVA);
        }

        [Fact]
        public void EachStoreListsTheActiveProducts()
        {
            // All four store routes are expected to return the same 11 rows with the same first
            // SKU and price.
            foreach (var store in new[] { "dordedex", "velbevel", "valrorel", "raltenor" })
            {
                var products = Get<List<InvProductosRaltenorDto>>("products/ecommerce/" + store);
                Assert.Equal(11, products.Count);
                Assert.Equal("P-1", products[0].SKU);
                Assert.Equal(9.25m, products[0].PrecioDrop);
            }
        }

        [Fact]
        public void TorrerioPagesTenUnlessAskedForAll()
        {
            // With WhithoutPaging false the page holds 10 rows, with true it holds all 11, and
            // Count reports 11 in both cases.
            var paged = Post<PagedList<InvProductosPagTorrerioDto>>("products/torrerio", new InvFilterProductPagTorrerio { WhithoutPaging = false });
            var all = Post<PagedList<InvProductosPagTorrerioDto>>("products/torrerio", new InvFilterProductPagTorrerio { WhithoutPaging = true });
            Assert.Equal(10, paged.Results.Count);
            Assert.Equal(11, all.Results.Count);
            Assert.Equal(11, paged.Count);
        }

        [Fact]
        public void TorrerioGroupsProductsWithImagesAndInstalments()
        {
            var principal = Get<PrincipalDto>("products/torrerio");
            Assert.Equal(11, principal.Datosprincipales.Count);
            // Images and instalments are matched to products by ProductoID, e.g. desk.jpg for P-3
            // and 12 instalments for P-1.
            Assert.Equal("P-3", principal.Datosprincipales[1].ProductoID);
            Assert.Equal("desk.jpg", principal.Imagenes.Single(i => i.ProductoID == "P-3").Imagen);
            Assert.Equal("12", principal.Cuotas.Single(c => c.ProductoID == "P-1").Cuotas);
        }

        [Fact]
        public void TiendasListsTheStoreRows()
        {
            var stores = Get<List<TiendasCreditoDto>>("products/tiendas");
            // The store name is read from the Cuotas property, e.g. Centro for P-3.
            Assert.Equal("Centro", stores.Single(s => s.ProductoID == "P-3").Cuotas);
        }

        [Fact]
        public void AddsARole()
        {
            // The role name travels in the query string, and the POST body is empty.
            Assert.True(Post<bool>("roles?name=Admin", null));
            Assert.Equal(1, Roles("Admin"));
        }

        [Fact]
        public void RefusesAnEmptyOrTakenRoleName()
        {
            // A second Sales request and an empty name both return false, so the table ends with
            // exactly one Sales row and no role with an empty name.
            Assert.True(Post<bool>("roles?name=Sales", null));
            Assert.False(Post<bool>("roles?name=Sales", null));
            Assert.False(Post<bool>("roles?name=", null));
            Assert.Equal(1, Roles("Sales"));
            Assert.Equal(0, Roles(""));
        }
    }
}
