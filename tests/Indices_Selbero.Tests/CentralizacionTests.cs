/*
 * Drives ClassCentralizaciones on a new database in each test. Helpers write company, book header
 * and detail rows through ClassBaseDatos.SqlGraba. A centralization run builds voucher type 3 of
 * 2024 under a given number, and Voucher reads it back so debits and credits can be added up per
 * account. Other tests check the yearly voucher numbers and payment vouchers numbered around the
 * month's centralization. The last test saves and updates a balance row in Fut through
 * ClassSumaSaldo.
 */
using System;
using System.Data;
using System.Linq;
using Indices_Selbero;
using Xunit;

namespace Indices_Selbero.Tests
{
    /// <summary>Centralización mensual de compras y ventas, comprobantes de pago y saldos (Fut).</summary>
    public class CentralizacionTests
    {
        /// <summary>
        /// This field is static, so one instance serves every test of the class.
        /// </summary>
        private static ClassBaseDatos Bd = new ClassBaseDatos();

        /// <summary>
        /// Pares alternates column name and value. The SqlGraba type comes from the name alone: a
        /// name ending in Glosa is Caracter, one starting with FacFecha is Fecha, and all others
        /// are Numero. For example, ("FacMes", "3", "FacGlosa", "x") gives {FacMes, 3, Numero} and
        /// {FacGlosa, x, Caracter}. An odd last item is dropped by the integer division. A failed
        /// insert fails the test.
        /// </summary>
        private static void Fila(string Tabla, params string[] Pares)
        {
            string[,] Datos = new string[Pares.Length / 2, 3];
            for (int i = 0; i < Pares.Length / 2; i++)
            {
                Datos[i, 0] = Pares[2 * i];
                Datos[i, 1] = Pares[2 * i + 1];
                Datos[i, 2] = Pares[2 * i].EndsWith("Glosa") ? "Caracter" : Pares[2 * i].StartsWith("FacFecha") ? "Fecha" : "Numero";
            }
            Assert.True(Bd.Graba(Bd.SqlGraba(Tabla, Datos, "INSERT", "", false)));
        }

        /// <summary>
        /// Writes a book header for company 76543210, March 2024, whose folio equals its number.
        /// Cuenta "0" is a header without an account of its own.
        /// </summary>
        private static void Documento(string Libro, string Tipo, string Numero, string Rut, string Total, string Iva, string Cuenta)
        {
            Fila(Libro, "FacRutEmpresa", "76543210", "FacMes", "3", "FacAno", "2024", "FacTipoSii", Tipo, "FacNumero", Numero, "FacRutPro", Rut,
                "FacTotal", Total, "FacIva", Iva, "FacCuenta", Cuenta, "FacFolio", Numero, "FacFechaEm", "2024-03-05", "FacGlosa", "Doc " + Numero);
        }

        /// <summary>
        /// Writes the detail line that shares type, number and RUT with a Documento header and
        /// carries the net amount charged to Cuenta.
        /// </summary>
        private static void Linea(string Detalle, string Tipo, string Numero, string Rut, string Cuenta, string Neto)
        {
            Fila(Detalle, "DetRutEmpresa", "76543210", "DetMes", "3", "DetAno", "2024", "DetTipoSii", Tipo, "DetNumero", Numero, "DetRutPro", Rut,
                "DetCuenta", Cuenta, "DetNet", Neto);
        }

        /// <summary>Empresa con sus cuentas por defecto y una boleta de honorarios en el libro de ingresos.</summary>
        private static void Empresa()
        {
            Prueba.NuevaBase();
            Prueba.CreaTablas();
            Fila("Empresas", "EmRut", "76543210", "EmCtProvee", "2010100", "EmCtIvaRetC", "2020200", "EmCtIvaCre", "1040100", "EmCtIvaIla", "1040200",
                "EmCtClient", "1030100", "EmCtIvaDeb", "2020100", "EmCtCliebo", "1030200", "EmCtVentas", "4010100", "EmCtHonxpa", "2010300");
            // This is an honorarium receipt: 100000 gross less 13750 retention and 1000 FacRetpres
            // leaves the 85250 to pay. Its detail line puts the 100000 on 4020100, and the sales
            // vouchers below include it.
            Fila("LibroIngresos", "FacRutEmpresa", "76543210", "FacMes", "3", "FacAno", "2024", "FacRutPro", "44444444", "FacNumero", "5", "FacFolio", "30001",
                "FacTotal", "100000", "FacRetenc", "13750", "FacRetpres", "1000", "FacAPago", "85250", "FacFechaEm", "2024-03-10");
            Fila("DetalleIngresos", "DetRutEmpresa", "76543210", "DetMes", "3", "DetAno", "2024", "DetRutPro", "44444444", "DetNumero", "5",
                "DetCuenta", "4020100", "DetNet", "100000");
        }

