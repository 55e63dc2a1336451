-- Tables and stored procedures that ProductServices and RolServices read; each procedure names its
-- columns as the properties of the DTO that its service method maps them to.
CREATE TABLE dbo.Products (
    Id INT NOT NULL PRIMARY KEY,
    Code NVARCHAR(20) NULL,
    ProductName NVARCHAR(200) NULL,
    Category NVARCHAR(50) NULL,
    SubCategory NVARCHAR(50) NULL,
    Description NVARCHAR(2000) NULL,
    Price DECIMAL(18, 2) NOT NULL DEFAULT 0,
    PriceIVA DECIMAL(18, 2) NOT NULL DEFAULT 0,
    Stock DECIMAL(18, 2) NOT NULL DEFAULT 0,
    HaveTaxes BIT NOT NULL DEFAULT 0,
    Url NVARCHAR(200) NULL,
    Mark NVARCHAR(50) NULL,
    Weight DECIMAL(18, 2) NOT NULL DEFAULT 0,
    Long DECIMAL(18, 2) NOT NULL DEFAULT 0,
    Width DECIMAL(18, 2) NOT NULL DEFAULT 0,
    High DECIMAL(18, 2) NOT NULL DEFAULT 0,
    NoParte NVARCHAR(50) NULL,
    Script NVARCHAR(2000) NULL,
    Active BIT NOT NULL DEFAULT 0,
    Pcredito DECIMAL(18, 2) NOT NULL DEFAULT 0,
    VenderSolo BIT NOT NULL DEFAULT 0,
    Descuento DECIMAL(18, 2) NOT NULL DEFAULT 0,
    Ppromo DECIMAL(18, 2) NOT NULL DEFAULT 0,
    Caracteristicas NVARCHAR(2000) NULL,
    Atributos NVARCHAR(2000) NULL,
    Garantias NVARCHAR(2000) NULL,
    Price_2 DECIMAL(18, 2) NOT NULL DEFAULT 0
);
CREATE TABLE dbo.ImagenesProductos (ProductoID NVARCHAR(20) NOT NULL, Imagen NVARCHAR(200) NULL);
CREATE TABLE dbo.CuotasCredito (ProductoID NVARCHAR(20) NOT NULL, Cuotas NVARCHAR(50) NULL);
CREATE TABLE dbo.TiendasCredito (ProductoID NVARCHAR(20) NOT NULL, Cuotas NVARCHAR(50) NULL);
CREATE TABLE dbo.AspNetRoles (Id NVARCHAR(128) NOT NULL PRIMARY KEY, Name NVARCHAR(256) NOT NULL UNIQUE);
GO
CREATE PROCEDURE dbo.GetAllProducts @Status BIT
AS
BEGIN
    SELECT Id, ProductName AS Nombre, Active AS Activo FROM dbo.Products WHERE Active = @Status ORDER BY Id;
END
GO
CREATE PROCEDURE dbo.GetProductsStock @PageNumber INT, @PageSize INT, @WhithoutPaging BIT, @RecordCount INT OUTPUT
AS
BEGIN
    SELECT @RecordCount = COUNT(*) FROM dbo.Products WHERE Active = 1;
    SELECT ID, Code, Name, Category, SubCategory, Description, Price, PriceIVA, Stock, HaveTaxes, Url, Mark, Weight, Long, Width, High, NoParte, Script
    FROM (SELECT Id AS ID, Code, ProductName AS Name, Category, SubCategory, Description, Price, PriceIVA, Stock, HaveTaxes, Url, Mark,
              Weight, Long, Width, High, NoParte, Script, ROW_NUMBER() OVER (ORDER BY Id) AS RowNumber
          FROM dbo.Products WHERE Active = 1) AS Page
    WHERE @WhithoutPaging = 1 OR RowNumber BETWEEN (@PageNumber - 1) * @PageSize + 1 AND @PageNumber * @PageSize
    ORDER BY ID;
END
GO
CREATE PROCEDURE dbo.GetProductsStockPag
AS
BEGIN
    SELECT Id AS ID, Code, ProductName AS Name, Category, SubCategory, Description, Price, PriceIVA, Stock, HaveTaxes, Url, Mark,
        Weight, Long, Width, High, NoParte, Script
    FROM dbo.Products WHERE Active = 1 ORDER BY Id;
END
GO
CREATE PROCEDURE dbo.GetProductsStockPagTorrerio @WhithoutPaging BIT, @RecordCount INT OUTPUT
AS
BEGIN
    SELECT @RecordCount = COUNT(*) FROM dbo.Products WHERE Active = 1;
    SELECT ID, ProductoID, Code, Name, Category, SubCategory, Description, Price, Priceiva, Stock, HaveTaxes, Mark, Weight, Long, Width,
        High, NoParte, Script, Pcredito, VenderSolo, Descuento, Ppromo, Caracteristicas, Atributos, Garantias, Price_2
    FROM (SELECT Id AS ID, Code AS ProductoID, Code, ProductName AS Name, Category, SubCategory, Description, Price, PriceIVA AS Priceiva,
              Stock, HaveTaxes, Mark, Weight, Long, Width, High, NoParte, Script, Pcredito, VenderSolo, Descuento, Ppromo,
              Caracteristicas, Atributos, Garantias, Price_2, ROW_NUMBER() OVER (ORDER BY Id) AS RowNumber
          FROM dbo.Products WHERE Active = 1) AS Page
    WHERE @WhithoutPaging = 1 OR RowNumber <= 10
    ORDER BY ID;
END
GO
CREATE PROCEDURE dbo.GetProductsStockImagenes
AS
BEGIN
    SELECT ProductoID, Imagen FROM dbo.ImagenesProductos;
END
GO
CREATE PROCEDURE dbo.GetProductsStockCuotas
AS
BEGIN
    SELECT ProductoID, Cuotas FROM dbo.CuotasCredito;
END
GO
CREATE PROCEDURE dbo.GetProductsStockTiendas
AS
BEGIN
    SELECT ProductoID, Cuotas FROM dbo.TiendasCredito;
END
GO
CREATE PROCEDURE dbo.GetProductsStockEcommerceDordedex
AS
BEGIN
    SELECT Code AS SKU, ProductName AS Nombre, SubCategory AS SubCategoria, Stock, Price AS Precio, Price_2 AS PrecioDrop, Mark AS Marca
    FROM dbo.Products WHERE Active = 1 ORDER BY Id;
END
GO
CREATE PROCEDURE dbo.GetProductsStockEcommerceVelbevel
AS
BEGIN
    SELECT Code AS SKU, ProductName AS Nombre, SubCategory AS SubCategoria, Stock, Price AS Precio, Price_2 AS PrecioDrop, Mark AS Marca
    FROM dbo.Products WHERE Active = 1 ORDER BY Id;
END
GO
CREATE PROCEDURE dbo.GetProductsStockPagValrorel
AS
BEGIN
    SELECT Code AS SKU, ProductName AS Nombre, SubCategory AS SubCategoria, Stock, Price AS Precio, Price_2 AS PrecioDrop, Mark AS Marca
    FROM dbo.Products WHERE Active = 1 ORDER BY Id;
END
GO
CREATE PROCEDURE dbo.GetProductsStockEcommerceRaltenor
AS
BEGIN
    SELECT Code AS SKU, ProductName AS Nombre, SubCategory AS SubCategoria, Stock, Price AS Precio, Price_2 AS PrecioDrop, Mark AS Marca
    FROM dbo.Products WHERE Active = 1 ORDER BY Id;
END
GO
