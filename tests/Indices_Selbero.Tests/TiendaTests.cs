/*
 * Exercises the store's database classes end to end: each test gets a fresh base from
 * Prueba.NuevaBase, writes a workbook there with Prueba.Libro, imports it through the class's
 * Excel method, then reads, saves and deletes single records and checks their values. Products are
 * looked up by code alone, stock by company, cost center, month, year and code, and sales by cost
 * center, sale type, document type, number and code. The sales tests share the LibroVentas
 * workbook and the static ClassParametros.RutCliente, whose value becomes the VtEmpresa of the
 * imported rows.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Indices_Selbero;
using Xunit;

namespace Indices_Selbero.Tests
{
    /// <summary>Productos, stock y ventas de la tienda guardados en la base (ClassProdTram, ClassStockTram, ClassVtasTram).</summary>
    public class TiendaTests
    {
        [Fact]
        public void LosProductosSeImportanGrabanLeenYEliminan()
        {
            string Libro = Path.Combine(Prueba.NuevaBase(), "productos.xlsx");
            object[] Titulos = { "PRODUCTO", "DESCRIPCION", "PCOSTO", "MUNDO" };
            Prueba.Libro(Libro, new[] { "Tienda", "Bodega" },
                new[] { Titulos, new object[] { "P-1", "Té", 1000, "Bebidas" }, new object[] { "P-2", "Sin costo", 0, "Otros" }, new object[] { "P-4", "Costo en texto", "n/d", "Otros" } },
                new[] { Titulos, new object[] { "P-3", "Café", 2500.5, "Bebidas" } });

            // P-1 ya está guardado con precio y stock, que el libro no trae.
            Assert.True(new ClassProdTram { ProdCodigo_ = "P-1", ProdPrecio_ = 1500, ProdStock_ = 7 }.Graba());
            ClassProdTram Prod = new ClassProdTram();
            Assert.True(Prod.GrabaDeExcel(Libro));
            Prod.Recuperatabla();
            // Only P-1 and P-3 remain: P-2 with cost 0 and P-4 with the text cost "n/d" are
            // skipped, and P-3 comes from the second sheet, so the import reads every sheet.
            Assert.Equal(new[] { "P-1", "P-3" }, Prod.DtProds_.Rows.Cast<DataRow>().Select(R => R["ProdCodigo"].ToString().Trim()));
            Prod = new ClassProdTram { ProdCodigo_ = "P-1" };
            Prod.Recupera();
            // The import replaced the cost with the workbook's 1000 but kept the price 1500 and
            // stock 7 saved before it.
            Assert.Equal(1000, Prod.ProdCosto_);
            Assert.Equal(1500, Prod.ProdPrecio_);
            Assert.Equal(7, Prod.ProdStock_);

            Prod = new ClassProdTram { ProdCodigo_ = "P-3" };
            Prod.Recupera();
            Assert.Equal("Café", Prod.ProdDescrip_);
            // A decimal cost such as 2500.5 comes through without rounding.
            Assert.Equal(2500.5, Prod.ProdCosto_);
            Assert.Equal("Bebidas", Prod.ProdFamilia_);

            Prod.ProdDescrip_ = "Café molido";
            // Graba on a code that already exists updates that row, as the reread description
            // shows.
            Assert.True(Prod.Graba());
            Prod = new ClassProdTram { ProdCodigo_ = "P-3" };
            Prod.Recupera();
            Assert.Equal("Café molido", Prod.ProdDescrip_);

            Assert.True(Prod.Elimina());
            Prod.Recupera();
            // After Elimina, Recupera finds nothing and the description reads as an empty string.
            Assert.Equal("", Prod.ProdDescrip_);
            Prod.Recuperatabla();
            // P-1 is the one product left in the table.
            Assert.Single(Prod.DtProds_.Rows);
        }

        [Fact]
        public void ElStockSeImportaPorEmpresaCentroMesYAño()
        {
            string Libro = Path.Combine(Prueba.NuevaBase(), "stock.xlsx");
            // Las hojas se listan por nombre: "Stock" es la primera aunque "Viejo" esté antes en el libro.
            Prueba.Libro(Libro, new[] { "Viejo", "Stock" }, new[] { new object[] { "PRODUC" } }, new[] {
                new object[] { "PRODUC", "PRODU", "DESCRIPCION", "STOCK", "Precio Costo" },
                new object[] { "A1", "023", "Té", 12, 990.5 },
                new object[] { "A1", "024", "Café", 3, 1500 } });

            // Company, cost center, month and year are set before the import and become the key of
            // every imported row.
            ClassStockTram Stock = new ClassStockTram { ProdEmpresa_ = Prueba.Rut, ProdCc_ = 200, ProdMes_ = 3, ProdAño_ = 2024 };
            Assert.True(Stock.GrabaDeExcel(Libro));
            // Otro mes no ve esas filas.
            ClassStockTram Otro = new ClassStockTram { ProdEmpresa_ = Prueba.Rut, ProdCc_ = 200, ProdMes_ = 4, ProdAño_ = 2024, ProdCodigo_ = "A1023" };
            Otro.Recupera();
            // Month 4 has no rows, so the stock reads 0.
            Assert.Equal(0, Otro.ProdStock_);

            // The code joins PRODUC and PRODU as text: "A1" + "023" gives "A1023", keeping the
            // leading zero.
            Stock.ProdCodigo_ = "A1023";
            Stock.Recupera();
            Assert.Equal(12, Stock.ProdStock_);
            Assert.Equal(990.5, Stock.ProdPrecioCosto_);
            Stock.ProdStock_ = 10;
            // Graba on an existing stock row updates it, so the reread gives 10 instead of 12.
            Assert.True(Stock.Graba());
            Stock = new ClassStockTram { ProdEmpresa_ = Prueba.Rut, ProdCc_ = 200, ProdMes_ = 3, ProdAño_ = 2024, ProdCodigo_ = "A1023" };
            Stock.Recupera();
            Assert.Equal(10, Stock.ProdStock_);
            // Changing only the code on the same object reads the other row with the same company,
            // center, month and year.
            Stock.ProdCodigo_ = "A1024";
            Stock.Recupera();
            Assert.Equal(3, Stock.ProdStock_);

            Assert.True(Stock.Elimina());
            Stock.Recupera();
            // The deleted A1024 row now reads as stock 0.
            Assert.Equal(0, Stock.ProdStock_);
        }

        /// <summary>
        /// Builds one sales sheet: March boleta 1 with products 101 and 102, April factura 7 for
        /// 101, and two April adjustments with negative totals and quantities and no document
        /// number.
        /// </summary>
        private static string LibroVentas(string Carpeta)
        {
            string Libro = Path.Combine(Carpeta, "ventas.xlsx");
            Prueba.Libro(Libro, new[] { "Ventas" }, new[] {
                new object[] { "FECHA", "PRODUCTO", "TOTAL", "CANTIDAD", "TIPO", "TIPODOC", "NRODOC", "PRECIO" },
                new object[] { new DateTime(2024, 3, 5), 101, 5000, 2, "VENDAS", "BOLETA", 1, 2500 },
                new object[] { new DateTime(2024, 3, 5), 102, 800, 4, "VENDAS", "BOLETA", 1, 200 },
                new object[] { new DateTime(2024, 4, 10), 101, 3000, 1, "VENDAS", "FACTURA", 7, 3000 },
                new object[] { new DateTime(2024, 4, 11), 101, -500, -1, "AJUSTES", "ACERTO DEL DEPOSITO", null, 500 },
                new object[] { new DateTime(2024, 4, 12), 102, -200, -1, "AJUSTES", "ACERTO DEL DEPOSITO", null, 200 } });
            return Libro;
        }

        [Fact]
        public void LasVentasSeImportanSinDuplicarYSeLeen()
        {
            string Libro = LibroVentas(Prueba.NuevaBase());
            ClassVtasTram Ventas = new ClassVtasTram();
            Assert.True(Ventas.GrabaVentas(Libro, "200", false));
            // Importing the same workbook again adds no rows; product 101 still has three.
            Assert.True(Ventas.GrabaVentas(Libro, "200", false));

            // Filter positions are sale type, cost center, product, year and month; an empty
            // string leaves that position unfiltered.
            DataTable Te = Ventas.Recupera(false, new[] { "", "200", "101", "2024", "" });
            Assert.Equal(new object[] { 5000m, 3000m, -500m }, Te.Rows.Cast<DataRow>().Select(R => R["VtTotal"]).ToArray());
            // El ajuste sin número recibe uno hecho con su fecha.
            Assert.Equal(20240411m, Te.Rows[2]["VtNroDoc"]);
            // Month "4" keeps the April factura and the adjustment: 3000 and -500.
            Assert.Equal(2, Ventas.Recupera(false, new[] { "", "200", "101", "2024", "4" }).Rows.Count);
            // Type "VENDAS" drops the adjustment, leaving 5000 and 3000.
            Assert.Equal(2, Ventas.Recupera(false, new[] { "VENDAS", "200", "101", "2024", "" }).Rows.Count);
            Assert.Empty(Ventas.Recupera(false, new[] { "", "300", "101", "2024", "" }).Rows);
            // With the first argument true, cost center 300 no longer empties the result and all
            // three rows of product 101 come back.
            Assert.Equal(3, Ventas.Recupera(true, new[] { "", "300", "101", "2024", "" }).Rows.Count);

            // These five fields identify one sale: cost center 200, VENDAS, FACTURA number 7,
            // product 101.
            ClassVtasTram Una = new ClassVtasTram { VtCc_ = 200, VtTipoVta_ = "VENDAS", VtTipoDoc_ = "FACTURA", VtNroDoc_ = 7, VtCodigo_ = "101" };
            Una.Recupera();
            Assert.Equal(3000, Una.VtTotal_);
            // Graba solo agrega: una venta que ya está no se cambia.
            Una.VtTotal_ = 1;
            Assert.True(Una.Graba());
            Una.Recupera();
            Assert.Equal(3000, Una.VtTotal_);
            Assert.True(Una.Elimina());
            Una.Recupera();
            // After Elimina the sale is gone and the total reads 0.
            Assert.Equal(0, Una.VtTotal_);
        }

        [Fact]
        public void LimpiarBorraSoloElCentroDeCostoDeLaEmpresa()
        {
            string Libro = LibroVentas(Prueba.NuevaBase());
            // Company 11111111 imports the workbook first, then the test company imports it too.
            ClassParametros.RutCliente = 11111111;
            new ClassVtasTram().GrabaVentas(Libro, "200", false);
            ClassParametros.RutCliente = Prueba.Rut;
            new ClassVtasTram().GrabaVentas(Libro, "200", false);

            // Passing true clears this company's cost center 200 before importing; RutCliente was
            // reset first, so the other company is not touched.
            new ClassVtasTram().GrabaVentas(Libro, "200", true);

            DataTable Todas = new ClassBaseDatos().TablaConFiltro("VtasProductosTram", "SELECT * FROM VtasProductosTram");
            // Each company ends with the sheet's five rows, not ten.
            Assert.Equal(5, Todas.Select("VtEmpresa=11111111").Length);
            Assert.Equal(5, Todas.Select("VtEmpresa=" + Prueba.Rut).Length);
        }

        [Fact]
        public void LaEstadisticaYLosIndicesDanLasCifrasDelMes()
        {
            string Libro = LibroVentas(Prueba.NuevaBase());
            ClassVtasTram Ventas = new ClassVtasTram();
            Ventas.GrabaVentas(Libro, "200", false);
            Ventas.GrabaVentas(Libro, "300", false);
            // Registering product 101 gives the statistics its description.
            new ClassProdTram { ProdCodigo_ = "101", ProdDescrip_ = "Té" }.Graba();

            DataSet Ds = Ventas.DsEstad(false, "200", "2024");
            DataRow Te = Ds.Tables["VentasPorMes"].Select("Codigo=101")[0];
            Assert.Equal("Té", Te["Desc"]);
            // The March column holds the 5000 sale; the 800 belongs to product 102.
            Assert.Equal(5000L, Te["Mes03"]);
            Assert.Equal(3000L, Te["Mes04"]);
            // Total 8000 is 5000 + 3000 and excludes the -500 adjustment; Totalc 3 is the
            // quantities 2 + 1.
            Assert.Equal(8000L, Te["Total"]);
            Assert.Equal(3L, Te["Totalc"]);
            // The adjustment goes to its own table, in the April column.
            Assert.Equal(-500L, Ds.Tables["Ajustes"].Select("Codigo=101")[0]["Mes04"]);
            // VentasPorDoc lists all five rows of cost center 200.
            Assert.Equal(5, Ds.Tables["VentasPorDoc"].Rows.Count);
            Assert.Single(Ds.Tables["Productos"].Rows);
            // With true and no cost center, both imports count: 8000 from center 200 plus 8000
            // from 300 gives 16000.
            Assert.Equal(16000L, Ventas.DsEstad(true, "", "2024").Tables["VentasPorMes"].Select("Codigo=101")[0]["Total"]);

            // Each row of Indices is found by its cor number, with one column per month.
            DataTable Indices = new ClassVtasTram().DsIndices(false, new[] { "", "200", "", "2024", "" }).Tables["Indices"];
            Func<int, string, object> Celda = (Cor, Mes) => Indices.Select("cor=" + Cor)[0][Mes];
            // Row 1 sums the month's totals: March 5000 + 800 = 5800, April 3000 - 500 - 200 =
            // 2300.
            Assert.Equal(5800.0, Celda(1, "Mes03"));
            Assert.Equal(2300.0, Celda(1, "Mes04"));
            // Row 2 matches the count of document numbers: March has boleta 1, April has factura 7
            // and the two adjustments numbered from their dates.
            Assert.Equal(1.0, Celda(2, "Mes03"));
            Assert.Equal(3.0, Celda(2, "Mes04"));
            Assert.Equal(5800.0, Celda(3, "Mes03"));
            // Row 4's 5000 matches March's largest single total, and row 6's 6 matches its
            // quantities 2 + 4.
            Assert.Equal(5000.0, Celda(4, "Mes03"));
            Assert.Equal(6.0, Celda(6, "Mes03"));
            // A month without sales gives 0.
            Assert.Equal(0.0, Celda(1, "Mes05"));
            DataTable SoloVentas = new ClassVtasTram().DsIndices(true, new[] { "VENDAS", "", "", "2024", "" }).Tables["Indices"];
            // VENDAS over all centers counts the April factura in both 200 and 300: 3000 + 3000 =
            // 6000.
            Assert.Equal(6000.0, SoloVentas.Select("cor=1")[0]["Mes04"]);
        }
    }
}