        /// <summary>
        /// Loads voucher type 3 of 2024 with this number for Prueba.Rut and returns its lines. A
        /// number with no voucher gives a table without rows, as the payment test expects.
        /// </summary>
        private static DataTable Voucher(int Numero)
        {
            ClassComprobante Comp = new ClassComprobante { cbtEmpresa_ = Prueba.Rut, cbtAño_ = 2024, cbtTipo_ = 3, cbtNumero_ = Numero };
            Comp.RecuperaDatos();
            return Comp.Cbt_;
        }

        private static long Suma(DataTable Dt, string Columna)
        {
            return Dt.Rows.Cast<DataRow>().Sum(R => Convert.ToInt64(R[Columna]));
        }

        /// <summary>
        /// Adds up one column over the lines of one account. An account with no lines gives 0.
        /// </summary>
        private static long Cuenta(DataTable Dt, int Cta, string Columna)
        {
            return Dt.Rows.Cast<DataRow>().Where(R => Convert.ToInt32(R["cbtCuenta"]) == Cta).Sum(R => Convert.ToInt64(R[Columna]));
        }

        /// <summary>
        /// Writes invoice 100 (net 500, VAT 95, total 595) and credit note 7 (net 800, VAT 152,
        /// total 952), both from the same supplier and both charged to 5010100.
        /// </summary>
        private static void Compras()
        {
            Documento("LIBROCOMPRAS", "33", "100", "11111111", "595", "95", "0");
            Linea("DETALLECOMPRAS", "33", "100", "11111111", "5010100", "500");
            Documento("LIBROCOMPRAS", "61", "7", "11111111", "952", "152", "0");
            Linea("DETALLECOMPRAS", "61", "7", "11111111", "5010100", "800");
        }

        [Fact]
        public void LasComprasConNotaDeCreditoCuadranResumidasYDetalladas()
        {
            Empresa();
            Compras();
            ClassCentralizaciones Cen = new ClassCentralizaciones();
            Cen.Centraliza("Compras", "3", "2024", false, 30001, false, false);

            DataTable Resumen = Voucher(30001);
            Assert.Equal(952, Suma(Resumen, "cbtDebe"));
            Assert.Equal(952, Suma(Resumen, "cbtHaber"));
            // Compras 500 y nota de 800 en la misma cuenta dejan solo un haber de 300.
            Assert.Equal(0, Cuenta(Resumen, 5010100, "cbtDebe"));
            Assert.Equal(300, Cuenta(Resumen, 5010100, "cbtHaber"));
            Assert.Equal(595, Cuenta(Resumen, 2010100, "cbtHaber"));
            // VAT credit nets like the expense: 152 on the note less 95 on the invoice leaves a
            // credit of 57. The credits 300 + 595 + 57 add up to the 952 checked above.
            Assert.Equal(57, Cuenta(Resumen, 1040100, "cbtHaber"));

            // Runs the centralization again, detailed, under the same number. The checks expect
            // the voucher to hold only the new lines, with the purchase's 500 kept as a debit of
            // its own instead of netted.
            new ClassCentralizaciones().Centraliza("Compras", "3", "2024", true, 30001, false, false);
            DataTable Detalle = Voucher(30001);
            Assert.Equal(Suma(Detalle, "cbtDebe"), Suma(Detalle, "cbtHaber"));
            Assert.Equal(500, Cuenta(Detalle, 5010100, "cbtDebe"));
            Assert.Equal(5, Detalle.Rows.Count);
        }

