/*
 * Runs the honorarios and ingresos books end to end against a fresh base and dBase files built by
 * Prueba. Maestros seeds the provider, the accounts and the cost center both in the database and
 * in the DBF masters. The DBF names carry a " DBF" suffix, so a test can tell which source
 * answered. Boleta and Ingreso call RecuperaBoleta before they set fields and add lines. The tests
 * then save, read back, modify and delete boletas, import an SII sheet, export fixed-width files,
 * copy DBF books into the base and check the last accounts kept per counterparty.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Indices_Selbero;
using Xunit;

namespace Indices_Selbero.Tests
{
    /// <summary>Libros de honorarios e ingresos y últimas cuentas usadas.</summary>
    public class HonorariosTests
    {
        /// <summary>
        /// The counterparty of every boleta; its digit is 5 in the masters, in the SII row and in
        /// the validator message.
        /// </summary>
        private const int Proveedor = 12345678;
        /// <summary>
        /// The company value, as text, for the ClassHonorarios and ClassIngHonorarios constructors
        /// and for the DetRutEmpresa column.
        /// </summary>
        private const string Rut = "76543210";

        /// <summary>Base con el proveedor, cuentas y centro de costo; en la carpeta, los DBF del plan, centros, proveedores y empresa.</summary>
        private static string Maestros()
        {
            // CreaTablas runs against the new base before the inserts below need its tables.
            string Datos = Prueba.NuevaBase();
            Prueba.CreaTablas();
            ClassBaseDatos Bd = new ClassBaseDatos();
            Bd.Graba(Bd.SqlGraba("Clientes", new string[,] { { "CRut", Proveedor.ToString(), "Numero" }, { "CNombreRs", "JUAN", "Caracter" }, { "CApPaterno", "PEREZ", "Caracter" }, { "CApMaterno", "", "Caracter" } }, "INSERT", "", false));
            Bd.Graba(Bd.SqlGraba("CentroCosto", new string[,] { { "CcCodigo", "200", "Numero" }, { "CcNombre", "TIENDA", "Caracter" } }, "INSERT", "", false));
            // The accounts go into the base plan, so a base-backed NombreCtaCc answers
            // "HONORARIOS", while PLCUENT.DBF below answers "HONORARIOS DBF" on the dBase path.
            new ClassPlanCuentas(false) { c_PCTCODI = 4010100, c_PCTNOMB = "HONORARIOS" }.Graba();
            new ClassPlanCuentas(false) { c_PCTCODI = 2010300, c_PCTNOMB = "HONORARIOS POR PAGAR" }.Graba();
            Prueba.Dbf(Path.Combine(Datos, "PLCUENT.DBF"), new[] { "PCTCODI N 8", "PCTNOMB C 30" }, new object[] { 4010100, "HONORARIOS DBF" });
            Prueba.Dbf(Path.Combine(Datos, "CECOSTO.DBF"), new[] { "COSCODI N 4", "COSNOMB C 20" }, new object[] { 200, "TIENDA DBF" });
            // PROVEED.DBF gives the provider the default account 4010200, which the SII import
            // copies into Cuenta; it differs from the book accounts, so its source is visible.
            Prueba.Dbf(Path.Combine(Datos, "PROVEED.DBF"), new[] { "MAEPRUT N 9", "MAEPDIV C 1", "MAEPAPE C 20", "MAEPAPM C 20", "MAEPRAS C 40", "MAEPCTA N 8" },
                new object[] { Proveedor, "5", "PEREZ", "", "JUAN", 4010200 });
            // MAEP_10.DBF supplies 2010300, which the DBF transfer puts into FacCuenta.
            Prueba.Dbf(Path.Combine(Datos, "MAEP_10.DBF"), new[] { "MAEPRUT N 9", "MAEPRAS C 40", "MAEPCHXP N 8" }, new object[] { Prueba.Rut, "EMPRESA", 2010300 });
            return Datos;
        }

        /// <summary>Libro del año en dBase: una boleta de marzo con dos líneas.</summary>
        private static void LibroDbf(string Datos)
        {
            // The book sits in subfolder "1" under the name NombreLibro gives for month 3 of 2024;
            // RECORREL 30001 becomes the folio, and 100000 gross minus 14750 retained equals 85250
            // to pay.
            Prueba.Dbf(Path.Combine(Datos, "1", "HON00124.DBF"), new[] { "RECORREL N 6", "REMES N 2", "RERUTPRO N 9", "REFECHA D 8", "REFEVEN D 8", "RENUMBOL N 8", "REBRUTO N 10", "RERETEN N 10", "REAPAGO N 10" },
                new object[] { 30001, 3, Proveedor, new DateTime(2024, 3, 10), new DateTime(2024, 3, 10), 55, 100000, 14750, 85250 });
            // The two lines of boleta 55 add up to 100000; only the first one carries cost center
            // 200, the second one has 0.
            Prueba.Dbf(Path.Combine(Datos, "1", "HOD00124.DBF"), new[] { "DCONET N 2", "DCORUT N 9", "DCONUM N 8", "DCOCTA N 8", "DCOCCO N 4", "DCOTOT N 10" },
                new object[] { 3, Proveedor, 55, 4010100, 200, 60000 }, new object[] { 3, Proveedor, 55, 4010100, 0, 40000 });
        }

        /// <summary>
        /// Builds boleta Numero for month 3, calling RecuperaBoleta first so Existe_ and the detail
        /// table match the base; lines of 60000 and 40000 balance the 100000 total.
        /// </summary>
        private static ClassHonorarios Boleta(long Numero)
        {
            ClassHonorarios Hon = new ClassHonorarios(Rut, "3", "2024", false) { FacRutPro_ = Proveedor, FacDv_ = "5", FacAfe_ = 1, FacNumero_ = Numero };
            Hon.RecuperaBoleta();
            Hon.FacFechaEm_ = new DateTime(2024, 3, 10);
            Hon.FacTotal_ = 100000; Hon.FacRetenc_ = 14750; Hon.FacAPago_ = 85250;
            Hon.FacGlosa_ = "Asesoría"; Hon.FacCuenta_ = 2010300;
            Hon.DetCuenta_ = 4010100; Hon.DetCc_ = 200; Hon.DetNet_ = 60000;
            // Each AgregaLinea takes the current Det fields as a new line, so only DetNet_ changes
            // between calls while account and cost center carry over.
            Hon.AgregaLinea();
            Hon.DetNet_ = 40000;
            Hon.AgregaLinea();
            return Hon;
        }

        [Fact]
        public void UnaBoletaConDosLineasSeGrabaLeeModificaYElimina()
        {
            Maestros();
            ClassHonorarios Hon = Boleta(55);
            // Nothing is saved yet, so the recovery inside Boleta finds no boleta.
            Assert.False(Hon.Existe_);
            // Balanced because 60000 + 40000 equals the 100000 total; the test also expects index
            // 4 of Cuadratura to be zero.
            Assert.True(Hon.Cuadrada());
            Assert.Equal(0, Hon.Cuadratura()[4]);
            Assert.True(Hon.GrabaBoleta());
            // The first saved boleta takes folio 30001; the next one gets 30002.
            Assert.Equal(30001, Hon.FacFolio_);
            ClassHonorarios ConPrestamo = Boleta(56);
            // The same 14750 is split as 13750 retention plus 1000 loan, still leaving 85250 to
            // pay.
            ConPrestamo.FacRetenc_ = 13750; ConPrestamo.FacRetpres_ = 1000;
            Assert.True(ConPrestamo.GrabaBoleta());
            // Leer una boleta que no está deja el préstamo solidario en 0.
            ConPrestamo.FacNumero_ = 99;
            ConPrestamo.RecuperaBoleta();
            Assert.Equal(0L, ConPrestamo.FacRetpres_);

            // Reading needs provider, FacAfe_ and number; the digit is not set here.
            ClassHonorarios Leida = new ClassHonorarios(Rut, "3", "2024", false) { FacRutPro_ = Proveedor, FacAfe_ = 1, FacNumero_ = 56 };
            Leida.RecuperaBoleta();
            Assert.True(Leida.Existe_);
            Assert.Equal(30002, Leida.FacFolio_);
            Assert.Equal(100000, Leida.FacTotal_);
            // Las líneas de una boleta con FacAfe 1 se guardan con ese DetAfec y se vuelven a encontrar.
            Assert.Equal(2, Leida.TablaDetalle_.Rows.Count);
            // With true NombreCtaCc names an account and with false a cost center; a base-backed
            // instance takes both from the base tables.
            Assert.Equal("HONORARIOS", Leida.NombreCtaCc(true, "4010100"));
            Assert.Equal("TIENDA", Leida.NombreCtaCc(false, "200"));
            // An amount to pay of 1 no longer equals 100000 − 13750 − 1000 = 85250, so Cuadrada
            // turns false.
            Leida.FacAPago_ = 1;
            Assert.False(Leida.Cuadrada());

            // Saving stored the provider's last accounts: true returns the line account, false the
            // header payable account.
            ClassUltimaCta Ultima = new ClassUltimaCta { UltEmpresa_ = Prueba.Rut, UltCliente_ = Proveedor };
            Assert.Equal(4010100, Ultima.UltimasCtas("Honorarios", true));
            Assert.Equal(2010300, Ultima.UltimasCtas("Honorarios", false));

            // EliminaLinea matches account, cost center and amount as text, and removes the 60000
            // line from the in-memory table.
            Leida.EliminaLinea("4010100", "200", "60000");
            Assert.Single(Leida.TablaDetalle_.Rows);
            Leida.FacGlosa_ = "Otra glosa";
            Assert.True(Leida.GrabaModifGlosa());
            Leida.FacFechaVen_ = new DateTime(2024, 4, 30);
            Assert.True(Leida.GrabaModifVencim());
            Leida.DetCuenta_ = 2010300; Leida.DetCc_ = 0;
            // With true the new account also reaches the lines of boleta 55 of the same provider,
            // as the check on Otra shows; the glosa change stays on boleta 56.
            Assert.True(Leida.GrabaModifDetalle(true));
            ClassHonorarios Otra = new ClassHonorarios(Rut, "3", "2024", false) { FacRutPro_ = Proveedor, FacAfe_ = 1, FacNumero_ = 55 };
            Otra.RecuperaBoleta();
            Assert.Equal("Asesoría", Otra.FacGlosa_);
            Assert.True(Otra.TablaDetalle_.Rows.Cast<DataRow>().All(R => R["DetCuenta"].ToString() == "2010300"));
            Leida.RecuperaBoleta();
            Assert.Equal("Otra glosa", Leida.FacGlosa_);
            Assert.Equal(new DateTime(2024, 4, 30), Leida.FacFechaVen_);

            // After Elimina, reading the number again yields no lines and SiExisteDocumento is
            // false.
            Assert.True(Leida.Elimina());
            Leida.RecuperaBoleta();
            Assert.Empty(Leida.TablaDetalle_.Rows);
            Assert.False(new ClassHonorarios(Rut, "3", "2024", false) { FacRutPro_ = Proveedor, FacAfe_ = 1, FacNumero_ = 56 }.SiExisteDocumento());
        }

        [Fact]
        public void LosValidadoresRevisanCuentaNumeroYRut()
        {
            Maestros();
            // Digit K is wrong for the provider, FacNumero_ 0 fails the number check and cost
            // center 999 is not in the masters.
            ClassHonorarios Hon = new ClassHonorarios(Rut, "3", "2024", false) { FacRutPro_ = Proveedor, FacDv_ = "K", FacCuenta_ = 2010300, FacNumero_ = 0, DetCc_ = 999 };
            // Validators are chosen by the Validadores enum text; the failed check reports the
            // expected digit through ClassParametros.Mensaje.
            Assert.False(Hon.Validador(Validadores.Rut.ToString()));
            Assert.Contains("digito correcto es 5", ClassParametros.Mensaje);
            Hon.FacDv_ = "5";
            Assert.True(Hon.Validador(Validadores.Rut.ToString()));
            // A valid account leaves its plan name in MensajeValidador_.
            Assert.True(Hon.Validador(Validadores.Cuenta.ToString()));
            Assert.Equal("HONORARIOS POR PAGAR", Hon.MensajeValidador_);
            Assert.False(Hon.Validador(Validadores.Numero.ToString()));
            // The result is not checked; only the message left in MensajeValidador_ matters.
            Hon.Validador(Validadores.CentroCosto.ToString());
            Assert.Equal("Centro de costo no existe", Hon.MensajeValidador_);
            // 123 is not in the plan, so the same validator now fails.
            Hon.FacCuenta_ = 123;
            Assert.False(Hon.Validador(Validadores.Cuenta.ToString()));
        }

        [Fact]
        public void ElLibroDelMesSaleDeLasTablasODelDbf()
        {
            string Datos = Maestros();
            Boleta(55).GrabaBoleta();
            // The month 3 book from the base has one header row, whose NOMBRE joins CNombreRs and
            // CApPaterno from Clientes as "JUAN PEREZ".
            DataSet Libro = new ClassHonorarios(Rut, "3", "2024", false).LibroHonorarios();
            DataRow Enca = Assert.Single(Libro.Tables["Encabezamiento"].Rows.Cast<DataRow>());
            Assert.Equal("JUAN PEREZ", Enca["NOMBRE"]);
            Assert.Equal("5", Enca["REDIGPRO"]);
            // Boleta 55 was saved with 14750 retained and no loan, yet the book shows 13750 plus
            // 1000, so saving splits the retention for this period.
            Assert.Equal(13750L, Enca["RERETEN"]);
            Assert.Equal(1000L, Enca["REPRESTAMO"]);
            // Each detail row takes its account name from the base plan, and the first one also
            // takes its cost center name.
            Assert.Equal("HONORARIOS|HONORARIOS", string.Join("|", Libro.Tables["Detalle"].Rows.Cast<DataRow>().Select(R => R["NOMCTA"])));
            Assert.Equal("TIENDA", Libro.Tables["Detalle"].Rows[0]["NOMCC"]);
            Assert.Equal(100000L, Libro.Tables["Detalle"].Compute("SUM(DCOTOT)", ""));
            // Cada línea se graba con su propio total.
            ClassHonorarios Totales = new ClassHonorarios(Rut, "4", "2024", false) { FacRutPro_ = Proveedor, FacDv_ = "5", FacAfe_ = 1, FacNumero_ = 57 };
            Totales.RecuperaBoleta();
            Totales.FacTotal_ = 100000; Totales.FacGlosa_ = "Totales"; Totales.DetCuenta_ = 4010100;
            Totales.DetTot_ = 60000;
            Totales.AgregaLinea();
            Totales.DetTot_ = 40000;
            Totales.AgregaLinea();
            Assert.True(Totales.GrabaBoleta());
            Assert.Equal(100000L, new ClassHonorarios(Rut, "4", "2024", false).LibroHonorarios().Tables["Detalle"].Compute("SUM(DCOTOT)", ""));

            LibroDbf(Datos);
            // true selects the dBase source: names now come from PLCUENT.DBF with the " DBF"
            // suffix, and detail rows carry REDIGPRO too.
            ClassHonorarios EnDbf = new ClassHonorarios(Rut, "3", "2024", true);
            Libro = EnDbf.LibroHonorarios();
            Enca = Assert.Single(Libro.Tables["Encabezamiento"].Rows.Cast<DataRow>());
            Assert.Equal("JUAN PEREZ", Enca["NOMBRE"]);
            // The DBF retention of 14750 is reported with a 1000 loan, the same split as from the
            // base.
            Assert.Equal(1000L, Enca["REPRESTAMO"]);
            Assert.Equal("HONORARIOS DBF", Libro.Tables["Detalle"].Rows[0]["NOMCTA"]);
            Assert.Equal("5", Libro.Tables["Detalle"].Rows[0]["REDIGPRO"]);
            // En dBase el nombre del centro de costo sale de CECOSTO.DBF.
            Assert.Equal("TIENDA DBF", EnDbf.NombreCtaCc(false, "200"));
            // With no DBF book for 2023 the DataSet holds no tables at all, not empty ones.
            Assert.Empty(new ClassHonorarios(Rut, "3", "2023", true).LibroHonorarios().Tables);
        }

        [Fact]
        public void ElInformeDelSiiSeLeeCuadraYExporta()
        {
            string Datos = Maestros();
            LibroDbf(Datos);
            string Libro = Path.Combine(Datos, "sii.xlsx");
            // One sheet: a header row, a VIGENTE boleta 55 that matches the DBF book, and a NULA
            // boleta 57; one column title contains a non-breaking space.
            Prueba.Libro(Libro, new[] { "Hoja1" }, new[] {
                new object[] { "N°", "Fecha", "Estado", "Rut", "Nombre o Razón\u00A0Social", "Brutos", "Retenido", "Pagado" },
                new object[] { 55, new DateTime(2024, 3, 10), "VIGENTE", "12.345.678-5", "JUAN PEREZ", 100000, 14750, 85250 },
                new object[] { 57, new DateTime(2024, 3, 12), "NULA", "12.345.678-5", "JUAN PEREZ", 5000, 0, 5000 } });
            ClassHonorarios Hon = new ClassHonorarios(Rut, "3", "2024", true);

            // The sheet name carries a trailing "$"; month and year select the DBF book to compare
            // against.
            DataSet Sii = Hon.RescataSii(Libro, "Hoja1$", "Sii", "3", "2024");
            // Only the VIGENTE row comes through; the NULA one is dropped.
            DataRow Fila = Assert.Single(Sii.Tables["Encabezamiento"].Rows.Cast<DataRow>());
            // The dotted 12.345.678-5 is normalized to 12345678-5; the 14750 retained splits into
            // 13750 and 1000, and Cuenta is the PROVEED.DBF default.
            Assert.Equal("12345678-5", Fila["Rut"]);
            Assert.Equal(13750L, Fila["Retencion"]);
            Assert.Equal(1000L, Fila["FacRetpres"]);
            Assert.Equal("4010200", Fila["Cuenta"]);
            // La boleta está en el libro dBase del mes.
            Assert.Equal("Existe", Sii.Tables["Cuadratura"].Rows[0]["Existe"]);
            // EnMes gives the month in which the boleta was found.
            Assert.Equal("3", Sii.Tables["Cuadratura"].Rows[0]["EnMes"]);

            // For the single boleta, GenArchCv writes a file named after the company into the
            // given folder, with one line starting with 1 and one starting with 2.
            Hon.GenArchCv(Sii, Path.Combine(Datos, "999"), "");
            string[] Lineas = File.ReadAllLines(Path.Combine(Datos, "999", "76543210.HEL"));
            Assert.Equal(2, Lineas.Length);
            // Fields are separated by semicolons and padded to fixed widths, 20 for names and 10
            // for amounts; the empty second surname stays as blanks.
            Assert.StartsWith(" 1;03;2024;12345678;5;PEREZ               ;                    ;JUAN                ;100000    ;13750     ;85250     ;55        ;", Lineas[0]);
            Assert.StartsWith(" 2;12345678;0 ;55        ;3 ;4010200;0  ;", Lineas[1]);
        }

        [Fact]
        public void ElLibroDbfSeTraspasaALaBase()
        {
            string Datos = Maestros();
            LibroDbf(Datos);
            ClassHonorarios Hon = new ClassHonorarios(Rut, "3", "2024", true);
            // TraspasoLibro copies the month's DBF book into the base tables.
            Hon.TraspasoLibro();

            ClassHonorarios Base = new ClassHonorarios(Rut, "3", "2024", false);
            DataSet Ds = Base.RecupArchivos(Libros.Honorarios.ToString(), "3", "2024", false);
            DataRow Enca = Assert.Single(Ds.Tables["Encabezamiento"].Rows.Cast<DataRow>());
            // RecupArchivos returns numbers as double; the account is MAEP_10's 2010300 and the
            // folio is RECORREL 30001.
            Assert.Equal(2010300.0, Enca["FacCuenta"]);
            Assert.Equal(30001.0, Enca["FacFolio"]);
            Assert.Equal(2, Ds.Tables["Detalle"].Rows.Count);
            // The year view shows the same single header from the base (false) and from the DBF
            // (true).
            Assert.Single(Base.RecupAño(false).Tables["Encabezamiento"].Rows);
            Assert.Single(Hon.RecupAño(true).Tables["Encabezamiento"].Rows);
        }

        [Fact]
        public void LasUltimasCuentasSeGrabanYSeRescatanDeLosLibros()
        {
            string Datos = Maestros();
            // One row per company and counterparty holds the last account of each book.
            ClassUltimaCta Ultima = new ClassUltimaCta { UltEmpresa_ = Prueba.Rut, UltCliente_ = 11111111, UltCompra_ = 1010500, UltProveedor_ = 2010100, UltClieCobrar_ = 1030100, UltIngresos_ = 3010100 };
            Assert.True(Ultima.Graba());
            Ultima = new ClassUltimaCta { UltEmpresa_ = Prueba.Rut, UltCliente_ = 11111111 };
            Ultima.Recupera();
            Assert.Equal(1010500, Ultima.UltCompra_);
            // The parameterless UltimasCtas returns seven slots in a fixed order, with 0 for the
            // ones not set.
            Assert.Equal(new[] { 1010500, 0, 0, 2010100, 1030100, 0, 3010100 }, Ultima.UltimasCtas());
            Assert.Equal(2010100, Ultima.UltimasCtas("Compras", false));
            // Ingresos comparte la cuenta por cobrar de Ventas.
            Assert.Equal(1030100, Ultima.UltimasCtas("Ingresos", false));
            DataTable Empresa = Ultima.RecuperaEmpresa();
            // This overload takes the table from RecuperaEmpresa by ref.
            Assert.Equal(1010500, Ultima.UltimasCtas("Compras", true, ref Empresa));
            // Una contraparte sin fila no hereda la cuenta de ingresos de la anterior.
            ClassUltimaCta Otra = new ClassUltimaCta { UltEmpresa_ = Prueba.Rut, UltCliente_ = 11111111 };
            Otra.Recupera();
            Otra.UltCliente_ = 22222222;
            Assert.Equal(0, Otra.UltimasCtas("Ingresos", true, ref Empresa));
            Otra.UltCliente_ = 11111111;
            Otra.Recupera();
            Otra.UltCliente_ = 22222222;
            // Recupera for a counterparty with no row resets UltIngresos_ to 0 instead of keeping
            // the value loaded for 11111111.
            Otra.Recupera();
            Assert.Equal(0, Otra.UltIngresos_);
            // UltimaCtaDr looks up the given counterparty and returns the last argument, 9, when
            // there is no row.
            Assert.Equal(2010100, Ultima.UltimaCtaDr("Compras", false, 11111111, 9));
            Assert.Equal(9, Ultima.UltimaCtaDr("Compras", false, 22222222, 9));
            // After Elimina the row is gone, so the lookup falls back to 0.
            Assert.True(Ultima.Elimina());
            Assert.Equal(0, new ClassUltimaCta { UltEmpresa_ = Prueba.Rut, UltCliente_ = 11111111 }.UltimasCtas("Compras", true));

            // Compras de febrero y honorarios de marzo de 2024.
            ClassBaseDatos Bd = new ClassBaseDatos();
            // Detail rows written directly: a month 2 purchase for 11111111 and a month 3
            // honorario for the provider.
            Bd.Graba(Bd.SqlGraba("DETALLECOMPRAS", new string[,] { { "DetRutEmpresa", Rut, "Numero" }, { "DetMes", "2", "Numero" }, { "DetAno", "2024", "Numero" }, { "DetRutPro", "11111111", "Numero" }, { "DetCuenta", "1010600", "Numero" } }, "INSERT", "", false));
            Bd.Graba(Bd.SqlGraba("DetalleHonorarios", new string[,] { { "DetRutEmpresa", Rut, "Numero" }, { "DetMes", "3", "Numero" }, { "DetAno", "2024", "Numero" }, { "DetRutPro", Proveedor.ToString(), "Numero" }, { "DetCuenta", "4010100", "Numero" } }, "INSERT", "", false));
            // RescataUltimo rebuilds the last accounts from the detail rows; the test expects the
            // month 2 purchase to count even though month 3 is passed.
            new ClassUltimaCta { UltEmpresa_ = Prueba.Rut }.RescataUltimo(true, "3", "2024");

            Assert.Equal(1010600, new ClassUltimaCta { UltEmpresa_ = Prueba.Rut, UltCliente_ = 11111111 }.UltimasCtas("Compras", true));
            Assert.Equal(4010100, new ClassUltimaCta { UltEmpresa_ = Prueba.Rut, UltCliente_ = Proveedor }.UltimasCtas("Honorarios", true));
        }

        [Fact]
        public void ElLibroDeIngresosNumeraYGuardaSuUltimaCuenta()
        {
            string Datos = Maestros();
            // Ingresos 1 and 2 receive folios 30001 and 30002, as 30000 + Numero.
            for (long Numero = 1; Numero <= 2; Numero++)
            {
                ClassIngHonorarios Ing = new ClassIngHonorarios(Rut, "3", "2024", false) { FacRutPro_ = Proveedor, FacAfe_ = 1, FacNumero_ = Numero };
                Ing.RecuperaBoleta();
                Ing.FacTotal_ = 50000; Ing.FacGlosa_ = "Ingreso"; Ing.FacCuenta_ = 1010300;
                Ing.DetCuenta_ = 3010100; Ing.DetNet_ = 50000;
                Ing.AgregaLinea();
                Assert.True(Ing.GrabaBoleta());
                Assert.Equal(30000 + (int)Numero, Ing.FacFolio_);
            }
            Assert.Equal(100000L, new ClassIngHonorarios(Rut, "3", "2024", false).LibroHonorarios().Tables["Detalle"].Compute("SUM(DCOTOT)", ""));
            // RecuperaUltCtaCc gets the PROVEED table from the dBase connection and must return
            // the ingresos account 3010100 saved above, not the DBF default.
            DataTable Proveedores = new Subruti().Tabla("PROVEED", "", ClassParametros.ConexionDbf);
            Assert.Equal("3010100", new ClassClientes().RecuperaUltCtaCc(Proveedor.ToString(), ref Proveedores, Libros.Ingresos.ToString(), true, false));
            // As with honorarios, a dBase ingresos instance reads cost center names from
            // CECOSTO.DBF.
            Assert.Equal("TIENDA DBF", new ClassIngHonorarios(Rut, "3", "2024", true).NombreCtaCc(false, "200"));
        }

        /// <summary>
        /// Builds ingreso Numero after RecuperaBoleta and adds one line per amount; with no amounts
        /// it only loads what is stored, which is how the later tests reopen a saved ingreso.
        /// </summary>
        private static ClassIngHonorarios Ingreso(long Numero, params long[] Lineas)
        {
            ClassIngHonorarios Ing = new ClassIngHonorarios(Rut, "3", "2024", false) { FacRutPro_ = Proveedor, FacAfe_ = 1, FacNumero_ = Numero };
            Ing.RecuperaBoleta();
            Ing.FacGlosa_ = "Ingreso"; Ing.FacCuenta_ = 1010310; Ing.DetCuenta_ = 3010100;
            foreach (long Monto in Lineas)
            {
                Ing.DetNet_ = Monto;
                Ing.AgregaLinea();
            }
            return Ing;
        }

        [Fact]
        public void CambiarLaCuentaDeUnaBoletaConservaLosMontosDeSusLineas()
        {
            Maestros();
            Assert.True(Boleta(55).GrabaBoleta());
            // Honorario 55 and ingreso 1 each hold two lines with different amounts.
            Assert.True(Ingreso(1, 50000, 40000).GrabaBoleta());

            ClassHonorarios Hon = new ClassHonorarios(Rut, "3", "2024", false) { FacRutPro_ = Proveedor, FacAfe_ = 1, FacNumero_ = 55 };
            Hon.RecuperaBoleta();
            // Only the account changes; with false each line of this boleta keeps its own DetNet.
            Hon.DetCuenta_ = 2010300;
            Assert.True(Hon.GrabaModifDetalle(false));
            ClassIngHonorarios Ing = Ingreso(1);
            Ing.DetCuenta_ = 3010200;
            Assert.True(Ing.GrabaModifDetalle(false));

            // Lists every row of a detail table as account:amount joined by "|".
            Func<string, string> Lineas = Tabla => string.Join("|", new ClassBaseDatos().TablaConFiltro(Tabla, "SELECT * FROM " + Tabla).Rows.Cast<DataRow>().Select(R => R["DetCuenta"] + ":" + R["DetNet"]));
            Assert.Equal("2010300:60000|2010300:40000", Lineas("DetalleHonorarios"));
            Assert.Equal("3010200:50000|3010200:40000", Lineas("DetalleIngresos"));
        }

        [Fact]
        public void UnaBoletaSinLineasGuardaSuCuentaBajoElRutDelProveedor()
        {
            Maestros();
            // Boleta 60 is saved with a header account and no detail lines.
            ClassHonorarios Hon = new ClassHonorarios(Rut, "3", "2024", false) { FacRutPro_ = Proveedor, FacAfe_ = 1, FacNumero_ = 60 };
            Hon.RecuperaBoleta();
            Hon.FacGlosa_ = "Sin líneas"; Hon.FacCuenta_ = 2010310;
            Assert.True(Hon.GrabaBoleta());
            Assert.True(Ingreso(61).GrabaBoleta());

            // Even without lines, the header accounts of both books are stored as the provider's
            // last payable and receivable accounts.
            ClassUltimaCta Ultima = new ClassUltimaCta { UltEmpresa_ = Prueba.Rut, UltCliente_ = Proveedor };
            Ultima.Recupera();
            Assert.Equal(2010310, Ultima.UltHonorXpagar_);
            Assert.Equal(1010310, Ultima.UltClieCobrar_);
        }

        [Fact]
        public void LaRetencionSeSeparaRedondeadaAlPeso()
        {
            Prueba.NuevaBase();
            Prueba.CreaTablas();
            DateTime Fecha = new DateTime(2025, 3, 10);
            // RetPresSolidario returns retention and loan as a pair: 17500 withheld on 100000
            // splits into 14500 and 3000, the same in both classes.
            Assert.Equal(new long[] { 14500, 3000 }, new ClassHonorarios(Rut, "3", "2025", false).RetPresSolidario(100000, 17500, 82500, Fecha));
            Assert.Equal(new long[] { 14500, 3000 }, new ClassIngHonorarios(Rut, "3", "2025", false).RetPresSolidario(100000, 17500, 82500, Fecha));
            // Desde 2028 rige la última tasa, 17 %.
            Fecha = new DateTime(2028, 3, 10);
            // For 2028 the whole 17000 stays as retention and the loan part is 0.
            Assert.Equal(new long[] { 17000, 0 }, new ClassHonorarios(Rut, "3", "2028", false).RetPresSolidario(100000, 17000, 83000, Fecha));
            Assert.Equal(new long[] { 17000, 0 }, new ClassIngHonorarios(Rut, "3", "2028", false).RetPresSolidario(100000, 17000, 83000, Fecha));
        }

        [Fact]
        public void LasUtilidadesDeLosArchivosDeAnchoFijo()
        {
            Prueba.NuevaBase();
            Subruti Sub = new Subruti();
            // RutConDv strips the dots and returns the number, the number with dash and digit, and
            // the digit alone.
            Assert.Equal(new[] { "12345678", "12345678-5", "5" }, Sub.RutConDv("12.345.678-5"));
            Assert.Equal("HON00124", Sub.NombreLibro(Libros.Honorarios.ToString(), "3", "2024"));
            // RtLargo pads with spaces or cuts to the given length.
            Assert.Equal("AB  ", Sub.RtLargo("AB", 4));
            Assert.Equal("ABC", Sub.RtLargo("ABCDEF", 3));
            // Caracraros and ReempalzaÑ together turn the text into NUNEZ JOSE once doubled spaces
            // are collapsed.
            Assert.Equal("NUNEZ JOSE", Sub.ReempalzaÑ(Sub.Caracraros("ÑUÑEZ; JOSÉ")).Replace("  ", " "));
            // RsDesglose takes the last two words as surnames and returns them ahead of the given
            // names.
            Assert.Equal(new[] { "PEREZ", "SOTO", "JUAN ANDRES" }, Sub.RsDesglose("JUAN ANDRES PEREZ SOTO"));
            // LlenaStb joins the items with semicolons.
            Assert.Equal("a;b;c", Sub.LlenaStb(new[] { "a", "b", "c" }).ToString());
        }
    }
}
