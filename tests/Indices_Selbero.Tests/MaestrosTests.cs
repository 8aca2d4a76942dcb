/*
 * Covers the master tables. The chart of accounts goes through ClassPlanCuentas and is read from
 * the database or from a dBase file. Regions, cities and communes go through ClassCiudades,
 * including a load from a workbook. The lookup and SQL helpers of ClassBaseDatos are checked last.
 * Each test begins with Prueba.NuevaBase for a fresh data folder, and the database tests then call
 * Prueba.CreaTablas so the tables exist before any row is written.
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
    /// <summary>Plan de cuentas, regiones, ciudades y comunas, y las búsquedas de ClassBaseDatos.</summary>
    public class MaestrosTests
    {
        /// <summary>
        /// Writes one row with an INSERT that SqlGraba builds from column, value and kind triples.
        /// Asserting Graba's result makes a failed insert stop the test at the fixture rather than
        /// at a later lookup.
        /// </summary>
        private static void Inserta(string Tabla, string[,] Fila)
        {
            ClassBaseDatos Bd = new ClassBaseDatos();
            Assert.True(Bd.Graba(Bd.SqlGraba(Tabla, Fila, "INSERT", "", false)));
        }

        [Fact]
        public void ElPlanDeCuentasSeGrabaLeeYElimina()
        {
            Prueba.NuevaBase();
            Prueba.CreaTablas();
            // The first Graba of code 1010100 creates the account. The second Graba, with the same
            // code, must change it, since the read below expects CAJA CHICA and the
            // double-currency flag false.
            ClassPlanCuentas Caja = new ClassPlanCuentas(false) { c_PCTCODI = 1010100, c_PCTNOMB = "CAJA", c_PCTTIPO = 1 };
            Caja.c_PctDobleMoneda = true;
            Assert.True(Caja.Graba());
            Caja.c_PCTNOMB = "CAJA CHICA";
            Caja.c_PctDobleMoneda = false;
            Assert.True(Caja.Graba());
            ClassPlanCuentas Prov = new ClassPlanCuentas(false) { c_PCTCODI = 2010100, c_PCTNOMB = "PROVEEDORES", c_PCTTIPO = 2 };
            Prov.c_PctDobleMoneda = true;
            Assert.True(Prov.Graba());

            // Recupera loads the object's fields from the row whose code is in c_PCTCODI; changing
            // the code and calling it again reloads the same object.
            ClassPlanCuentas Leida = new ClassPlanCuentas(false) { c_PCTCODI = 1010100 };
            Leida.Recupera();
            Assert.Equal("CAJA CHICA", Leida.c_PCTNOMB);
            Assert.False(Leida.c_PctDobleMoneda);
            Leida.c_PCTCODI = 2010100;
            Leida.Recupera();
            Assert.True(Leida.c_PctDobleMoneda);
            // c_DtPlcuents is expected to hold the whole plan, both saved accounts, not only the
            // one recovered.
            Assert.Equal(2, Leida.c_DtPlcuents.Rows.Count);
            Assert.Equal("PROVEEDORES", new ClassPlanCuentas(false).NombreCta(2010100));
            // An unknown code gives the text No Existe instead of an empty name.
            Assert.Equal("No Existe", new ClassPlanCuentas(false).NombreCta(9));
            // With true and a WHERE clause, Recupera returns a three-column table filtered to type
            // 2. PCTCODI comes back as a double, hence the expected 2010100.0.
            DataTable Ayuda = new ClassPlanCuentas(false).Recupera(true, " WHERE PCTTIPO=2");
            Assert.Equal(2010100.0, Assert.Single(Ayuda.Rows.Cast<DataRow>())["PCTCODI"]);
            Assert.Equal(3, Ayuda.Columns.Count);

            // Elimina runs under SinMensajes so any modal form it opens is closed. Reading the
            // deleted code afterwards leaves the name empty.
            Prueba.SinMensajes(() => Leida.Elimina());
            Leida.Recupera();
            Assert.Equal("", Leida.c_PCTNOMB);
        }

        [Fact]
        public void RenombrarUnaCuentaConservaLoQueNoSeEdita()
        {
            Prueba.NuevaBase();
            Prueba.CreaTablas();
            // Besides the name, this sets the bank flag, SII text, class and seller, and all of
            // them must survive the rename below.
            ClassPlanCuentas Banco = new ClassPlanCuentas(false) { c_PCTCODI = 1010200, c_PCTNOMB = "BANCO", c_PCTSII = "A1", c_PCTCLAS = 3, c_PCTVEND = 7, PctBco_ = true };
            Assert.True(Banco.Graba());
            ClassBaseDatos Bd = new ClassBaseDatos();
            // The movement columns PCTDE03 and PCTHA03 are set by raw SQL outside the class. The
            // later Graba is therefore checked for not overwriting columns the class is not asked
            // to change.
            Bd.Graba("UPDATE PLCUENT SET PCTDE03=500, PCTHA03=120 WHERE PCTCODI=1010200");

            // A new object reloads the row before only the name is changed.
            Banco = new ClassPlanCuentas(false) { c_PCTCODI = 1010200 };
            Banco.Recupera();
            Banco.c_PCTNOMB = "BANCO ESTADO";
            Assert.True(Banco.Graba());

            DataRow Fila = Bd.TablaConFiltro("PLCUENT", "SELECT * FROM PLCUENT WHERE PCTCODI=1010200").Rows[0];
            // Expected row: the new name, PCTBCO 1 from PctBco_ = true, the SII, class and seller
            // values, and movements 500 and 120 untouched.
            Assert.Equal("BANCO ESTADO|1|A1|3|7|500|120", string.Join("|", new[] { "PCTNOMB", "PCTBCO", "PCTSII", "PCTCLAS", "PCTVEND", "PCTDE03", "PCTHA03" }.Select(C => Fila[C])));
            // Una cuenta que no está deja todo en blanco.
            Banco.c_PCTCODI = 9;
            // Code 9 has no row, so reusing the same object must reset fields such as PctBco_ and
            // c_PCTSII that were loaded before.
            Banco.Recupera();
            Assert.False(Banco.PctBco_);
            Assert.Equal("", Banco.c_PCTSII);
        }

        [Fact]
        public void ElPlanDeCuentasSeLeeDelDbf()
        {
            string Datos = Prueba.NuevaBase();
            // 1010100 gets debit 500, PCTANAL 2, PCTACIN 1 and PCTAFUF 2; the second account has
            // no debit.
            Prueba.Dbf(Path.Combine(Datos, "PLCUENT.DBF"), new[] { "PCTCODI N 8", "PCTNOMB C 30", "PCTTIPO N 1", "PCTDEBE N 12", "PCTHABE N 12", "PCTANAL N 1", "PCTACIN N 1", "PCTAFUF N 1" },
                new object[] { 1010100, "CAJA", 1, 500, 200, 2, 1, 2 },
                new object[] { 2010100, "PROVEEDORES", 2, 0, 900, 0, 2, 1 });

            // With true, the constructor reads the plan from the dBase folder, so c_DtPlcuents has
            // both rows without any call to Recupera.
            ClassPlanCuentas Plan = new ClassPlanCuentas(true);
            Assert.Equal(2, Plan.c_DtPlcuents.Rows.Count);
            Assert.Equal("CAJA", Plan.NombreCta(1010100));
            Plan.c_PCTCODI = 1010100;
            // RecuperaDbf fills the fields of the account whose code is in c_PCTCODI from its DBF
            // row.
            Plan.RecuperaDbf();
            Assert.Equal(500, Plan.c_PCTDEBE);
            Assert.Equal(1, Plan.c_PCTACIN);
            // En dBase, 2 ("no") queda en 0.
            Assert.Equal(0, Plan.c_PCTAFUF);
            // For this row (PCTANAL 2), the test expects PctRut_ true.
            Assert.True(Plan.PctRut_);
            // No tables were created in the Access file here, so this filtered read is served from
            // the dBase source as well.
            Assert.Equal("PROVEEDORES", Plan.Recupera(true, " WHERE PCTTIPO=2").Rows[0]["PCTNOMB"]);
        }

        [Fact]
        public void RegionesCiudadesYComunasSeGrabanYSeBuscan()
        {
            Prueba.NuevaBase();
            Prueba.CreaTablas();
            // C_Tabla picks which of Region, Ciudad or Comuna the object writes. The chain is
            // region 13, then city 131 inside it, then communes 13102 and 13101 inside the city.
            Assert.True(new ClassCiudades { C_Tabla = "Region", C_CiuRegCodigo = "13", C_CiuRegNombre = "METROPOLITANA" }.Graba());
            Assert.True(new ClassCiudades { C_Tabla = "Ciudad", C_CiuCiuCodigo = "131", C_CiuCiuNombre = "SANTIAGO", C_CiuRegCodigo = "13" }.Graba());
            Assert.True(new ClassCiudades { C_Tabla = "Comuna", C_CiuComCodigo = "13102", C_CiuComNombre = "CERRILLOS", C_CiuCiuCodigo = "131" }.Graba());
            ClassCiudades Comuna = new ClassCiudades { C_Tabla = "Comuna", C_CiuComCodigo = "13101", C_CiuComNombre = "CENTRO", C_CiuCiuCodigo = "131" };
            Assert.True(Comuna.Graba());
            // Saving 13101 again under a new name must update that commune rather than add a
            // second one, and the count of two below depends on it.
            Comuna.C_CiuComNombre = "SANTIAGO CENTRO";
            Assert.True(Comuna.Graba());

            ClassCiudades Ciu = new ClassCiudades { C_Tabla = "Comuna", C_CiuComCodigo = "13101" };
            Ciu.Recupera();
            Assert.Equal("SANTIAGO CENTRO", Ciu.C_CiuComNombre.Trim());
            // DevuelveRegion walks from a commune up to its region: 13101 belongs to city 131,
            // which belongs to region 13. An unknown commune gives an empty string.
            Assert.Equal("13", Ciu.DevuelveRegion("13101"));
            Assert.Equal("", Ciu.DevuelveRegion("99999"));
            // DevComunas takes a table name and a WHERE clause; for city 131 both communes come
            // back, the renamed one under its new name.
            Assert.Equal(new[] { "CERRILLOS", "SANTIAGO CENTRO" }, Ciu.DevComunas("Comuna", " WHERE Ciudad='131'").Rows.Cast<DataRow>().Select(R => R["Nombre"].ToString().Trim()));
            Assert.Single(Ciu.RecuperaTabla("Region").Rows);

            ComboBox Combo = new ComboBox();
            // LlenaCombo binds the communes of city 131 as a DataTable and uses the table name as
            // ValueMember. The combo is passed by ref, so the method may replace it.
            Ciu.LlenaCombo(ref Combo, "Comuna", "131");
            Assert.Equal(2, ((DataTable)Combo.DataSource).Rows.Count);
            Assert.Equal("Comuna", Combo.ValueMember);
            // LlenaComboComReg goes one level up and lists the communes of every city in region
            // 13, with their names in column DES.
            Ciu.LlenaComboComReg(ref Combo, "13");
            Assert.Equal("CERRILLOS|SANTIAGO CENTRO", string.Join("|", ((DataTable)Combo.DataSource).Rows.Cast<DataRow>().Select(R => R["DES"])));

            // Elimina removes the commune last recovered into Ciu, 13101, which leaves one commune
            // in the table.
            Assert.True(Ciu.Elimina());
            Assert.Single(Ciu.DevComunas("Comuna", "").Rows);

            // Un código de ciudad con letras también da sus comunas.
            Assert.True(new ClassCiudades { C_Tabla = "Ciudad", C_CiuCiuCodigo = "V1", C_CiuCiuNombre = "VALPARAISO", C_CiuRegCodigo = "5" }.Graba());
            // Region 5 reaches commune 5101 through city V1, so the region-to-commune query must
            // cope with a non-numeric city code.
            Assert.True(new ClassCiudades { C_Tabla = "Comuna", C_CiuComCodigo = "5101", C_CiuComNombre = "VALPARAISO", C_CiuCiuCodigo = "V1" }.Graba());
            Ciu.LlenaComboComReg(ref Combo, "5");
            Assert.Equal("VALPARAISO", ((DataTable)Combo.DataSource).Rows.Cast<DataRow>().Single()["DES"]);
        }

        [Fact]
        public void LasComunasSeCarganDesdeElLibro()
        {
            string Datos = Prueba.NuevaBase();
            Prueba.CreaTablas();
            // The header row carries the names the loader reads: commune, province and region
            // codes, each with its name. The file sits in the data folder as comunas.xls.
            Prueba.Libro(Path.Combine(Datos, "comunas.xls"), new[] { "Hoja1" }, new[] {
                new object[] { "comuna", "comunaNombre", "provincia", "provinciaNombre", "region", "regionNombre" },
                new object[] { "13101", "SANTIAGO", "131", "SANTIAGO", "13", "METROPOLITANA" },
                new object[] { "13102", "CERRILLOS", "131", "SANTIAGO", "13", "METROPOLITANA" },
                new object[] { "05101", "VALPARAISO", "051", "VALPARAISO", "05", "VALPARAISO" } });

            ClassCiudades Ciu = new ClassCiudades();
            // CargaDesdeXls takes no path; it finds the workbook from the configured data folder.
            Ciu.CargaDesdeXls();

            Assert.Equal(3, Ciu.DevComunas("Comuna", "").Rows.Count);
            // There are three communes but only two provinces and two regions, because the
            // repeated 131 and 13 are stored once and provinces go into Ciudad.
            Assert.Equal(2, Ciu.DevComunas("Ciudad", "").Rows.Count);
            Assert.Equal(2, Ciu.DevComunas("Region", "").Rows.Count);
            // Codes keep their leading zero, so 05101 gives region 05 and not 5.
            Assert.Equal("05", Ciu.DevuelveRegion("05101"));
        }

        [Fact]
        public void LasBusquedasDeClassBaseDatosUsanListasFijasYTablas()
        {
            string Datos = Prueba.NuevaBase();
            Prueba.CreaTablas();
            // The empty maternal surname checks that Nombres does not leave a doubled space.
            Inserta("Clientes", new string[,] { { "CRut", "12345678", "Numero" }, { "CNombreRs", "JUAN", "Caracter" }, { "CApPaterno", "PEREZ", "Caracter" }, { "CApMaterno", "", "Caracter" } });
            Inserta("Empresas", new string[,] { { "EmRut", "76543210", "Numero" }, { "EmNombreRs", "EMPRESA", "Caracter" }, { "EmApPaterno", "", "Caracter" }, { "EmpMaterno", "LTDA", "Caracter" } });
            // Center 200 is inserted first and padded with spaces, so the combo below checks both
            // ordering by code and trimming.
            Inserta("CentroCosto", new string[,] { { "CcCodigo", "200", "Numero" }, { "CcNombre", " TIENDA ", "Caracter" } });
            Inserta("CentroCosto", new string[,] { { "CcCodigo", "100", "Numero" }, { "CcNombre", "BODEGA", "Caracter" } });
            Inserta("Comuna", new string[,] { { "Comuna", "13101", "Caracter" }, { "Nombre", "SANTIAGO", "Caracter" }, { "Ciudad", "131", "Caracter" } });
            new ClassPlanCuentas(false) { c_PCTCODI = 1010100, c_PCTNOMB = "CAJA", c_PCTDEBE = 700 }.Graba();
            new ClassPlanCuentas(false) { c_PCTCODI = 1010200, c_PCTNOMB = "BANCO", c_PCTDEBE = 50 }.Graba();
            ClassBaseDatos Bd = new ClassBaseDatos();

            // TbVir.Sexo comes from a fixed list rather than a table. TablaCombo gives columns COD
            // and DES in both cases.
            Assert.Equal("1:Masculino|2:Femenino", string.Join("|", Bd.TablaCombo(TbVir.Sexo.ToString(), "").Rows.Cast<DataRow>().Select(R => R["COD"] + ":" + R["DES"])));
            // Center 100 comes before 200 although 200 was inserted first, and " TIENDA " arrives
            // trimmed.
            Assert.Equal("100:BODEGA|200:TIENDA", string.Join("|", Bd.TablaCombo("CentroCosto", "").Rows.Cast<DataRow>().Select(R => R["COD"] + ":" + R["DES"])));
            Assert.Empty(Bd.RegCombo("NoExiste"));

            // Name parts are joined without doubled spaces: JUAN, PEREZ and an empty part give
            // JUAN PEREZ, and EMPRESA, an empty part and LTDA give EMPRESA LTDA.
            Assert.Equal("JUAN PEREZ", Bd.Nombres("Clientes", "12345678"));
            Assert.Equal("EMPRESA LTDA", Bd.Nombres("Empresas", "76543210"));
            Assert.Equal("CAJA", Bd.Nombres("PLCUENT", "1010100"));
            Assert.Equal("SANTIAGO", Bd.Nombres("Comuna", "13101"));
            // A table Nombres does not handle, or a code with no row, yields an empty string.
            Assert.Equal("", Bd.Nombres("Bancos", "1"));
            Assert.Equal("", Bd.Nombres("Ciudad", "999"));
            Assert.Equal("", Bd.Nombres("Comuna", "99999"));

            DataTable Dt = new DataTable();
            Dt.Columns.Add("Rut", typeof(int)); Dt.Columns.Add("Nombre", typeof(string)); Dt.Columns.Add("Cc", typeof(int)); Dt.Columns.Add("Centro", typeof(string));
            // Row one has rut 12345678 and center 200, both known. Row two has rut 1 and center
            // 999, both unknown, so its values must stay as given.
            Dt.Rows.Add(12345678, "", 200, ""); Dt.Rows.Add(1, "sin cambio", 999, "");
            // LlenaRs fills the name column from the rut column, and LlenaCtaCc fills the center
            // name from the code column, trimmed.
            Bd.LlenaRs(ref Dt, "Rut", "Nombre");
            Bd.LlenaCtaCc(ref Dt, "Cc", "Centro", false);
            Assert.Equal("JUAN PEREZ|sin cambio", string.Join("|", Dt.Rows.Cast<DataRow>().Select(R => R["Nombre"])));
            Assert.Equal("TIENDA", Dt.Rows[0]["Centro"]);
            Prueba.Dbf(Path.Combine(Datos, "CECOSTO.DBF"), new[] { "COSCODI N 4", "COSNOMB C 20" }, new object[] { 200, "LOCAL CENTRO" });
            // The extra true argument makes LlenaCtaCc read CECOSTO.DBF from the data folder
            // instead, so center 200 now shows LOCAL CENTRO.
            Bd.LlenaCtaCc(ref Dt, "Cc", "Centro", false, true);
            Assert.Equal("LOCAL CENTRO", Dt.Rows[0]["Centro"]);
            DataTable Clientes = Bd.TablaConFiltro("Clientes", "SELECT * FROM Clientes");
            // This overload looks up a single rut in the given table and returns No existe when
            // that rut is absent.
            Assert.Equal("No existe", Bd.LlenaRs(ref Clientes, "5"));

            // DevSqlLike builds a search query. With false it matches the name, so CA finds only
            // CAJA; with true it matches the code, so 101 finds both accounts.
            Assert.Equal("CAJA", Assert.Single(Bd.TablaConFiltro("PLCUENT", Bd.DevSqlLike("PLCUENT", false, "CA")).Rows.Cast<DataRow>())["PCTNOMB"]);
            Assert.Equal(2, Bd.TablaConFiltro("PLCUENT", Bd.DevSqlLike("PLCUENT", true, "101")).Rows.Count);
            Assert.True(Bd.ExisteRegistro("SELECT COUNT(*) FROM PLCUENT WHERE PCTCODI=1010100"));
            // The accounts saved above give 700 + 50 = 750, read once as a double and once as an
            // Int64.
            Assert.Equal(750.0, Bd.DevTotDouble(new StringBuilder("SELECT SUM(PCTDEBE) FROM PLCUENT")));
            Assert.Equal(750L, Bd.DevTotInt64(new StringBuilder("SELECT SUM(PCTDEBE) FROM PLCUENT")));
            // EliminaRegistro deletes by the given WHERE clause, after which the COUNT query in
            // ExisteRegistro reports false.
            Assert.True(Bd.EliminaRegistro("PLCUENT", " WHERE PCTCODI=1010100"));
            Assert.False(Bd.ExisteRegistro("SELECT COUNT(*) FROM PLCUENT WHERE PCTCODI=1010100"));
            // The exact SQL of a name search: the code and name columns, UCASE of the name, the
            // text wrapped in % with its single quote doubled, and ordering by code.
            Assert.Equal("SELECT CcCodigo,CcNombre  FROM CentroCosto WHERE UCASE(CcNombre ) LIKE '%TIE''N%' ORDER BY CcCodigo", Bd.DevSqlLike("CentroCosto", false, "TIE'N"));
        }
    }
}
