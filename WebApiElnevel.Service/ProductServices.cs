/*
 * Reads product data for the API through one Entity Framework context owned by the instance.
 * GetAll and GetAllPaging query the Products set with LINQ and map each row to ProductDto. Every
 * other method runs a stored procedure through Database.SqlQuery and turns the result set into a
 * DTO list, matching columns to properties by name. The paged procedures also return an output
 * RecordCount, which is read only after ToList has consumed the rows and is copied into
 * PagedList.Count. The context lives from the constructor until Dispose, so callers should dispose
 * the service and not call it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using WebApiElnevel.Domain.Entities;
using WebApiElnevel.Models;
using WebApiElnevel.Persistance;
using WebApiElnevel.Shared;

namespace WebApiElnevel.Service
{
    public class ProductServices : IDisposable
    {
        /// <summary>
        /// Shared by every method of this instance; the instance creates it, owns it and releases
        /// it in Dispose.
        /// </summary>
        private ApplicationDbContext _db;

        public ProductServices()
        {
            // Each service instance gets its own context, so two instances never share tracked
            // entities or a connection.
            _db = new ApplicationDbContext();
        }

        public void Dispose()
        {
            // After this call the context is disposed, so no query method may be called on this
            // instance again.
            _db.Dispose();
        }

        public List<ProductDto> GetAll()
        {
            // Returns every product, active or not, in no guaranteed order; the projection is part
            // of the query, so only the three mapped columns are fetched.
            return _db.Products.Select(t => new ProductDto()
            {
                Id = t.Id,
                Nombre = t.ProductName,
                Activo = t.Active,
            }).ToList();
        }

        /// <summary>
        /// numpag is 1-based and tam is the page size; only active products are included, ordered
        /// by Id.
        /// </summary>
        public List<ProductDto> GetAllPaging(int numpag, int tam)
        {
            List<ProductDto> lproductDto = new List<ProductDto>();

            // Number of rows to skip: for numpag = 3 and tam = 10, start = 20, so the page holds
            // the 21st to 30th active products.
            int start = (numpag - 1) * tam;

            // Entity Framework needs a sort order before Skip, and ordering by Id keeps pages
            // stable between calls. Filtering, sorting and paging all run in the database because
            // ToList comes last.
            var products = _db.Products.Where(i => i.Active == true).OrderBy(i => i.Id ).Skip(start).Take(tam).ToList();

            // Mapping runs in memory over the page that was already loaded.
            lproductDto = products.Select(t => new ProductDto()
            {
                Id = t.Id,
                Nombre = t.ProductName,
                Activo = t.Active,
            }).ToList();

            return lproductDto;
        }


        public List<ProductDto> GetAllActive(bool input)
        {
            SqlParameter paramStatus = new SqlParameter();
            paramStatus.ParameterName = "Status";
            paramStatus.DbType = DbType.Boolean;
            paramStatus.Direction = ParameterDirection.Input;
            paramStatus.Value = input;
            // The @Status placeholder binds to the parameter by its name, set above.
            var result = _db.Database.SqlQuery<ProductDto>("dbo.GetAllProducts @Status",
                                                              paramStatus).ToList();

            return result;
        }

        /// <summary>
        /// Sends page number, page size and the WhithoutPaging flag, and returns the rows together
        /// with the record count the procedure reports.
        /// </summary>
        public PagedList<InvProductsDto> ListFilteredPage(InvFilterProductsDto input)
        {
            SqlParameter paramPageNumber = new SqlParameter();
            paramPageNumber.ParameterName = "PageNumber";
            paramPageNumber.DbType = DbType.Int32;
            paramPageNumber.Direction = ParameterDirection.Input;
            paramPageNumber.Size = 4;
            paramPageNumber.Value = input.PageNumber;

            SqlParameter paramPageSize = new SqlParameter();
            paramPageSize.ParameterName = "PageSize";
            paramPageSize.DbType = DbType.Int32;
            paramPageSize.Direction = ParameterDirection.Input;
            paramPageSize.Size = 4;
            paramPageSize.Value = input.PageSize;

            SqlParameter paramWhithoutPaging = new SqlParameter();
            paramWhithoutPaging.ParameterName = "WhithoutPaging";
            paramWhithoutPaging.DbType = DbType.Boolean;
            paramWhithoutPaging.IsNullable = false;
            paramWhithoutPaging.Direction = ParameterDirection.Input;
            paramWhithoutPaging.Value = input.WhithoutPaging;

            // The procedure writes the total into this output parameter; the starting value 0 is
            // replaced when the call completes.
            SqlParameter paramRecordCount = new SqlParameter();
            paramRecordCount.ParameterName = "RecordCount";
            paramRecordCount.DbType = DbType.Int32;
            paramRecordCount.Direction = ParameterDirection.Output;
            paramRecordCount.Size = 4;
            paramRecordCount.Value = 0;

            

    // The placeholders in the command text bind to these parameters by name, so the names set
    // above must match the procedure call.
    object[] parameters = new[]{paramPageNumber,paramPageSize,paramWhithoutPaging,
                               paramRecordCount};

            var result = new PagedList<InvProductsDto>();
            try
            {
                // In T-SQL, "out" marks @RecordCount as an output argument so its value flows back
                // into paramRecordCount.
                result.Results =
                _db.Database.SqlQuery<InvProductsDto>("dbo.GetProductsStock @PageNumber,@PageSize, @WhithoutPaging, @RecordCount out",
                                    parameters).ToList();

                // ADO.NET fills output parameters only after the result set has been read to the
                // end, so this must follow ToList; reading it earlier would not give the
                // procedure's value.
                result.Count = Convert.ToInt32(paramRecordCount.Value);
                return result;
            }

            catch (SqlException sqlError)
            {
                // Both handlers rethrow the caught exception, so callers receive the same
                // SqlException or other exception object.
                throw sqlError;
            }
            catch (Exception error)
            {
                throw error;
            }
        }


        /// <summary>
        /// Takes no parameters and returns the full result of dbo.GetProductsStockPag mapped to
        /// InvProductsDto.
        /// </summary>
        public List<InvProductsDto> ListFilteredPageEcommercex()
        {
            List<InvProductsDto> result = new List<InvProductsDto>();
            try
            {
                result = _db.Database.SqlQuery<InvProductsDto>("dbo.GetProductsStockPag").ToList();

                return result;
            }
            catch (SqlException sqlError)
            {
                throw sqlError;
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// Returns the full result of dbo.GetProductsStockEcommerceDordedex; its columns must match
        /// InvProductosRaltenorDto by name.
        /// </summary>
        public List<InvProductosRaltenorDto> ListFilteredPageEcommerceDordedex()
        {
            List<InvProductosRaltenorDto> result = new List<InvProductosRaltenorDto>();
            try
            {
                result = _db.Database.SqlQuery<InvProductosRaltenorDto>("dbo.GetProductsStockEcommerceDordedex").ToList();

                return result;
            }
            catch (SqlException sqlError)
            {
                throw sqlError;
            }
            catch (Exception error)
            {
                throw error;
            }
        }


        /// <summary>
        /// Unlike ListFilteredPage, this sends no page number or size: only the WhithoutPaging flag
        /// goes in, and the reported record count comes back in Count.
        /// </summary>
        public PagedList<InvProductosPagTorrerioDto> ListFilteredPageEcommercePagTorrerio(InvFilterProductPagTorrerio input)
        {

            SqlParameter paramWhithoutPaging = new SqlParameter();
            paramWhithoutPaging.ParameterName = "WhithoutPaging";
            paramWhithoutPaging.DbType = DbType.Boolean;
            paramWhithoutPaging.IsNullable = false;
            paramWhithoutPaging.Direction = ParameterDirection.Input;
            paramWhithoutPaging.Value = input.WhithoutPaging;

            SqlParameter paramRecordCount = new SqlParameter();
            paramRecordCount.ParameterName = "RecordCount";
            paramRecordCount.DbType = DbType.Int32;
            paramRecordCount.Direction = ParameterDirection.Output;
            paramRecordCount.Size = 4;
            paramRecordCount.Value = 0;

          
            object[] parameters = new[] { paramWhithoutPaging, paramRecordCount };

            var result = new PagedList<InvProductosPagTorrerioDto>();
            try
            {
                result.Results =
                _db.Database.SqlQuery<InvProductosPagTorrerioDto>("dbo.GetProductsStockPagTorrerio @WhithoutPaging, @RecordCount out",
                                    parameters).ToList();

                // Read after ToList for the same reason as in ListFilteredPage, because the output
                // value is available only once the rows are consumed.
                result.Count = Convert.ToInt32(paramRecordCount.Value);
                return result;
            }

            catch (SqlException sqlError)
            {
                throw sqlError;
            }
            catch (Exception error)
            {
                throw error;
            }
        }


        /// <summary>
        /// Same procedure as ListFilteredPageEcommercePagTorrerio, but WhithoutPaging is fixed to
        /// true so the full list is returned.
        /// </summary>
        public List<InvProductosPagTorrerioDto> ListFilteredPageEcommerceTorrerio()
        {
            // Fixing the flag to true means the caller has no filter input at all.
            SqlParameter paramWhithoutPaging = new SqlParameter();
            paramWhithoutPaging.ParameterName = "WhithoutPaging";
            paramWhithoutPaging.DbType = DbType.Boolean;
            paramWhithoutPaging.IsNullable = false;
            paramWhithoutPaging.Direction = ParameterDirection.Input;
            paramWhithoutPaging.Value = true;

            SqlParameter paramRecordCount = new SqlParameter();
            paramRecordCount.ParameterName = "RecordCount";
            paramRecordCount.DbType = DbType.Int32;
            paramRecordCount.Direction = ParameterDirection.Output;
            paramRecordCount.Size = 4;
            paramRecordCount.Value = 0;
            


            // The command text still names @RecordCount as an output, as in the paged call, but
            // only the rows are returned from here.
            object[] parameters = new[] { paramWhithoutPaging, paramRecordCount };
            List<InvProductosPagTorrerioDto> result = new List<InvProductosPagTorrerioDto>();

            try
            {
                result = _db.Database.SqlQuery<InvProductosPagTorrerioDto>("dbo.GetProductsStockPagTorrerio @WhithoutPaging, @RecordCount out", parameters).ToList();
                return result;
            }

            catch (SqlException sqlError)
            {
                throw sqlError;
            }
            catch (Exception error)
            {
                throw error;
            }
        }


        /// <summary>
        /// Returns the full result of dbo.GetProductsStockImagenes mapped to ImagenesProductosDto,
        /// with no parameters.
        /// </summary>
        public List<ImagenesProductosDto> ListFilteredProductsStockImagenes()
        {
            List<ImagenesProductosDto> result = new List<ImagenesProductosDto>();
            try
            {
                result = _db.Database.SqlQuery<ImagenesProductosDto>("dbo.GetProductsStockImagenes").ToList();

                return result;
            }
            catch (SqlException sqlError)
            {
                throw sqlError;
            }
            catch (Exception error)
            {
                throw error;
            }
        }


        /// <summary>
        /// Returns the full result of dbo.GetProductsStockCuotas mapped to CuotasCreditoDto, with
        /// no parameters.
        /// </summary>
        public List<CuotasCreditoDto> ListFilteredProductsStockCuotas()
        {
            List<CuotasCreditoDto> result = new List<CuotasCreditoDto>();
            try
            {
                result = _db.Database.SqlQuery<CuotasCreditoDto>("dbo.GetProductsStockCuotas").ToList();

                return result;
            }
            catch (SqlException sqlError)
            {
                throw sqlError;
            }
            catch (Exception error)
            {
                throw error;
            }
        }


        /// <summary>
        /// Returns the full result of dbo.GetProductsStockTiendas mapped to TiendasCreditoDto, with
        /// no parameters.
        /// </summary>
        public List<TiendasCreditoDto> ListFilteredProductsStockTiendas()
        {
            List<TiendasCreditoDto> result = new List<TiendasCreditoDto>();
            try
            {
                result = _db.Database.SqlQuery<TiendasCreditoDto>("dbo.GetProductsStockTiendas").ToList();

                return result;
            }
            catch (SqlException sqlError)
            {
                throw sqlError;
            }
            catch (Exception error)
            {
                throw error;
            }
        }



        /// <summary>
        /// Uses the same DTO as the Dordedex, Valrorel and Raltenor methods, so each of those
        /// procedures must return columns matching InvProductosRaltenorDto.
        /// </summary>
        public List<InvProductosRaltenorDto> ListFilteredPageEcommerceVelbevel()
        {
            List<InvProductosRaltenorDto> result = new List<InvProductosRaltenorDto>();
            try
            {
                result = _db.Database.SqlQuery<InvProductosRaltenorDto>("dbo.GetProductsStockEcommerceVelbevel").ToList();

                return result;
            }
            catch (SqlException sqlError)
            {
                throw sqlError;
            }
            catch (Exception error)
            {
                throw error;
            }
        }



        public List<InvProductosRaltenorDto> ListFilteredPageEcommerceValrorel()
        {
            List<InvProductosRaltenorDto> result = new List<InvProductosRaltenorDto>();
            try
            {
                // The procedure name here is GetProductsStockPagValrorel, not an
                // Ecommerce-prefixed one, yet it maps to the same InvProductosRaltenorDto.
                result = _db.Database.SqlQuery<InvProductosRaltenorDto>("dbo.GetProductsStockPagValrorel").ToList();

                return result;
            }
            catch (SqlException sqlError)
            {
                throw sqlError;
            }
            catch (Exception error)
            {
                throw error;
            }
        }



        public List<InvProductosRaltenorDto> ListFilteredPageEcommerceRaltenor()
        {
            List<InvProductosRaltenorDto> result = new List<InvProductosRaltenorDto>();
            try
            {
                // Returns the full result of dbo.GetProductsStockEcommerceRaltenor, with no
                // parameters.
                result = _db.Database.SqlQuery<InvProductosRaltenorDto>("dbo.GetProductsStockEcommerceRaltenor").ToList();

                return result;
            }
            catch (SqlException sqlError)
            {
                throw sqlError;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
    }
}