        [Fact]
        public void LasNotasDeCreditoResumidasDejanCadaCuentaNetaEnUnLado()
        {
            Empresa();
            string[,] Documentos = { { "61", "1", "5010100", "1000" }, { "33", "2", "5010100", "6000" }, { "61", "3", "5010100", "2000" },
                { "33", "4", "5010200", "500" }, { "61", "5", "5010200", "800" }, { "33", "6", "5010200", "1000" }, { "61", "7", "5010200", "100" } };
            for (int i = 0; i < Documentos.GetLength(0); i++)
            {
                long Neto = long.Parse(Documentos[i, 3]);
                // Total and VAT are 119% and 19% of the net in integer arithmetic: 1000 gives 1190
                // and 190, and 800 gives 952 and 152. Every net here divides exactly.
                Documento("LIBROCOMPRAS", Documentos[i, 0], Documentos[i, 1], "11111111", (Neto * 119 / 100).ToString(), (Neto * 19 / 100).ToString(), "0");
                Linea("DETALLECOMPRAS", Documentos[i, 0], Documentos[i, 1], "11111111", Documentos[i, 2], Documentos[i, 3]);
            }

            new ClassCentralizaciones().Centraliza("Compras", "3", "2024", false, 30001, false, false);

            DataTable Resumen = Voucher(30001);
            Assert.Equal(Suma(Resumen, "cbtDebe"), Suma(Resumen, "cbtHaber"));
            // On 5010100, invoice 6000 against notes 1000 + 2000 leaves a debit of 3000. On
            // 5010200, invoices 500 + 1000 against notes 800 + 100 leave a debit of 600. Neither
            // account may keep an amount on its credit side.
            Assert.Equal("3000:0|600:0", string.Join("|", new[] { 5010100, 5010200 }.Select(Cta => Cuenta(Resumen, Cta, "cbtDebe") + ":" + Cuenta(Resumen, Cta, "cbtHaber"))));
        }

        [Fact]
        public void LasVentasConBoletaYHonorarioCuadranDetalladasYResumidas()
        {
            Empresa();
            Documento("LIBROVENTAS", "33", "200", "22222222", "1190", "190", "0");
            Linea("DETALLEVENTAS", "33", "200", "22222222", "4010500", "1000");
            // A boleta of 11900 with VAT 0 in its header and its own account 1030300. Its line is
            // net 10000, so 1900 of VAT sits inside the total.
            Documento("LIBROVENTAS", "39", "300", "33333333", "11900", "0", "1030300");
            Linea("DETALLEVENTAS", "39", "300", "33333333", "4010500", "10000");

            new ClassCentralizaciones().Centraliza("Ventas", "3", "2024", true, 30002, false, false);

            DataTable Comp = Voucher(30002);
            // Debits 11900 + 85250 + 14750 leave 1190, the invoice total. Credits 1000 + 10000 +
            // 2090 leave 100000, the honorarium's gross. Both sides therefore reach 113090.
            Assert.Equal(113090, Suma(Comp, "cbtDebe"));
            Assert.Equal(113090, Suma(Comp, "cbtHaber"));
            // La línea de la boleta no se repite: la cuenta de ventas de la boleta la lleva el encabezado.
            Assert.Equal(1000, Cuenta(Comp, 4010500, "cbtHaber"));
            // The boleta's net of 10000 goes to the company's sales account, EmCtVentas, not to
            // its line's 4010500.
            Assert.Equal(10000, Cuenta(Comp, 4010100, "cbtHaber"));
            Assert.Equal(11900, Cuenta(Comp, 1030300, "cbtDebe"));
            // 2090 is the invoice's 190 of VAT plus the 1900 inside the boleta, even though the
            // boleta header says VAT 0.
            Assert.Equal(2090, Cuenta(Comp, 2020100, "cbtHaber"));
            // 85250 is the honorarium's FacAPago, and 2010300 is the company's EmCtHonxpa.
            Assert.Equal(85250, Cuenta(Comp, 2010300, "cbtDebe"));
            // La retención del honorario no arrastra el IVA de las ventas.
            Assert.Equal(14750, Cuenta(Comp, 1040100, "cbtDebe"));
            // Resumido, la línea de la boleta tampoco se suma a la del encabezado.
            new ClassCentralizaciones().Centraliza("Ventas", "3", "2024", false, 30002, false, false);
            Comp = Voucher(30002);
            Assert.Equal(Suma(Comp, "cbtDebe"), Suma(Comp, "cbtHaber"));
            Assert.Equal(1000, Cuenta(Comp, 4010500, "cbtHaber"));
            // Una boleta con RUT y sin cuenta en el encabezado va a la cuenta de clientes boleta.
            Documento("LIBROVENTAS", "39", "301", "33333333", "1190", "0", "0");
            Linea("DETALLEVENTAS", "39", "301", "33333333", "4010500", "1000");
            // This run also takes boleta 301, which has a RUT and account 0. Its 1190 must land on
            // EmCtCliebo 1030200, with nothing on account 0.
            new ClassCentralizaciones().Centraliza("Ventas", "3", "2024", true, 30002, false, false);
            Comp = Voucher(30002);
            Assert.Equal(0, Cuenta(Comp, 0, "cbtDebe"));
            Assert.Equal(1190, Cuenta(Comp, 1030200, "cbtDebe"));
            // The two arrays differ only in their last element, 33333333 against 0, and only the
            // first counts as a daily boleta.
            Assert.True(new ClassCentralizaciones().SiEsBoletaPorDia(new long[] { 4010500, 0, 10000, 0, 39, 33333333 }));
            Assert.False(new ClassCentralizaciones().SiEsBoletaPorDia(new long[] { 4010500, 0, 10000, 0, 39, 0 }));
        }

