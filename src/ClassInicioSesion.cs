/*
 * Reads a per-user start-up database in Access format and makes sure its CARPETAS and
 * ULTIMOSINGRESOS tables have the expected columns. It then loads the first CARPETAS row into
 * fields and publishes folders and connection strings into the static ClassParametros. The
 * constructor runs the whole chain: CargaCarpetaUsuario copies the shared ParametrosInicio.mdb
 * into a folder named after the Windows user when needed, and ValidaTablas, ValidaCampos and
 * CreaTablas reconcile the schema before any row is read. Graba writes one setting back and then
 * re-runs CargaClassParametros so the statics follow the new value. Olecone and OleComm are shared
 * by these methods, and each statement opens and closes the connection around itself.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.IO;

namespace Indices_Selbero
{
    class ClassInicioSesion
    {
        /// <summary>
        /// Shared by ValidaTablas, CreaTablas, Graba and UltimosIngresos; CargaDatos replaces both
        /// before first use and points the command at this connection.
        /// </summary>
        OleDbConnection Olecone = new OleDbConnection();
        OleDbCommand OleComm = new OleDbCommand();

        /// <summary>
        /// Jet connection string to the per-user ParametrosInicio.mdb, built in CargaDatos and used
        /// for every read of CARPETAS and ULTIMOSINGRESOS.
        /// </summary>
        private string ConexionInicio;
        /// <summary>
        /// CarpetaAlvevik and CarpetaAccess are both loaded from CARPETADATOS, but only
        /// CarpetaAlvevik has a setter, so after CarpetaAlvevik_ is set the two can differ.
        /// </summary>
        private string CarpetaAlvevik;
        private string CarpetaAccess;
        private string BdPorDefecto;
        private string ConexionPorDefecto;
        private string SqlServidor;
        private string SqlBaseDatos;

        /// <summary>
        /// Values from the first CARPETAS row; the property setters only change memory until Graba
        /// writes the matching column.
        /// </summary>
        private int RutEmpresa;
        private string UltimoFolder;
        private int CodigoCliente;
        private string RazonSocialCliente;
        /// <summary>
        /// Table names checked by ValidaTablas, in this order.
        /// </summary>
        private string[] Tablas;

        public int CodigoCliente_
        {
            get { return CodigoCliente; }
            set { CodigoCliente = value; }
        }

        public string CarpetaAlvevik_
        {
            get { return CarpetaAlvevik; }
            set { CarpetaAlvevik = value; }
        }

        public string CarpetaAccess_
        {
            get { return CarpetaAccess; }
        }

        public string BdPorDefecto_
        {
            get { return BdPorDefecto; }
            set { BdPorDefecto = value; }
        }

        public string ConexionPorDefecto_
        {
            get { return ConexionPorDefecto; }
        }

        public int RutEmpresa_
        {
            get { return RutEmpresa; }
            set { RutEmpresa = value; }
        }



        /// <summary>
        /// Holds CARPETADIALOG from the first ULTIMOSINGRESOS row, or "" when that table has no
        /// rows.
        /// </summary>
        public string UltimoFoleder_
        {
            get { return UltimoFolder; }
            set { UltimoFolder = value; }
        }


        /// <summary>
        /// All file and database work happens here, so a missing template file or an unreachable
        /// database makes construction throw.
        /// </summary>
        public ClassInicioSesion()
        {
            CargaDatos();
        }

        private void CargaDatos()
        {
            Subruti Sub = new Subruti();

            // The drive letter is the first character of the working directory, e.g. "D:\App"
            // gives "D" and the data folder D:\SISCONTA\DATOS; a blank character falls back to
            // "C".
            string Unidad = System.IO.Directory.GetCurrentDirectory().Substring(0, 1);

            if (Unidad.Trim().Length<1)
            {
                Unidad = "C";
            }

            Olecone = new OleDbConnection();
            OleComm = new OleDbCommand("", Olecone);

            // CargaCarpetaUsuario on the next line overwrites this with the per-user folder.
            ClassParametros.CarpetaParametros = Unidad + @":\SISCONTA\DATOS";
            string CarpetaUsuario =CargaCarpetaUsuario() + @"\ParametrosInicio.mdb";



            ConexionInicio = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" +
               CarpetaUsuario;
           
            Olecone.ConnectionString = ConexionInicio;

            Tablas = new string[]{"CARPETAS","ULTIMOSINGRESOS"};

            // Must run before the reads below, because they index columns by name and ValidaTablas
            // creates any missing table or column first.
            ValidaTablas();

            DataTable MyTable = Sub.Tabla("CARPETAS", "", ConexionInicio);
            // The two integer columns go to Sub.LlenaCeroNulo with 0 before the Convert.ToInt32
            // calls below, which throw on the empty string that DBNull.ToString() returns.
            Sub.LlenaCeroNulo(new string[] { "CODIGOEMPRESA", "RUTEMPRESA" }, 0, ref MyTable, false);

            // CARPETAS must hold at least one row; only the first row is read.
            CarpetaAlvevik = MyTable.Rows[0]["CARPETADATOS"].ToString().Trim();

            CarpetaAccess = MyTable.Rows[0]["CARPETADATOS"].ToString().Trim();

            SqlServidor = MyTable.Rows[0]["SQLSERVIDOR"].ToString().Trim();
            SqlBaseDatos = MyTable.Rows[0]["SQLBASEDATOS"].ToString().Trim();

            CodigoCliente = Convert.ToInt32(MyTable.Rows[0]["CODIGOEMPRESA"].ToString());

            RutEmpresa = Convert.ToInt32(MyTable.Rows[0]["RUTEMPRESA"].ToString());
            BdPorDefecto = MyTable.Rows[0]["BDDEFECTO"].ToString().Trim();
            ConexionPorDefecto = MyTable.Rows[0]["CONEXDEFECTO"].ToString().Trim();

            // CargaClassParametros runs only when MAEP_10.DBF exists in the data folder; otherwise
            // ClassParametros keeps only CarpetaParametros from this constructor.
            if (File.Exists(CarpetaAlvevik + @"\MAEP_10.DBF"))
            {
                CargaClassParametros();

                OleComm.Connection = Olecone;
            }
               
            MyTable=new DataTable();
            // UltimoFolder is set after CargaClassParametros has run above, so
            // ClassParametros.CarpetaFolderdialog receives it only on a later call, such as the
            // one in Graba.
            MyTable = Sub.Tabla("ULTIMOSINGRESOS", "", ConexionInicio);
            if (MyTable.Rows.Count > 0)
            {
                UltimoFolder = MyTable.Rows[0]["CARPETADIALOG"].ToString();
            }
            else
            {
                UltimoFolder = "";
            }
        }

        /// <summary>
        /// Builds &lt;drive&gt;:\SISCONTA\DATOS\&lt;UserName&gt;, creates that folder if absent and
        /// copies the shared ParametrosInicio.mdb into it when the copy is absent. For example,
        /// user "ana" on drive C gets C:\SISCONTA\DATOS\ana\ParametrosInicio.mdb.
        /// </summary>
        private string CargaCarpetaUsuario()
        {
            string Unidad = System.IO.Directory.GetCurrentDirectory().Substring(0, 1);
            if (Unidad.Trim().Length < 1)
            {
                Unidad = "C";
            }
            string CarpetaAlvevikDatos = Unidad+ @":\SISCONTA\DATOS";
            string CarpetaUsuario = CarpetaAlvevikDatos + @"\" + Environment.UserName;

            if ((!Directory.Exists(CarpetaUsuario)) || (!File.Exists(CarpetaUsuario + @"\ParametrosInicio.mdb")))
            {
                if (!Directory.Exists(CarpetaUsuario))
                {
                    Directory.CreateDirectory(CarpetaUsuario);
                }
                // File.Copy here does not overwrite, which is fine because this branch runs only
                // when the target file is missing or its folder was just created.
                File.Copy(CarpetaAlvevikDatos + @"\ParametrosInicio.mdb", CarpetaUsuario + @"\ParametrosInicio.mdb");
            }

            // Side effect: from here on, ClassParametros.CarpetaParametros names the per-user
            // folder.
            ClassParametros.CarpetaParametros = CarpetaUsuario;
            return CarpetaUsuario;
        }

        /// <summary>
        /// Publishes the loaded fields into ClassParametros. When the data folder is missing, only
        /// BaseDatosCarpeta and CarpetaSistema are cleared and every other static keeps its earlier
        /// value.
        /// </summary>
        public void CargaClassParametros()
        {
            Subruti Sub=new Subruti();

            ClassParametros.BaseDatosNombre = "BaseDatosSisconta.mdb";

            if (Directory.Exists(CarpetaAlvevik))
            {
                ClassParametros.BaseDatosCarpeta = CarpetaAlvevik;
                // E.g. folder D:\Datos gives Data Source=D:\Datos\BaseDatosSisconta.mdb.
                ClassParametros.BaseDatosConexion = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClassParametros.BaseDatosCarpeta + @"\" + ClassParametros.BaseDatosNombre;

                ClassParametros.ConexionInicio = ConexionInicio;
             
                ClassParametros.ConexionSisconta = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClassParametros.BaseDatosCarpeta + @"\Sisconta.mdb";

                ClassParametros.CodigoCliente = Convert.ToInt32(CodigoCliente.ToString());

                // Server and catalog come from the SQLSERVIDOR and SQLBASEDATOS columns; the
                // string uses SQL Server authentication and a 30-second connection timeout.
                ClassParametros.ConexionSqlServer = @"Data Source=" + SqlServidor +
                ";Initial Catalog=" + SqlBaseDatos +
                ";Integrated Security=false;Connection timeout=30;Trusted_Connection=false;User Id=appuser;Password=YOUR_PASSWORD";

                ClassParametros.CarpetaFolderdialog = UltimoFolder;


                // Jet's dBASE IV driver takes a folder as its data source; here it is a subfolder
                // named by the client code, e.g. D:\Datos and code 12 give D:\Datos\12, while
                // ConexionDbf below uses the data folder itself.
                ClassParametros.ConexionCliente = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" +
                CarpetaAlvevik + @"\" + CodigoCliente.ToString() + ";Extended Properties=dBASE IV";

                ClassParametros.ConexionDbf = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" +
               CarpetaAlvevik + ";Extended Properties=dBASE IV";

                ClassParametros.BaseDatosDefecto = BdPorDefecto.Trim();

                ClassParametros.RutCliente = RutEmpresa;
                ClassParametros.DigCliente = Sub.validarut(RutEmpresa);
                ClassParametros.CarpetaSistema = CarpetaAlvevik;

                // EmRs_ is read only after RecuperaDatos has loaded the company found by EmRut_,
                // and its value is kept both in this instance and in ClassParametros.
                ClassEmpresas Esta = new ClassEmpresas(false);
                Esta.EmRut_ = Convert.ToInt32(RutEmpresa);
                Esta.RecuperaDatos();

                RazonSocialCliente=Esta.EmRs_;
                ClassParametros.RazonSocialCliente = RazonSocialCliente;
            }
            else
            {
                ClassParametros.BaseDatosCarpeta = "";
                ClassParametros.CarpetaSistema = "";
            }

            // The default connection is chosen by exact, case-sensitive match against TipoBd
            // names, e.g. "SqlServer" selects ConexionSqlServer; an empty or unmatched value
            // leaves ConexionDefecto unchanged.
            if (BdPorDefecto.Trim().Length > 0)
            {
                if (BdPorDefecto == TipoBd.Access.ToString())
                {
                    ClassParametros.ConexionDefecto = ClassParametros.ConexionSisconta;
                }
                else if (BdPorDefecto == TipoBd.SqlServer.ToString())
                {

                    ClassParametros.ConexionDefecto = ClassParametros.ConexionSqlServer;
                }
            }
        }

        /// <summary>
        /// Reads the Jet schema for user tables once, then creates each table in Tablas that is
        /// absent and reconciles the columns of each one present.
        /// </summary>
        private void ValidaTablas()
        {
            Olecone.Open();
            DataTable ts = Olecone.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            Olecone.Close();

            for (int i = 0; i < Tablas.Length; i++)
            {
                // DataTable.Select compares strings case-insensitively by default, so a table
                // stored as "carpetas" still counts as present.
                DataRow[] Fila = ts.Select("TABLE_NAME='" + Tablas[i] + "'");

                if (Fila.Length == 0)
                {
                    CreaTablas(Tablas[i], true, "", false);
                }
                else
                {
                    ValidaCampos(Tablas[i]);
                }
            }
        }

        /// <summary>
        /// Two passes per known table: the first drops every column whose name is not in Campos,
        /// and the second adds every expected column that is missing. Any data in dropped columns
        /// is lost. Names other than the two known tables do nothing.
        /// </summary>
        private void ValidaCampos(string Tabla)
        {
            Subruti Sub = new Subruti();
            string[] Campos = new string[0];
            DataTable TGlobal=new DataTable();

            switch (Tabla)
            {
                case "ULTIMOSINGRESOS":
                    Campos = new string[] { "DATOSORIGEN", "CARPETADIALOG" };
                    TGlobal = Sub.Tabla(Tabla, "", ConexionInicio);

                    for (int i = 0; i < TGlobal.Columns.Count; i++)
                    {
                        if (Array.IndexOf(Campos, TGlobal.Columns[i].ColumnName) < 0)
                        {
                            // A column dropped here stays in TGlobal, but the add pass below only
                            // looks up names from Campos, so it is not affected.
                            CreaTablas(Tabla, false, TGlobal.Columns[i].ColumnName, false);
                        }
                    }

                    for (int i = 0; i < Campos.Length; i++)
                    {
                        if (TGlobal.Columns.IndexOf(Campos[i]) < 0)
                        {
                            CreaTablas(Tabla, false, Campos[i], true);
                        }
                    }


                    break;
                case "CARPETAS":
                    Campos = new string[] { "CARPETADATOS", "BASEDATOS", "CONEXION", "DATOSORIGEN", "RUTEMPRESA", "CODIGOEMPRESA", "SQLSERVIDOR", "SQLBASEDATOS", "BDDEFECTO", "CONEXDEFECTO" };
                    TGlobal = Sub.Tabla(Tabla, "", ConexionInicio);

                    for (int i = 0; i < TGlobal.Columns.Count; i++)
                    {
                        if (Array.IndexOf(Campos, TGlobal.Columns[i].ColumnName) < 0)
                        {
                            CreaTablas(Tabla, false, TGlobal.Columns[i].ColumnName, false);
                        }
                    }

                    for (int i = 0; i < Campos.Length; i++)
                    {
                        if (TGlobal.Columns.IndexOf(Campos[i]) < 0)
                        {
                            CreaTablas(Tabla, false, Campos[i], true);                           
                        }
                    }
                                        
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// With CrearTabla set, issues CREATE TABLE with the full column list and ignores Campo.
        /// Otherwise Agrega chooses between ADD Campo with its type and DROP Campo. An unknown
        /// table name builds no command and nothing runs.
        /// </summary>
        private void CreaTablas(string Tabla, bool CrearTabla, string Campo, bool Agrega)
        {
            StringBuilder Comado = new StringBuilder();

            switch (Tabla)
            {
                case "ULTIMOSINGRESOS":

                    if(CrearTabla)
                    {
                        Comado.Append("CREATE TABLE " + Tabla + " (");
                        Comado.Append("DATOSORIGEN CHAR(200),");
                        Comado.Append("CARPETADIALOG CHAR(200))");
                    }
                    else
                    {
                        if (Agrega)
                        {
                            Comado.Append("ALTER TABLE  " + Tabla);
                            Comado.Append(" ADD " + Campo + " CHAR(200)");
                        }
                        else
                        {
                            Comado.Append("ALTER TABLE  " + Tabla);
                            Comado.Append(" DROP " + Campo);
                        }
                    }

                    break;
                case "CARPETAS":

                    if (CrearTabla)
                    {
                        // The same columns that ValidaCampos expects.
                        Comado.Append("CREATE TABLE " + Tabla + " (");
                        Comado.Append("CARPETADATOS CHAR(200),");
                        Comado.Append("BASEDATOS CHAR(200),");
                        Comado.Append("CONEXION CHAR(200),");
                        Comado.Append("DATOSORIGEN CHAR(200),");
                        Comado.Append("RUTEMPRESA INTEGER,");
                        Comado.Append("CODIGOEMPRESA INTEGER,");
                        Comado.Append("SQLSERVIDOR CHAR(200),");
                        Comado.Append("SQLBASEDATOS CHAR(200),");
                        Comado.Append("BDDEFECTO  CHAR(200),");
                        Comado.Append("CONEXDEFECTO  CHAR(200))");
                    }
                    else
                    {
                        if (Agrega)
                        {
                            Comado.Append("ALTER TABLE  " + Tabla);
                            Comado.Append(" ADD " + Campo);

                            // The column type is picked by name; a name not listed here gets an
                            // ADD with no type appended.
                            switch (Campo)
                            {
                                case "CARPETADATOS":
                                case "BASEDATOS":
                                case "CONEXION":
                                case "DATOSORIGEN":
                                case "SQLSERVIDOR":
                                case "BDDEFECTO":
                                case "CONEXDEFECTO":
                                case "SQLBASEDATOS":
                                    Comado.Append(" CHAR(200)");
                                    break;
                                case "RUTEMPRESA":
                                case "CODIGOEMPRESA":
                                    Comado.Append(" INTEGER");
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            Comado.Append("ALTER TABLE  " + Tabla);
                            Comado.Append(" DROP " + Campo);
                        }
                    }
                    break;
                default:
                    break;
            }

            // A failure is shown with its SQL and start-up goes on; the connection is closed after
            // the try block in both cases.
            if (Comado.ToString().Trim().Length > 0)
            {
                Olecone.Open();

                try
                {
                    OleComm.CommandText = Comado.ToString();
                    OleComm.ExecuteNonQuery();
                }
                catch (Exception Ex)
                {
                    MessageBox.Show(Ex.Message + " " + Comado.ToString());
                }

                Olecone.Close();
            }
        }

        /// <summary>
        /// graba los datos de la tabla de configuracion
        /// </summary>
        public bool Graba(string Cual)
        {
            // Cual picks the column. Text values go through a positional ? parameter, while the
            // two integers are written into the SQL. The UPDATE has no WHERE, so every CARPETAS
            // row gets the value. An unknown Cual runs nothing but still refreshes ClassParametros
            // and returns true.
            bool Si = true;
            StringBuilder Sql = new StringBuilder();
            string Valor = null;

            switch (Cual)
            {
                case "CARPETADATOS":
                    Sql.Append("UPDATE CARPETAS SET CARPETADATOS=?");
                    Valor = CarpetaAlvevik;

                    break;
                case "DATOSORIGEN":
                    Sql.Append("UPDATE CARPETAS SET DATOSORIGEN=?");
                    Valor = CarpetaAlvevik;
                    // Saving DATOSORIGEN also records the folder in ULTIMOSINGRESOS, before the
                    // update below runs.
                    UltimosIngresos();
                    break;
                case "RUTEMPRESA":
                    Sql.Append("UPDATE CARPETAS SET RUTEMPRESA=" + RutEmpresa);

                    break;
                case "CODIGOEMPRESA":
                    Sql.Append("UPDATE CARPETAS SET CODIGOEMPRESA=" + CodigoCliente);

                    break;
                case "BDDEFECTO":
                    Sql.Append("UPDATE CARPETAS SET BDDEFECTO=?");
                    Valor = BdPorDefecto;
                    break;
                default:
                    break;
            }

            if(Sql.ToString().Trim().Length>0)
            {
                OleComm.CommandText = Sql.ToString();
                // OleComm is shared, so parameters are cleared before and after each use; OLE DB
                // binds ? by position, so the name "@Valor" has no effect.
                OleComm.Parameters.Clear();
                if (Valor != null)
                {
                    OleComm.Parameters.AddWithValue("@Valor", Valor);
                }

                Olecone.Open();

                try
                {
                    OleComm.ExecuteNonQuery();
                }
                catch
                {
                    // False is returned only when ExecuteNonQuery throws; opening the connection
                    // is outside the try and can still throw.
                    Si = false;
                }
                Olecone.Close();
                OleComm.Parameters.Clear();
            }

            // Runs even after a failed update, so ClassParametros always reflects the in-memory
            // fields.
            CargaClassParametros();
            return Si;
        }

        private void UltimosIngresos()
        {
            Subruti Sub=new Subruti();
            // Doubling quotes keeps the literal valid, e.g. O'Hara becomes O''Hara; a null folder
            // gives the filter DATOSORIGEN='' and inserts DBNull.
            string CarpetaTexto = CarpetaAlvevik == null ? null : CarpetaAlvevik.Replace("'", "''");
            DataTable MyTable = Sub.Tabla("ULTIMOSINGRESOS", " WHERE DATOSORIGEN='" + CarpetaTexto + "'", ConexionInicio);

            // A row is added only when no row already has this DATOSORIGEN, so repeated saves of
            // the same folder add nothing; insert errors are ignored.
            if(MyTable.Rows.Count==0)
            {
                OleComm.CommandText = "INSERT INTO ULTIMOSINGRESOS (DATOSORIGEN) VALUES(?)";
                OleComm.Parameters.Clear();
                OleComm.Parameters.AddWithValue("@DatosOrigen", (object)CarpetaAlvevik ?? DBNull.Value);
                
                Olecone.Open();
                try
                {
                    OleComm.ExecuteNonQuery();
                }
                catch
                {

                }
                Olecone.Close();
                OleComm.Parameters.Clear();
            }
        }

        /// <summary>
        /// revisa la tabla CARPETAS de los parametros de inicio y si faltan campos los crea
        /// </summary>
        public void RevisaBaseDatosConfiguracion()
        {
            // Works on the shared <drive>:\SISCONTA\DATOS\ParametrosInicio.mdb rather than the
            // per-user copy, and does not depend on any field of this instance.
            string Unidad = System.IO.Directory.GetCurrentDirectory().Substring(0, 1);
            if (Unidad.Trim().Length < 1)
            {
                Unidad = "C";
            }
            OleDbDataAdapter MyAdapt = new OleDbDataAdapter("SELECT * FROM CARPETAS",
                 @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Unidad + @":\SISCONTA\DATOS\ParametrosInicio.mdb");

            DataTable TGlobal = new DataTable();
            MyAdapt.Fill(TGlobal);

            OleDbConnection MyCon =
                new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Unidad + @":\SISCONTA\DATOS\ParametrosInicio.mdb");

            OleDbCommand MyComm = new OleDbCommand("", MyCon);

            StringBuilder Comado;

            // Only SQLSERVIDOR is tested, and SQLBASEDATOS is added together with it; both use
            // LONGCHAR, unlike the CHAR(200) that CreaTablas uses.
            if (TGlobal.Columns.IndexOf("SQLSERVIDOR") < 0)
            {
                Comado=new StringBuilder("ALTER TABLE CARPETAS");
                Comado.Append(" ADD COLUMN SQLSERVIDOR LONGCHAR,");
                Comado.Append(" SQLBASEDATOS LONGCHAR");

                MyComm.CommandText = Comado.ToString();

                MyCon.Open();
                try
                {
                    MyComm.ExecuteNonQuery();
                }
                catch (Exception Ex)
                {
                    MessageBox.Show(Ex.Message);
                }
                MyCon.Close();
            }

            if (TGlobal.Columns.IndexOf("BDDEFECTO") < 0)
            {
                Comado = new StringBuilder("ALTER TABLE CARPETAS");
                Comado.Append(" ADD COLUMN BDDEFECTO LONGCHAR");

                MyCon.Open();
                try
                {
                    MyComm.CommandText = Comado.ToString();
                    MyComm.ExecuteNonQuery();
                }
                catch (Exception Ex)
                {
                    MessageBox.Show(Ex.Message);
                }
                MyCon.Close();
            }
        }

        /// <summary>
        /// Entrega la tabla de enum TipoBd
        /// </summary>
        public DataTable TablaBdDefecto()
        {
            // One row per TipoBd name, with COD and DES both set to the name, e.g. ("Access",
            // "Access"); these are the strings CargaClassParametros matches against BdPorDefecto.
            DataTable Tabla = new DataTable();

            Tabla.Columns.Add("COD", typeof(string));
            Tabla.Columns.Add("DES", typeof(string));

            string[] Valor = Enum.GetNames(typeof(TipoBd));

            for (int i = 0; i < Valor.Length; i++)
            {
                Tabla.Rows.Add(Valor[i], Valor[i]);
            }

            return Tabla;
        }

        /// <summary>
        /// revisa que existan las tablas y si faltan campos los crea
        /// </summary>
        /// <param name="Arch">nombres de las tablas a revisar</param>
        public void RevisaTablas(string[] Arch)
        {
            // Uses ClassParametros.ConexionSisconta, so CargaClassParametros must have run with an
            // existing data folder before this is called.
            OleDbConnection MyCon = new OleDbConnection(ClassParametros.ConexionSisconta);
            OleDbCommand MyComm = new OleDbCommand("", MyCon);

            MyCon.Open();
            DataTable ts = MyCon.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            MyCon.Close();

            // Vaca marks whether a statement is to run for the current name, and it is reset for
            // each one.
            bool Vaca = true;
            ClassBaseDatos ClBd = new ClassBaseDatos();
            StringBuilder Comado = new StringBuilder();

            for (int i = 0; i < Arch.Length; i++)
            {
                Vaca = true;
                DataRow[] Fila = ts.Select("TABLE_NAME='" + Arch[i] + "'");
                Comado = new StringBuilder();

                // A missing table gets the statement from DevuelveStringTabla(name, false, false);
                // an existing table with missing columns gets it with the last argument true.
                // Otherwise the table is skipped.
                if (Fila.Length == 0)
                {
                    Comado.Append(ClBd.DevuelveStringTabla(Arch[i], false, false));
                }
                else
                {
                    if (ClBd.SiFaltanCampos(Arch[i]))
                    {
                        Comado.Append(ClBd.DevuelveStringTabla(Arch[i], false, true));
                    }
                    else
                        Vaca = false;
                }

                if (Vaca)
                {
                    MyComm.CommandText = Comado.ToString();
                    MyCon.Open();
                    try
                    {
                        MyComm.ExecuteNonQuery();
                    }
                    catch (Exception Ex)
                    {
                        MessageBox.Show(Ex.Message + " " + Comado.ToString());
                    }
                    MyCon.Close();
                }
            }
        }
    }// fin class ClassInicioSesion

}
