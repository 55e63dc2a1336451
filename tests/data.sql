-- The tests' own data: eleven active products and one inactive, with images, instalments and stores.
INSERT INTO dbo.Products (Id, Code, ProductName, SubCategory, Price, PriceIVA, Stock, Mark, Active, Price_2)
VALUES (1, 'P-1', 'Lamp', 'Light', 10.50, 12.18, 5, 'Lumo', 1, 9.25),
    (2, 'P-2', 'Chair', 'Seat', 40, 46.40, 2, 'Sitt', 0, 35),
    (3, 'P-3', 'Desk', 'Table', 120.75, 140.07, 1, 'Wood', 1, 110);
INSERT INTO dbo.Products (Id, Code, ProductName, Active)
VALUES (4, 'P-4', 'Shelf', 1), (5, 'P-5', 'Rug', 1), (6, 'P-6', 'Vase', 1), (7, 'P-7', 'Clock', 1), (8, 'P-8', 'Mirror', 1),
    (9, 'P-9', 'Stool', 1), (10, 'P-10', 'Bench', 1), (11, 'P-11', 'Sofa', 1), (12, 'P-12', 'Bed', 1);
INSERT INTO dbo.ImagenesProductos (ProductoID, Imagen) VALUES ('P-1', 'lamp.jpg'), ('P-3', 'desk.jpg');
INSERT INTO dbo.CuotasCredito (ProductoID, Cuotas) VALUES ('P-1', '12'), ('P-3', '6');
INSERT INTO dbo.TiendasCredito (ProductoID, Cuotas) VALUES ('P-3', 'Centro');