        [Fact]
        public void LasVentasResumidasNumeranCadaLinea()
        {
            Empresa();
            Documento("LIBROVENTAS", "33", "200", "22222222", "1190", "190", "0");
            Linea("DETALLEVENTAS", "33", "200", "22222222", "4010100", "600");
            Linea("DETALLEVENTAS", "33", "200", "22222222", "4010200", "400");
            Documento("LIBROVENTAS", "61", "201", "22222222", "238", "38", "0");
            Linea("DETALLEVENTAS", "61", "201", "22222222", "4010100", "200");

            new ClassCentralizaciones().Centraliza("Ventas", "3", "2024", false, 30002, false, false);

            DataTable Comp = Voucher(30002);
            Assert.Equal(101190, Suma(Comp, "cbtDebe"));
            Assert.Equal(101190, Suma(Comp, "cbtHaber"));
            // Invoice 200 puts 600 of its net on 4010100, and note 201 takes 200 back from it, so
            // the summarized credit is 600 - 200 = 400.
            Assert.Equal(400, Cuenta(Comp, 4010100, "cbtHaber"));
            // Every line of the voucher must have a different cbtLinea; counting distinct values
            // against the row count catches any repeat.
            Assert.Equal(Comp.Rows.Count, Comp.Rows.Cast<DataRow>().Select(R => R["cbtLinea"].ToString()).Distinct().Count());
        }

        [Fact]
        public void LosNumerosDelAñoSeCreanYLosPagosSeNumeranDespues()
        {
            Empresa();
            // ClienteAlvevik is static and changes the numbering, so it is set here and restored
            // in the finally below for the tests that follow.
            ClassParametros.ClienteAlvevik = "";
            ClassCentralizaciones Cen = new ClassCentralizaciones { CenRutEmpresa_ = Prueba.Rut, CenAño_ = 2024 };
            DataTable Año = Cen.Comprobantes();
            // The year has 133 numbers: 11 for each of the 12 months, plus one more.
            Assert.Equal(11 * 12 + 1, Año.Rows.Count);
            Assert.Equal(133, Cen.VerMesComp(true).Rows.Count);
            Cen.CenMes_ = 3;
            Assert.Equal(11, Cen.VerMesComp(false).Rows.Count);
            // With ClienteAlvevik empty, March Ventas is expected as 30002. With "222", the same
            // slot in 2025 is expected as 3002 below.
            Assert.Equal(30002, Cen.Comprob("Ventas", "3", "2024"));
            Assert.Equal(10012, Cen.Apertura());
            Cen.CenLibro_ = "Ventas";
            Cen.CenComprob_ = 30099;
            // Graba stores CenComprob_ 30099 for Ventas in March, and Comprob then returns it
            // instead of 30002.
            Assert.True(Cen.Graba(false));
            Assert.Equal(30099, Cen.Comprob("Ventas", "3", "2024"));

            ClassParametros.ClienteAlvevik = "222";
            try
            {
                ClassCentralizaciones Otro = new ClassCentralizaciones { CenRutEmpresa_ = Prueba.Rut, CenAño_ = 2025 };
                Otro.Comprobantes();
                Otro.CenMes_ = 3;
                Assert.Equal(3002, Otro.Comprob("Ventas", "3", "2025"));
            }
            finally
            {
                ClassParametros.ClienteAlvevik = "";
            }

            DataTable Pagos = new DataTable();
            Pagos.Columns.Add("Mes", typeof(int));
            Pagos.Columns.Add("Monto", typeof(long));
            // Three March payments, one of them 0. The zero payment makes no voucher, so 5000 and
            // 700 take 30100 and 30101, the numbers after 30099, and 30102 stays empty.
            Pagos.Rows.Add(3, 5000); Pagos.Rows.Add(3, 0); Pagos.Rows.Add(3, 700);
            Assert.True(Cen.GrabaPagos(Pagos, true, new[] { 1010100, 1030100, 22222222 }, new[] { "Pago clientes", "Cobranza" }));
            DataTable Primero = Voucher(30100), Segundo = Voucher(30101);
            Assert.Equal(5000, Cuenta(Primero, 1010100, "cbtDebe"));
            Assert.Equal(5000, Cuenta(Primero, 1030100, "cbtHaber"));
            Assert.Equal(700, Suma(Segundo, "cbtDebe"));
            Assert.Equal(700, Suma(Segundo, "cbtHaber"));
            // A payment voucher is expected to carry the last day of its month, here 31 March
            // 2024.
            Assert.Equal(new DateTime(2024, 3, 31), Segundo.Rows[0]["cbtFechaEmi"]);
            Assert.Empty(Voucher(30102).Rows);
        }

