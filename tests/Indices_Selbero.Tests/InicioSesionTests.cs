using System;
using System.Data;
using System.IO;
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
            string Datos = Prueba.NuevaBase();
            ClassBaseDatos Bd = new ClassBaseDatos();
            Bd.ValidaBd(Tablas.Empresas.ToString());
            Bd.Graba(Bd.SqlGraba("Empresas", new string[,] { { "EmRut", "76543210", "Numero" }, { "EmNombreRs", "EMPRESA PRUEBA", "Caracter" }, { "EmApPaterno", "", "Caracter" }, { "EmpMaterno", "", "Caracter" } }, "INSERT", "", false));
            Prueba.Dbf(Path.Combine(Datos, "MAEP_10.DBF"), new[] { "MAEPRUT N 9" }, new object[] { 76543210 });

            // La copia de ParametrosInicio.mdb del usuario, con una fila de CARPETAS que apunta a Datos; la que había se repone al final.
            string Usuario = @"/:\SISCONTA\DATOS\" + Environment.UserName;
            string Parametros = Usuario + @"\ParametrosInicio.mdb";
            byte[] Anterior = File.Exists(Parametros) ? File.ReadAllBytes(Parametros) : null;
            Directory.CreateDirectory(Usuario);
            try
            {
                File.WriteAllBytes(Parametros, new byte[0]);
                ClassParametros.ConexionDefecto = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Parametros;
                Bd.Graba("CREATE TABLE CARPETAS (CARPETADATOS CHAR(200), BASEDATOS CHAR(200), CONEXION CHAR(200), DATOSORIGEN CHAR(200), RUTEMPRESA INTEGER, CODIGOEMPRESA INTEGER, SQLSERVIDOR CHAR(200), SQLBASEDATOS CHAR(200), BDDEFECTO CHAR(200), CONEXDEFECTO CHAR(200))");
                Bd.Graba(Bd.SqlGraba("CARPETAS", new string[,] { { "CARPETADATOS", Datos, "Caracter" }, { "RUTEMPRESA", "76543210", "Numero" }, { "CODIGOEMPRESA", "7", "Numero" }, { "BDDEFECTO", "Access", "Caracter" } }, "INSERT", "", false));
                ClassParametros.BaseDatosDefecto = ClassParametros.ConexionSisconta = ClassParametros.CarpetaSistema = null;

                new ClassInicioSesion();
            }
            finally
            {
                if (Anterior != null) File.WriteAllBytes(Parametros, Anterior); else File.Delete(Parametros);
            }

            Assert.Equal(Datos, ClassParametros.CarpetaSistema);
            Assert.Equal("Access", ClassParametros.BaseDatosDefecto);
            Assert.EndsWith(Datos + @"\Sisconta.mdb", ClassParametros.ConexionSisconta);
            Assert.Equal(ClassParametros.ConexionSisconta, ClassParametros.ConexionDefecto);
            Assert.Equal(76543210, ClassParametros.RutCliente);
            Assert.Equal("3", ClassParametros.DigCliente);
            Assert.Equal(7, ClassParametros.CodigoCliente);
            Assert.Equal("EMPRESA PRUEBA", ClassParametros.RazonSocialCliente);
        }

        [Fact]
        public void FormPruebaEscribeLaClaseDeUnaTabla()
        {
            string Datos = Prueba.NuevaBase();
            using (FormPrueba Form = new FormPrueba())
            {
                Form.Show();
                ComboBox Tablas = (ComboBox)Form.Controls.Find("ComboTablas", true)[0];
                ((TabControl)Form.Controls.Find("tabControl1", true)[0]).SelectedIndex = 1;
                ((TabControl)Form.Controls.Find("tabControl1", true)[0]).SelectedIndex = 0;
                Tablas.Focus();
                Tablas.SelectedValue = "ProdTram";
                Prueba.SinMensajes(() => ((Button)Form.Controls.Find("btnClase", true)[0]).PerformClick());
            }
            string Clase = File.ReadAllText(Path.Combine(Datos, "999", "clase.cla"));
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
