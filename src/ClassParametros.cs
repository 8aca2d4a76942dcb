/*
 * Holds process-wide static settings shared across the program, with no logic of its own.
 * ClassInicioSesion fills the folders, connection strings and client identity fields here. Any
 * value is whatever its last writer stored, and fields without an initializer start at their
 * default until written.
 */
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace Indices_Selbero
{
    public static class ClassParametros
    {
        /// <summary>
        /// Copied from ClassInicioSesion by CargaClassParametros.
        /// </summary>
        public static string ConexionInicio;

        public static string BaseDatosDefecto;
        /// <summary>
        /// Set to ConexionSisconta or ConexionSqlServer according to the TipoBd name stored as the
        /// default database.
        /// </summary>
        public static string ConexionDefecto;

        public static string ClienteAlvevik;
        public static int RutCliente;
        public static string DigCliente;
        public static string RazonSocialCliente;
        public static int CodigoCliente;
      
        public static string CarpetaSistema;

        public static string ConexionDbf;
        public static string ConexionCliente;

        public static string ConexionOdbcDbf;
        public static string ConexionOdbc1;

        public static string ConexionSisconta;
        public static string ConexionSqlServer;
        
        /// <summary>
        /// After ClassInicioSesion is constructed this names the per-user folder, not the shared
        /// data folder.
        /// </summary>
        public static string CarpetaParametros;

        public static int AnoTrabajo;

        
        public static string BaseDatosConexion;
        public static string BaseDatosNombre;
        public static string BaseDatosCarpeta;


        public static string[] DatosCtaCte;
        public static string[] DatosDoctosPend;
        public static string[] DatosLibroMayor;
        public static string[] DatosBcePorMes;
        public static string[] InformeFinanzas;
        public static string[] DatosLibroBanco;
        public static string[][] DatosComprobante;
        public static string[] FacturaCompra;
        public static string[] FacturaVentas;
        public static string CarpetaFolderdialog;
        public static string[] Novedades;
        public static string[] NovedadUltima;
        public static string Milra;
        public static string Usuario;
        public static bool Autorizado;
        public static string AlvevikCarpeta;
        public static string AlvevikConexion;
        public static string TipoAyuda;
        public static System.Windows.Forms.TreeNode NodeSueldos;
        public static string[] DocumentosCVta;
        public static string Mensaje;
        public static StringBuilder Msje;
        public static int[] MesAñoEmpresa;
        public static string ConexTsTore;
        public static bool SiError;
        public static bool AlgunosClientes = false;
        public static bool ConUsuario = false;


        /// <summary>
        /// DtClass and Regis are allocated when the type initializes, and Regis has two slots; the
        /// other reference fields stay null until assigned.
        /// </summary>
        public static DataTable DtClass = new DataTable();
        public static DataTable EsquemaRta;
        public static DataTable DatosEmpresa;
        public static int[] Regis=new int[2];
        public static bool ClienteActivo = false;
    }
}