        [Fact]
        public void UnPagoGrabadoAntesDeLaCentralizacionConservaSuNumero()
        {
            Empresa();
            ClassCentralizaciones Cen = new ClassCentralizaciones { CenRutEmpresa_ = Prueba.Rut, CenAño_ = 2024 };
            DataTable Pagos = new DataTable();
            Pagos.Columns.Add("Mes", typeof(int));
            Pagos.Columns.Add("Monto", typeof(long));
            Pagos.Rows.Add(4, 5000);
            // The April payment is saved before April has centralization numbers. With false, the
            // second account, 2010100, is the one debited.
            Assert.True(Cen.GrabaPagos(Pagos, false, new[] { 1010100, 2010100, 11111111 }, new[] { "Pago proveedores", "Pago" }));

            Cen.Comprobantes();
            Cen.CenMes_ = 4;
            Assert.Equal(40001, Cen.Comprob("Compras", "4", "2024"));
            // Centralizing April purchases as 40001 must leave the payment voucher 40012 with its
            // two lines.
            new ClassCentralizaciones().Centraliza("Compras", "4", "2024", false, 40001, false, false);

            DataTable Pago = Voucher(40012);
            Assert.Equal(2, Pago.Rows.Count);
            Assert.Equal(5000, Cuenta(Pago, 2010100, "cbtDebe"));
        }

        [Fact]
        public void LosSaldosSeGrabanYActualizanPorSuClave()
        {
            Prueba.NuevaBase();
            Prueba.CreaTablas();
            DataTable Dt = Bd.TablaConFiltro("Fut", "SELECT * FROM Fut");
            DataRow Nueva = Dt.NewRow();
            // Every column is set to 0 first so none is DBNull; then company, client, year, code
            // and the two checked amounts are filled in.
            foreach (DataColumn C in Dt.Columns) Nueva[C] = 0;
            Nueva["PctEmpresa"] = Prueba.Rut; Nueva["PctCliente"] = 228; Nueva["PctAño"] = 2024; Nueva["PCTCODI"] = 1010100; Nueva["PCTDE03"] = 5000; Nueva["PCTPT12"] = 42;
            Dt.Rows.Add(Nueva);

            ClassSumaSaldo Saldo = new ClassSumaSaldo();
            // Loads row 0 of Dt into the class. The second Graba after changing PCTDE03 must
            // update that row, not add one, as the single row read back shows.
            Saldo.LlenaClase(ref Dt, 0, "3");
            Assert.True(Saldo.Graba());
            Saldo.PCTDE03_ = 6000;
            Assert.True(Saldo.Graba());

            DataRow Leida = Assert.Single(Bd.TablaConFiltro("Fut", "SELECT * FROM Fut").Rows.Cast<DataRow>());
            // PCTDE03 and PCTPT12 read back as decimal, and PCTPT12 keeps the 42 from the first
            // save.
            Assert.Equal(6000m, Leida["PCTDE03"]);
            Assert.Equal(42m, Leida["PCTPT12"]);
            Assert.Equal(228, Convert.ToInt32(Leida["PctCliente"]));
        }
    }
}
