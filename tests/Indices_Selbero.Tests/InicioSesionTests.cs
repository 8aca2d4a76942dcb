/*
 * Checks session start-up. ClassInicioSesion reads the Access parameter file that
 * Prueba.ConParametros hands in, then fills the static ClassParametros fields from the folder row
 * and the company data. The same class saves single parameters and reloads them, and its revision
 * adds missing columns to a CARPETAS table. The last test drives FormPrueba to generate class
 * source for a table and checks the file it writes.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Indices_Selbero;
using Xunit;

namespace Indices_Selbero.Tests
{
    public class InicioSesionTests
    {
        [Fact]
        public void LaSesionLlenaClassParametrosDesdeLaCarpetaDeInicio()
        {
            // Only the Empresas table is prepared here, with one company row and a MAEP_10.DBF
            // holding the same number.
            string Datos = Prueba.NuevaBase();
            ClassBaseDatos Bd = new ClassBaseDatos();
            Bd.ValidaBd(Tablas.Empresas.ToString());
            Bd.Graba(Bd.SqlGraba("Empresas", new string[,] { { "EmRut", "76543210", "Numero" }, { "EmNombreRs", "EMPRESA PRUEBA", "Caracter" }, { "EmApPaterno", "", "Caracter" }, { "EmpMaterno", "", "Caracter" } }, "INSERT", "", false));
            Prueba.Dbf(Path.Combine(Datos, "MAEP_10.DBF"), new[] { "MAEPRUT N 9" }, new object[] { 76543210 });

            Prueba.ConParametros(Parametros =>
            {
                Prueba.Carpetas(Parametros, Datos);
                // The fields are cleared first, so the asserts below prove that the constructor
                // set them.
                ClassParametros.BaseDatosDefecto = ClassParametros.ConexionSisconta = ClassParametros.CarpetaSistema = null;
                new ClassInicioSesion();
            });

            Assert.Equal(Datos, ClassParametros.CarpetaSistema);
            Assert.Equal("Access", ClassParametros.BaseDatosDefecto);
            // The Sisconta connection points at Sisconta.mdb in the data folder and also becomes
            // the default connection.
            Assert.EndsWith(Datos + @"\Sisconta.mdb", ClassParametros.ConexionSisconta);
            Assert.Equal(ClassParametros.ConexionSisconta, ClassParametros.ConexionDefecto);
            // The digit "3" and code 7 are what the session derives for this company.
            Assert.Equal(Prueba.Rut, ClassParametros.RutCliente);
            Assert.Equal("3", ClassParametros.DigCliente);
            Assert.Equal(7, ClassParametros.CodigoCliente);
            Assert.Equal("EMPRESA PRUEBA", ClassParametros.RazonSocialCliente);
        }

        [Fact]
        public void GrabarUnParametroLoGuardaYRecargaClassParametros()
        {
            // Two bases are made; the second one is active, and the first serves as the other
            // folder that CARPETADATOS is switched to.
            string Otra = Prueba.NuevaBase();
            Prueba.CreaTablas();
            string Datos = Prueba.NuevaBase();
            Prueba.CreaTablas();
            Prueba.ConParametros(Parametros =>
            {
                Prueba.Carpetas(Parametros, Datos);
                ClassInicioSesion Inicio = new ClassInicioSesion();
                Inicio.RutEmpresa_ = 12345678;
                // Saving RUTEMPRESA reloads ClassParametros at once, with digit "5" for 12345678.
                Assert.True(Inicio.Graba("RUTEMPRESA"));
                Assert.Equal(12345678, ClassParametros.RutCliente);
                Assert.Equal("5", ClassParametros.DigCliente);
                Inicio.CarpetaAlvevik_ = Otra;
                Assert.True(Inicio.Graba("CARPETADATOS"));
                Assert.Equal(Otra, ClassParametros.CarpetaSistema);
                // DATOSORIGEN is written to ULTIMOSINGRESOS on the parameter connection.
                Assert.True(Inicio.Graba("DATOSORIGEN"));
                Assert.Equal(Otra, new Subruti().Tabla("ULTIMOSINGRESOS", "", ClassParametros.ConexionInicio).Rows[0]["DATOSORIGEN"]);

                // A new session reads back the saved company and folder.
                ClassInicioSesion Leido = new ClassInicioSesion();
                Assert.Equal(12345678, Leido.RutEmpresa_);
                Assert.Equal(Otra, Leido.CarpetaAlvevik_);
                // TablaBdDefecto offers exactly Access and SqlServer, in that order.
                Assert.Equal("Access|SqlServer", string.Join("|", Leido.TablaBdDefecto().Rows.Cast<DataRow>().Select(R => R["DES"])));
            });
        }

        [Fact]
        public void LaRevisionAgregaLasColumnasQueFaltanEnCarpetas()
        {
            Prueba.NuevaBase();
            Prueba.CreaTablas();
            // A fixed path outside the test base; any file already there is backed up and restored
            // in finally.
            string Comun = @"/:\SISCONTA\DATOS\ParametrosInicio.mdb";
            Directory.CreateDirectory(Path.GetDirectoryName(Comun.Replace('\\', '/')));
            byte[] Anterior = File.Exists(Comun) ? File.ReadAllBytes(Comun) : null;
            try
            {
                // An empty file stands in for the Access database at this path before the table is
                // created.
                File.WriteAllBytes(Comun, new byte[0]);
                ClassBaseDatos Bd = new ClassBaseDatos();
                // The default connection is pointed at this file, so CREATE TABLE builds a
                // CARPETAS with only CARPETADATOS.
                ClassParametros.ConexionDefecto = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Comun;
                Bd.Graba("CREATE TABLE CARPETAS (CARPETADATOS CHAR(200))");
                Prueba.ConParametros(Parametros =>
                {
                    Prueba.Carpetas(Parametros, ClassParametros.CarpetaSistema);
                    new ClassInicioSesion().RevisaBaseDatosConfiguracion();
                });
                DataTable Carpetas = new Subruti().Tabla("CARPETAS", "", "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Comun);
                // The revision appends SQLSERVIDOR, SQLBASEDATOS and BDDEFECTO after the existing
                // column.
                Assert.Equal(new[] { "CARPETADATOS", "SQLSERVIDOR", "SQLBASEDATOS", "BDDEFECTO" }, Carpetas.Columns.Cast<DataColumn>().Select(C => C.ColumnName));
            }
            finally
            {
                // Restores the earlier file, or deletes the one this test created.
                if (Anterior != null) File.WriteAllBytes(Comun, Anterior); else File.Delete(Comun);
            }
        }

        [Fact]
        public void UnaCarpetasNuevaTieneLasColumnasQueSeLeen()
        {
            Prueba.NuevaBase();
            Prueba.ConParametros(Parametros =>
            {
                // Sin fila no hay empresa que cargar (la sesión se detiene en Rows[0]); la prueba mira solo la tabla creada.
                try { new ClassInicioSesion(); } catch (IndexOutOfRangeException) { }
                // The CARPETAS table created from scratch already has every column the session
                // reads, in this order.
                DataTable Carpetas = new Subruti().Tabla("CARPETAS", "", "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Parametros);
                Assert.Equal(new[] { "CARPETADATOS", "BASEDATOS", "CONEXION", "DATOSORIGEN", "RUTEMPRESA", "CODIGOEMPRESA", "SQLSERVIDOR", "SQLBASEDATOS", "BDDEFECTO", "CONEXDEFECTO" },
                    Carpetas.Columns.Cast<DataColumn>().Select(C => C.ColumnName));
            });
        }

        [Fact]
        public void FormPruebaEscribeLaClaseDeUnaTabla()
        {
            string Datos = Prueba.NuevaBase();
            // The form is shown so its controls exist before they are found by name.
            using (FormPrueba Form = new FormPrueba())
            {
                Form.Show();
                ComboBox Tablas = (ComboBox)Form.Controls.Find("ComboTablas", true)[0];
                ((TabControl)Form.Controls.Find("tabControl1", true)[0]).SelectedIndex = 1;
                ((TabControl)Form.Controls.Find("tabControl1", true)[0]).SelectedIndex = 0;
                // Focus goes to the combo before the table is chosen by SelectedValue.
                Tablas.Focus();
                Tablas.SelectedValue = "ProdTram";
                // The click runs inside Prueba.SinMensajes and writes clase.cla into the "999"
                // folder of the data.
                Prueba.SinMensajes(() => ((Button)Form.Controls.Find("btnClase", true)[0]).PerformClick());
            }
            string Clase = File.ReadAllText(Path.Combine(Datos, "999", "clase.cla"));
            // Each column's declaration, default, TryParse and field-table entry follow its type:
            // Int32, Int64, double or string.
            Assert.Contains("private Int32 ProdEmpresa=0;", Clase);
            Assert.Contains("public double ProdPrecio_", Clase);
            Assert.Contains("ProdCodigo=\"\";", Clase);
            Assert.Contains("Int32.TryParse(Dt.Rows[0][\"ProdEmpresa\"].ToString(),out ProdEmpresa);", Clase);
            Assert.Contains("Int64.TryParse(Dt.Rows[0][\"ProdStock\"].ToString(),out ProdStock);", Clase);
            Assert.Contains("{\"ProdDescrip\",ProdDescrip.ToString(),Sub.CampoTipo(ProdDescrip.GetType().ToString())},", Clase);
            Assert.Contains("Clase.ProdFamilia=  txbox.Text;", Clase);
        }
    }
}
