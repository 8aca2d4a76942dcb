/*
 * Exercises the main comparison window and the calculations of ClassSelbero. Libros writes a sales
 * workbook and a products workbook into a fresh data folder. VentanaConLibros shows the form,
 * types both paths and clicks the show button, which fills the monthly sales grid and the product
 * grid. The ranking tests pass the same workbooks to EstadTstore and DsEstadisTsVarias, and the
 * export test reads back the .xls files written under the 999 subfolder. The last tests cover a
 * per-SKU online-store sheet and a sales text file with fixed columns.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Indices_Selbero;
using Xunit;

namespace Indices_Selbero.Tests
{
    /// <summary>Ventana principal: estadística TStore, rankings, exportación y los otros cálculos de ClassSelbero.</summary>
    public class TStoreTests
    {
        /// <summary>
        /// Product 101 sells twice in one month (5000 + 3000, quantity 2 + 1), while 102 and 103
        /// sell once each in the next month. One more 102 row has a date that does not parse.
        /// Products 104 and 105 are never sold, and 102 and 105 have no stock.
        /// </summary>
        private static string[] Libros()
        {
            string Datos = Prueba.NuevaBase();
            string Ventas = Path.Combine(Datos, "ventas.xlsx"), Productos = Path.Combine(Datos, "productos.xlsx");
            Prueba.Libro(Ventas, new[] { "Ventas" }, new[] {
                new object[] { "FECHA", "PRODUCTO", "TOTAL", "CANTIDAD" },
                new object[] { "2024-03-05", 101, 5000, 2 },
                new object[] { "2024-03-20", 101, 3000, 1 },
                new object[] { "2024-04-01", 102, 800, 4 },
                new object[] { "2024-04-02", 103, 1500, 1 },
                new object[] { "sin fecha", 102, 999, 9 } });
            Prueba.Libro(Productos, new[] { "Productos" }, new[] {
                new object[] { "PRODUCTO", "DESCRIPCION", "STOCK", "COSTO PROMEDIO" },
                new object[] { "101", "Té", 5, 1000 }, new object[] { "102", "Café", 0, 200 }, new object[] { "103", "Azúcar", 3, 500 },
                new object[] { "104", "Sal", 2, 150 }, new object[] { "105", "Miel", 0, 900 } });
            return new[] { Ventas, Productos };
        }

        private static Control Control(Form Form, string Nombre)
        {
            // Searches nested controls and takes the first match; an unknown name throws on [0].
            return Form.Controls.Find(Nombre, true)[0];
        }

        /// <summary>La ventana abierta, con los dos libros elegidos y "Mostrar" pulsado.</summary>
        private static FormComparaSelbero VentanaConLibros()
        {
            string[] Libro = Libros();
            // The caller owns the returned form and must dispose it.
            FormComparaSelbero Form = new FormComparaSelbero();
            Form.Show();
            Control(Form, "texArchIngreso").Text = Libro[0];
            Control(Form, "texArchSalida").Text = Libro[1];
            ((Button)Control(Form, "btnVerCosto")).PerformClick();
            return Form;
        }

        private static string Filas(DataTable Dt)
        {
            // Turns each row into Producto:Venta:Cantidad and joins the rows with |, so a whole
            // ranking is compared as one string.
            return string.Join("|", Dt.Rows.Cast<DataRow>().Select(R => R["Producto"] + ":" + R["Venta"] + ":" + R["Cantidad"]));
        }

        [Fact]
        public void MostrarLlenaLasVentasPorMesYPorDocumento()
        {
            using (FormComparaSelbero Form = VentanaConLibros())
            {

                DataTable PorMes = (DataTable)((DataGridView)Control(Form, "dataGridView2")).DataSource;
                DataRow Te = PorMes.Select("Codigo=101")[0];
                Assert.Equal("Té", Te["Desc"]);
                // Both 101 sales land in Mes03 and their quantities in MesC03. The values are
                // Int64, hence the L suffixes.
                Assert.Equal(8000L, Te["Mes03"]);
                Assert.Equal(3L, Te["MesC03"]);
                Assert.Equal(8000L, Te["Total"]);
                Assert.Equal(3L, Te["Totalc"]);
                // La venta sin fecha queda fuera: no suma en enero.
                DataRow Cafe = PorMes.Select("Codigo=102")[0];
                Assert.Equal(DBNull.Value, Cafe["Mes01"]);
                Assert.Equal(800L, Cafe["Total"]);
                // Only the three products with a dated sale get a row, while dataGridView3 lists
                // all five products.
                Assert.Equal(3, PorMes.Rows.Count);
                Assert.Equal(5, ((DataTable)((DataGridView)Control(Form, "dataGridView3")).DataSource).Rows.Count);
                // Un clic en la cabecera de fila de la grilla de ventas no abre nada.
                typeof(FormComparaSelbero).GetMethod("dataGridView2_CellClick_1", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(Form, new object[] { null, new DataGridViewCellEventArgs(-1, 0) });
            }
        }

        [Fact]
        public void LosRankingsListanLosPrimerosNYLuegoOtros()
        {
            string[] Libro = Libros();
            ClassSelbero Ct = new ClassSelbero();
            DataSet Ds = Ct.EstadTstore(Libro[0], Libro[1]);

            // Type 1 ranks by amount, top 2: 101 with 8000, 103 with 1500, and Otros holding the
            // 800 and 4 units of 102.
            Assert.Equal("101:8000:3|103:1500:1|Otros:800:4", Filas(Ct.DsEstadisTsVarias(ref Ds, "1", 2, false).Tables[0]));
            // Type 2 ranks by quantity, top 1: 102 with 4 units. Otros sums 8000 + 1500 = 9500 and
            // 3 + 1 = 4.
            Assert.Equal("102:800:4|Otros:9500:4", Filas(Ct.DsEstadisTsVarias(ref Ds, "2", 1, false).Tables[0]));
            // Por precio, Otros guarda el último precio y suma las cantidades.
            Assert.Equal("101:2666:3|Otros:200:5", Filas(Ct.DsEstadisTsVarias(ref Ds, "3", 1, false).Tables[0]));
            // Un producto vendido sin cantidad tiene precio 0 y no detiene el ranking por precio.
            Ds.Tables["VentasPorMes"].Rows.Add(106L, "Vale", null, null, null, null, null, null, null, null, null, null, null, null, 500L);
            // Price is amount over quantity, truncated, so 8000 / 3 = 2666. The added product
            // sorts last with price 0, so Otros now carries 0 while its quantity stays 1 + 4 = 5.
            Assert.Equal("101:2666:3|Otros:0:5", Filas(Ct.DsEstadisTsVarias(ref Ds, "3", 1, false).Tables[0]));
            // Type 4 lists the unsold products with cost and stock in the Venta and Cantidad
            // places. With true only stocked ones are kept, so 105, with 0 stock, drops out.
            Assert.Equal("104:150:2", Filas(Ct.DsEstadisTsVarias(ref Ds, "4", 10, true).Tables[0]));
            Assert.Equal("104:150:2|105:900:0", Filas(Ct.DsEstadisTsVarias(ref Ds, "4", 10, false).Tables[0]));
            // An unknown type gives a DataSet with no tables.
            Assert.Empty(Ct.DsEstadisTsVarias(ref Ds, "9", 10, false).Tables);
        }

        [Fact]
        public void ElRankingSeMuestraYSeExportaAExcel()
        {
            using (FormComparaSelbero Form = VentanaConLibros())
            {
                ((TabControl)Control(Form, "tabControl2")).SelectedTab = (TabPage)Control(Form, "tabPage10");
                ((ComboBox)Control(Form, "ComboTipoEstad")).SelectedValue = 2;
                // Type 2 with one product gives two rows: 102 and Otros.
                Control(Form, "texCantProd").Text = "1";
                ((Button)Control(Form, "btnMostrarEstad")).PerformClick();

                DataGridView Grilla = (DataGridView)Control(Form, "dataGridView12");
                Assert.Equal(2, Grilla.Rows.Count);
                // Venta gets a money header and the n0 format.
                Assert.Equal("Venta $", Grilla.Columns["Venta"].HeaderText);
                Assert.Equal("n0", Grilla.Columns["Venta"].DefaultCellStyle.Format);

                // Both exports run under SinMensajes so any modal window they open is closed.
                Prueba.SinMensajes(() => ((Button)Control(Form, "BtnExcelEstad")).PerformClick());
                ((TabControl)Control(Form, "tabControl2")).SelectedTab = (TabPage)Control(Form, "tabPage8");
                Prueba.SinMensajes(() => ((Button)Control(Form, "BtnExcelStk")).PerformClick());
            }
            // The exports are HTML tables saved with an .xls name in the 999 subfolder, with the
            // file named after the ranking; they are read after the form is disposed.
            string Ranking = File.ReadAllText(Path.Combine(ClassParametros.CarpetaSistema, "999", "Ranking por cantidad.xls"));
            Assert.Contains("<td bgcolor=\"Blue\">Venta $</td>", Ranking);
            // Each data row is one tr with a td per column, and Café keeps its accent.
            Assert.Contains("<tr ><td >102</td ><td >Café</td ><td >800</td ><td >4</td ></tr>", Ranking);
            Assert.Contains("<td >Otros</td >", Ranking);
            Assert.Contains("<td >Té</td >", File.ReadAllText(Path.Combine(ClassParametros.CarpetaSistema, "999", "stk.xls")));

            // Una grilla editable exporta también su fila nueva, de celdas nulas, vacía.
            DataGridView Editable = new DataGridView();
            // A fresh grid allows adding rows, so besides 101 it also holds the empty new row.
            Editable.Columns.Add("Producto", "Producto");
            Editable.Rows.Add("101");
            Prueba.SinMensajes(() => new Subruti().AExcel(ClassParametros.CarpetaSistema, "editable.xls", ref Editable));
            Assert.EndsWith("<tr ><td >101</td ></tr><tr ><td ></td ></tr>", File.ReadAllText(Path.Combine(ClassParametros.CarpetaSistema, "editable.xls")));
        }

        [Fact]
        public void SalirCierraLaVentana()
        {
            // This form is not in a using block because the button is expected to close and
            // dispose it.
            FormComparaSelbero Form = new FormComparaSelbero();
            Form.Show();
            ((Button)Control(Form, "btnSalir")).PerformClick();
            Assert.True(Form.IsDisposed);
        }

        [Fact]
        public void LaTiendaEnLineaDaTotalesPorSkuYPorMes()
        {
            // The last Polera row has a date that does not parse.
            string Libro = Path.Combine(Prueba.NuevaBase(), "vtex.xlsx");
            Prueba.Libro(Libro, new[] { "Sheet" }, new[] {
                new object[] { "ID_SKU", "SKU Name", "Quantity_SKU", "SKU Total Price", "Creation Date" },
                new object[] { 11, "Polera", 2, 20000, "2024-01-10" },
                new object[] { 11, "Polera", 1, 10000, "2024-02-03" },
                new object[] { 12, "Gorro", 3, 9000, "2024-01-15" },
                new object[] { 11, "Polera", 1, 10000, "sin fecha" } });
            ClassSelbero Ct = new ClassSelbero();

            // The trailing $ in the sheet name is how OLE DB names a worksheet table. Per-SKU
            // totals count every row, the undated one included: Polera gives 2 + 1 + 1 = 4 units
            // and 40000.
            DataTable PorSku = Ct.EstadistVtex("1", Libro, "Sheet$");
            DataRow Polera = PorSku.Select("ID_SKU=11")[0];
            Assert.Equal("Polera", Polera["Nombre"]);
            // Quantity and amount are read by position, columns 1 and 2, and converted to double
            // for comparison.
            Assert.Equal(4.0, Convert.ToDouble(Polera[1]));
            Assert.Equal(40000.0, Convert.ToDouble(Polera[2]));
            Assert.Equal("Gorro", PorSku.Select("ID_SKU=12")[0]["Nombre"]);

            // EstadProd groups a single SKU by a year-month key. The undated row is kept under
            // 190001 rather than dropped, and the rows are sorted here because their order is not
            // checked.
            DataTable PorMes = Ct.EstadProd("11", Libro, "Sheet$");
            Assert.Equal("190001:1:10000|202401:2:20000|202402:1:10000",
                string.Join("|", PorMes.Rows.Cast<DataRow>().Select(R => R["MesAño"] + ":" + R["Cant"] + ":" + R["Monto"]).OrderBy(T => T)));
        }

        private static string Linea(string Tipo, string Tipo2, string Folio, string Fecha, string Fecha2, string Cc, string Rs)
        {
            // Builds a 219-character line of spaces. Pon copies text in at a 1-based column, so
            // Pon(11, ...) starts at index 10.
            char[] L = new string(' ', 219).ToCharArray();
            Action<int, string> Pon = (Desde, Texto) => Texto.CopyTo(0, L, Desde - 1, Texto.Length);
            Pon(1, Folio); Pon(11, "12.345.678-5"); Pon(30, Fecha); Pon(41, Fecha2);
            // Amounts are right-aligned in 11-character slots at columns 52, 67 and 82.
            Pon(52, "1000".PadLeft(11)); Pon(67, "190".PadLeft(11)); Pon(82, "1190".PadLeft(11));
            // Text that runs past the end of the 219 characters would make CopyTo throw, so the
            // name must fit from column 174.
            Pon(116, Tipo); Pon(122, Tipo2); Pon(161, Cc); Pon(174, Rs);
            return new string(L);
        }

        [Fact]
        public void ElArchivoDeVentasSeLeePorColumnas()
        {
            string Archivo = Path.Combine(Prueba.NuevaBase(), "ventas.txt");
            File.WriteAllLines(Archivo, new[] {
                Linea("1", "1", "123", "05 03 2024", "04 04 2024", "035100", "CLIENTE UNO"),
                Linea("X", "1", "124", "06 03 2024", "00 00 0000", "000000", "NO VA"),
                Linea("N", "2", "125", "07 03 2024", "00 00 0000", "000000", "CLIENTE DOS") });

            DataTable Dt = new ClassSelbero().ArchivoVentas(Archivo);

            // The line with type X is skipped, which leaves two rows. Nro keeps the line number,
            // so the second row has Nro 3, not 2.
            Assert.Equal(2, Dt.Rows.Count);
            Assert.Equal(1L, Dt.Rows[0]["Nro"]);
            // Types 1 and 1 are expected to give TipoDoc 33.
            Assert.Equal(33, Dt.Rows[0]["TipoDoc"]);
            Assert.Equal(123L, Dt.Rows[0]["Folio"]);
            Assert.Equal(new DateTime(2024, 3, 5), Dt.Rows[0]["Fecha"]);
            // Venc is taken from the second date when that date is present.
            Assert.Equal(new DateTime(2024, 4, 4), Dt.Rows[0]["Venc"]);
            // Total is the third amount, 1190. The rut 12.345.678-5 reads as 12345678, without
            // dots or check digit.
            Assert.Equal(1190L, Dt.Rows[0]["Total"]);
            Assert.Equal(12345678, Dt.Rows[0]["Rut"]);
            // Cc 035100 is expected to read as 601, and 000000 as 200.
            Assert.Equal(601, Dt.Rows[0]["Cc"]);
            Assert.Equal("CLIENTE UNO", Dt.Rows[0]["Rs"]);
            Assert.Equal(3L, Dt.Rows[1]["Nro"]);
            Assert.Equal(61, Dt.Rows[1]["TipoDoc"]);
            // With a second date of zeros, Venc falls back to the document date.
            Assert.Equal(new DateTime(2024, 3, 7), Dt.Rows[1]["Venc"]);
            Assert.Equal(200, Dt.Rows[1]["Cc"]);
            // El archivo queda cerrado al terminar la lectura: se abre en exclusiva.
            using (new FileStream(Archivo, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
        }
    }
}
