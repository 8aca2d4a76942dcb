// Stand-in for System.Data.OleDb.OleDbConnection (Jet/ACE OLE DB providers are Windows parts, and Mono's OleDb
// throws NotImplementedException). The connection string decides the store:
//   - a Jet database (Data Source=...mdb): an SQLite database file at that path (Mono.Data.Sqlite); a missing
//     file is an error, as with Jet;
//   - Extended Properties=dBASE IV with a folder: each NAME.DBF of the folder is table NAME, read only, loaded
//     into an in-memory SQLite database when a statement names it;
//   - Extended Properties=Excel with a workbook: each sheet is table "Sheet$" (first row = column names), read
//     with ExcelDataReader into an in-memory SQLite database.
// Only the members that the program calls.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        private enum Almacen { Jet, Dbase, Excel }

        private Almacen Tipo;
        private string Origen = "";
        private SqliteConnection Sqlite;
        private readonly HashSet<string> Cargadas = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public string ConnectionString { get; set; }

        public OleDbConnection() { ConnectionString = ""; }

        public OleDbConnection(string ConnectionString) { this.ConnectionString = ConnectionString ?? ""; }

        internal bool Abierta { get { return Sqlite != null; } }

        internal SqliteConnection Base { get { return Sqlite; } }

        public void Open()
        {
            if (Sqlite != null) throw new InvalidOperationException("The connection is already open.");
            Dictionary<string, string> Partes = Analiza(ConnectionString);
            string Propiedades;
            Partes.TryGetValue("extended properties", out Propiedades);
            Partes.TryGetValue("data source", out Origen);
            Origen = (Origen ?? "").Replace('\\', '/');
            Propiedades = Propiedades ?? "";
            if (Propiedades.IndexOf("dbase", StringComparison.OrdinalIgnoreCase) >= 0) Tipo = Almacen.Dbase;
            else if (Propiedades.IndexOf("excel", StringComparison.OrdinalIgnoreCase) >= 0) Tipo = Almacen.Excel;
            else Tipo = Almacen.Jet;

            JetSql.RegistraFunciones();
            Cargadas.Clear();
            if (Tipo == Almacen.Jet)
            {
                if (!File.Exists(Origen)) throw new InvalidOperationException("Could not find file '" + Origen + "'.");
                Sqlite = new SqliteConnection("Data Source=" + Origen);
                Sqlite.Open();
            }
            else
            {
                if (Tipo == Almacen.Dbase ? !Directory.Exists(Origen) : !File.Exists(Origen))
                    throw new InvalidOperationException("'" + Origen + "' is not a valid path.");
                Sqlite = new SqliteConnection("Data Source=:memory:");
                Sqlite.Open();
                if (Tipo == Almacen.Excel)
                {
                    try { LibroExcel.Carga(Origen, Sqlite); }
                    catch { Close(); throw; }
                }
            }
        }

        public void Close()
        {
            if (Sqlite != null) Sqlite.Close();
            Sqlite = null;
        }

        public OleDbTransaction BeginTransaction()
        {
            if (Sqlite == null) throw new InvalidOperationException("BeginTransaction requires an open connection.");
            return new OleDbTransaction(Sqlite.BeginTransaction());
        }

        /// <summary>Only OleDbSchemaGuid.Tables: one row a user table, with TABLE_NAME and TABLE_TYPE, sorted by name.</summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            if (Sqlite == null) throw new InvalidOperationException("The connection is not open.");
            if (schema != OleDbSchemaGuid.Tables) throw new ArgumentException("Only OleDbSchemaGuid.Tables is available.");
            DataTable Dt = new DataTable("Tables");
            Dt.Columns.Add("TABLE_CATALOG", typeof(string));
            Dt.Columns.Add("TABLE_SCHEMA", typeof(string));
            Dt.Columns.Add("TABLE_NAME", typeof(string));
            Dt.Columns.Add("TABLE_TYPE", typeof(string));
            using (SqliteCommand Cmd = new SqliteCommand("SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite_%' ORDER BY name COLLATE NOCASE", Sqlite))
            using (SqliteDataReader Lector = Cmd.ExecuteReader())
                while (Lector.Read()) Dt.Rows.Add(null, null, Lector.GetString(0), "TABLE");
            return Dt;
        }

        /// <summary>A dBase folder loads the DBF files that the statement names before it runs.</summary>
        internal void Prepara(string Sql)
        {
            if (Tipo != Almacen.Dbase) return;
            foreach (string Archivo in Directory.GetFiles(Origen))
            {
                if (!Path.GetExtension(Archivo).Equals(".dbf", StringComparison.OrdinalIgnoreCase)) continue;
                string Nombre = Path.GetFileNameWithoutExtension(Archivo);
                if (Cargadas.Contains(Nombre)) continue;
                if (Regex.IsMatch(Sql, @"(?<![\w$])\[?" + Regex.Escape(Nombre) + @"\]?(?![\w$])", RegexOptions.IgnoreCase))
                {
                    ArchivoDbf.Carga(Archivo, Nombre, Sqlite);
                    Cargadas.Add(Nombre);
                }
            }
        }

        /// <summary>key=value pairs separated by ';', values may be quoted.</summary>
        private static Dictionary<string, string> Analiza(string Cadena)
        {
            Dictionary<string, string> Partes = new Dictionary<string, string>();
            List<string> Trozos = new List<string>();
            System.Text.StringBuilder Actual = new System.Text.StringBuilder();
            char Comilla = '\0';
            foreach (char C in Cadena)
            {
                if (Comilla != '\0') { if (C == Comilla) Comilla = '\0'; else Actual.Append(C); }
                else if (C == '"' || C == '\'') Comilla = C;
                else if (C == ';') { Trozos.Add(Actual.ToString()); Actual.Clear(); }
                else Actual.Append(C);
            }
            Trozos.Add(Actual.ToString());
            foreach (string Trozo in Trozos)
            {
                int Igual = Trozo.IndexOf('=');
                if (Igual > 0) Partes[Trozo.Substring(0, Igual).Trim().ToLowerInvariant()] = Trozo.Substring(Igual + 1).Trim();
            }
            return Partes;
        }
    }
}
