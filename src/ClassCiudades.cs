/*
 * Reads, saves and deletes rows in three tables, Region, Ciudad and Comuna, where each Ciudad row
 * also stores a Region code and each Comuna row also stores a Ciudad code. The level being worked
 * on is picked by the Tabla field, and every read, save and delete switches on it to choose the
 * key column and the code and name fields. A save runs ExisteRegistro first, which leaves the
 * INSERT or UPDATE mode in InsUpd and the key condition in Were for the statement that Graba
 * builds next. Other methods fill combo boxes for a level, list the communes under a region,
 * follow a commune up to its region, and import all three levels from a spreadsheet.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Data.SqlClient;


namespace Indices_Selbero
{
    public class ClassCiudades

    {
        

        /// <summary>
        /// Code and name pairs for the three levels. A Ciudad save also writes CiuRegCodigo as the
        /// parent code, and a Comuna save also writes CiuCiuCodigo.
        /// </summary>
        private string CiuRegCodigo;

        private string CiuRegNombre;

        private string CiuCiuCodigo;

        /// <summary>
        /// CiuCiuNombre and CiuComNombre start empty, so ISqlStr can call GetType on them before
        /// they are set. The code fields and CiuRegNombre start null and must be assigned before a
        /// save of their level.
        /// </summary>
        private string CiuCiuNombre = "";

        private string CiuComCodigo;

        private string CiuComNombre = "";

        /// <summary>
        /// Cached results for each level, filled by DevComunas or Recupera. LlenaClase reads the
        /// first row of the cached table for the current level.
        /// </summary>
        private DataTable CiuCiuTabla;

        private DataTable CiuComTabla;

        private DataTable CiuRegTabla;

        private bool[] HabilitaTextbox;

        /// <summary>
        /// Expected values are "Region", "Ciudad" or "Comuna". Any other value adds no WHERE
        /// condition in ExisteRegistro, Werep or Recupera.
        /// </summary>
        private string Tabla;

        /// <summary>
        /// Holds a TipoGrabacion member name. ExisteRegistro sets it to INSERT or UPDATE, and
        /// Elimina sets it to DELETE.
        /// </summary>
        private string InsUpd;

        /// <summary>
        /// A WHERE clause with a leading space. It is empty after ExisteRegistro chooses INSERT,
        /// and Werep fills it for a delete.
        /// </summary>
        private string Were;

        public string C_Were
        {
            get { return Were; }
            set { this.Were = value; }
        }
        public string C_InsUpd
        {
            get { return InsUpd; }
            set { this.InsUpd = value; }
        }
        public string C_Tabla
        {
            get { return Tabla; }
            set { this.Tabla = value; }
        }

        public string C_CiuRegCodigo
        {
            get { return CiuRegCodigo; }
            set { this.CiuRegCodigo = value; }
        }

        public string C_CiuRegNombre
        {
            get { return CiuRegNombre; }
            set { this.CiuRegNombre = value; }
        }
        public string C_CiuCiuCodigo
        {
            get { return CiuCiuCodigo; }
            set { this.CiuCiuCodigo = value; }
        }

        public string C_CiuCiuNombre
        {
            get { return CiuCiuNombre; }
            set { this.CiuCiuNombre = value; }
        }
        public string C_CiuComCodigo
        {
            get { return CiuComCodigo; }
            set { this.CiuComCodigo = value; }
        }

        public string C_CiuComNombre
        {
            get { return CiuComNombre; }
            set { this.CiuComNombre = value; }
        }

        public DataTable C_CiuCiuTabla
        {
            get { return CiuCiuTabla; }
            set { this.CiuCiuTabla = value; }
        }
        public DataTable C_CiuComTabla
        {
            get { return CiuComTabla; }
            set { this.CiuComTabla = value; }
        }
        public DataTable C_CiuRegTabla
        {
            get { return CiuRegTabla; }
            set { this.CiuRegTabla = value; }
        }
        public bool[] C_HabilitaTextbox
        {
            get { return HabilitaTextbox; }
            set { this.HabilitaTextbox = value; }
        }

        public ClassCiudades()
        {
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL or DataTable.Select
        /// literal, so a'b becomes a''b. A null value becomes an empty string.
        /// </summary>
        private static string Escapa(string Valor)
        {
            return Valor == null ? "" : Valor.Replace("'", "''");
        }

        /// <summary>
        /// Returns three flags. "Region" sets the first two, "Ciudad" sets only the first, and any
        /// other value, "Comuna" included, leaves all three false.
        /// </summary>
        public bool[] HabilitaCampos(string Cual, bool LecturaEscritura)
        {
            bool[] Vector = new bool[3];
            switch (Cual)
            {
                case "Region":
                    Vector[0] = true;
                    Vector[1] = true;
                    break;
                case "Ciudad":
                    Vector[0] = true;
                    break;
                default:
                    break;
            }
            return Vector;
        }
        /// <summary>
        /// Selects the key column and Nombre for the level named by Cual, sorted by Nombre. The
        /// result is stored in the matching table property and also returned.
        /// </summary>
        public DataTable DevComunas(string Cual, string Filtro)
        {
            StringBuilder Sql = new StringBuilder("SELECT ");
            ClassBaseDatos Bd = new ClassBaseDatos();
            DataTable Temporal;
            switch (Cual)
            {
                case "Region":
                    Sql.Append("Region,Nombre FROM Region ");
                    break;
                case "Ciudad":
                    Sql.Append("Ciudad,Nombre FROM Ciudad ");
                    break;
                case "Comuna":
                    Sql.Append("Comuna,Nombre FROM Comuna ");
                    break;
            }
            // Filtro is appended as given, so it must already be a complete clause, for example "
            // WHERE Region='05'". A null Filtro throws at Trim.
            if (Filtro.Trim().Length > 0)
            {
                Sql.Append(Filtro + " ");
            }
            Sql.Append(" ORDER BY Nombre");
            Temporal = Bd.TablaConFiltro(Cual, Sql.ToString());
            switch (Cual)
            {
                case "Region":
                    C_CiuRegTabla = Temporal;
                    break;
                case "Ciudad":
                    C_CiuCiuTabla = Temporal;
                    break;
                case "Comuna":
                    C_CiuComTabla = Temporal;
                    break;
            }
            return Temporal;
        }

        /// <summary>
        /// Counts rows whose key column equals the current level's code. If there are none, the
        /// mode is INSERT and Were is empty. Otherwise the mode is UPDATE and Were holds the same
        /// key condition. Graba ignores the returned string and relies only on the InsUpd and Were
        /// it sets.
        /// </summary>
        private string ExisteRegistro()
        {
            bool SiExiste = false;
            ClassBaseDatos Bd = new ClassBaseDatos();
            // Tabla must be set first, because a null Tabla throws at ToString.
            StringBuilder Sql = new StringBuilder("SELECT COUNT(*) FROM " + Tabla.ToString());
            switch (Tabla)
            {
                case "Ciudad":
                    Sql.Append(" WHERE Ciudad='" + Escapa(CiuCiuCodigo) + "'");
                    break;
                case "Region":
                    Sql.Append(" WHERE Region='" + Escapa(CiuRegCodigo) + "'");
                    break;
                case "Comuna":
                    Sql.Append(" WHERE Comuna='" + Escapa(CiuComCodigo) + "'");
                    break;
                default:
                    break;
            }
            SiExiste = Bd.ExisteRegistro(Sql.ToString());
            if (!SiExiste)
            {
                InsUpd = TipoGrabacion.INSERT.ToString();
                Were = "";
            }
            else
            {
                InsUpd = TipoGrabacion.UPDATE.ToString();
                switch (Tabla)
                {
                    case "Ciudad":
                        Were = " WHERE Ciudad='" + Escapa(CiuCiuCodigo) + "'";
                        break;
                    case "Region":
                        Were = " WHERE Region='" + Escapa(CiuRegCodigo) + "'";
                        break;
                    case "Comuna":
                        Were = " WHERE Comuna='" + Escapa(CiuComCodigo) + "'";
                        break;
                    default: break;
                }
            }
            return InsUpd;
        }

        public bool Graba()
        {
            bool Retorno = true;
            // This call must come before SqlGraba, because the InsUpd and Were passed below come
            // from it. A code that already exists therefore produces an UPDATE instead of a second
            // INSERT.
            ExisteRegistro();
            ClassBaseDatos Bd = new ClassBaseDatos();
            StringBuilder SentenciaNueva = new StringBuilder(Bd.SqlGraba(Tabla,ISqlStr(Tabla), InsUpd, Were, false));
            Retorno = Bd.Graba(SentenciaNueva.ToString());
            return Retorno;
        }

        /// <summary>
        /// Builds one row per column: column name, value, and the type text from CampoTipo for that
        /// value. For Ciudad the third row is the parent Region code, and for Comuna it is the
        /// parent Ciudad code. An unknown Cual returns an empty 1 by 0 array. A null value throws
        /// at GetType.
        /// </summary>
        private string[,] ISqlStr(string Cual)
        {
            string[,] Vector = new string[1, 0];
            Subruti Sbr = new Subruti();
            switch (Cual)
            {
                case "Region":
                    Vector = new string[2, 3];
                    Vector[0, 0] = "Region"; Vector[0, 1] = CiuRegCodigo; Vector[0, 2] = Sbr.CampoTipo(CiuRegCodigo.GetType().ToString());
                    Vector[1, 0] = "Nombre"; Vector[1, 1] = CiuRegNombre; Vector[1, 2] = Sbr.CampoTipo(CiuRegNombre.GetType().ToString());
                    break;
                case "Ciudad":
                    Vector = new string[3, 3];
                    Vector[0, 0] = "Ciudad"; Vector[0, 1] = CiuCiuCodigo; Vector[0, 2] = Sbr.CampoTipo(CiuCiuCodigo.GetType().ToString());
                    Vector[1, 0] = "Nombre"; Vector[1, 1] = CiuCiuNombre; Vector[1, 2] = Sbr.CampoTipo(CiuCiuNombre.GetType().ToString());
                    Vector[2, 0] = "Region"; Vector[2, 1] = CiuRegCodigo; Vector[2, 2] = Sbr.CampoTipo(CiuRegCodigo.GetType().ToString());
                    break;
                case "Comuna":
                    Vector = new string[3, 3];
                    Vector[0, 0] = "Comuna"; Vector[0, 1] = CiuComCodigo; Vector[0, 2] = Sbr.CampoTipo(CiuComCodigo.GetType().ToString());
                    Vector[1, 0] = "Nombre"; Vector[1, 1] = CiuComNombre; Vector[1, 2] = Sbr.CampoTipo(CiuComNombre.GetType().ToString());
                    Vector[2, 0] = "Ciudad"; Vector[2, 1] = CiuCiuCodigo; Vector[2, 2] = Sbr.CampoTipo(CiuCiuCodigo.GetType().ToString());
                    break;
                default: break;
            }
            return Vector;
        }
        /// <summary>
        /// Copies Nombre from the first row of the current level's cached table into its name
        /// field. If that table is empty, the name keeps its earlier value. The table must already
        /// be set, which Recupera does just before calling this.
        /// </summary>
        private void LlenaClase()
        {
            switch (Tabla)
            {
                case "Ciudad":
                    if (CiuCiuTabla.Rows.Count > 0)
                    {
                        CiuCiuNombre = C_CiuCiuTabla.Rows[0]["Nombre"].ToString();
                    }
                    break;
                case "Region":
                    if (CiuRegTabla.Rows.Count > 0)
                    {
                        CiuRegNombre = C_CiuRegTabla.Rows[0]["Nombre"].ToString();
                    }
                    break;
                case "Comuna":
                    if (CiuComTabla.Rows.Count > 0)
                    {
                        CiuComNombre = CiuComTabla.Rows[0]["Nombre"].ToString();
                    }
                    break;
                default: break;
            }
        }
        /// <summary>
        /// The parameter hides the Tabla field and is placed into the SQL as given. The result is
        /// the whole table sorted by Nombre.
        /// </summary>
        public DataTable RecuperaTabla(string Tabla)
        {
            ClassBaseDatos Bd = new ClassBaseDatos();
            StringBuilder Sql = new StringBuilder(" Select * from " + Tabla + " order by Nombre  ");
            DataTable Tbl = Bd.TablaConFiltro(Sql, "");
            return Tbl;
        }
        /// <summary>
        /// Builds the same key condition that ExisteRegistro uses for an update, with a lowercase "
        /// where " prefix. An unknown Tabla leaves only " where ".
        /// </summary>
        private void Werep()
        {
            StringBuilder Sql = new StringBuilder(" where ");
            switch (Tabla)
            {
                case "Ciudad":
                    Sql.Append(" Ciudad='" + Escapa(CiuCiuCodigo) + "'");
                    break;
                case "Region":
                    Sql.Append(" Region='" + Escapa(CiuRegCodigo) + "'");
                    break;
                case "Comuna":
                    Sql.Append(" Comuna='" + Escapa(CiuComCodigo) + "'");
                    break;
            }
            Were = Sql.ToString();
        }
        /// <summary>
        /// Loads the rows whose key equals the current level's code, caches them, and then sets the
        /// level's name from the first row. Tabla and the matching code must be set first.
        /// </summary>
        public void Recupera()
        {
            ClassBaseDatos Bd = new ClassBaseDatos();
            StringBuilder Sql = new StringBuilder(" Select * from " + Tabla + " where ");
            DataTable Tbl = new DataTable();
            switch (Tabla)
            {
                case "Ciudad":
                    Sql.Append(" Ciudad='" + Escapa(CiuCiuCodigo) + "'");
                    break;
                case "Region":
                    Sql.Append(" Region='" + Escapa(CiuRegCodigo) + "'");
                    break;
                case "Comuna":
                    Sql.Append(" Comuna='" + Escapa(CiuComCodigo) + "'");
                    break;
            }
            Tbl = Bd.TablaConFiltro(Sql, "");
            switch (Tabla)
            {
                case "Ciudad":
                    CiuCiuTabla = Tbl;
                    break;
                case "Region":
                    CiuRegTabla = Tbl;
                    break;
                case "Comuna":
                    CiuComTabla = Tbl;
                    break;
            }
            LlenaClase();
        }

        public void LlenaCombo(ref ComboBox Cmbo, string Tabla, string Filtro)
        {
            string[,] Vector = {{ Tablas.Ciudad.ToString(), "Ciudad", "Nombre","Region"},
                                { Tablas.Comuna.ToString(),"Comuna", "Nombre","Ciudad"},
                                { Tablas.Region.ToString(),"Region","Nombre","",}};
            ClassBaseDatos Bd = new ClassBaseDatos();
            int I = 0;
            for (int J = 0; J < Vector.GetLength(0); J++)
            {
                if (Vector[J, 0] == Tabla)
                {
                    I = J;
                    break;
                }
            }
            StringBuilder Sql = new StringBuilder("SELECT " + Vector[I, 1]);
            // Trimming is written as LTRIM(RTRIM()) for SQL Server and as TRIM otherwise. The
            // trimmed column keeps its name through the alias, so DisplayMember still finds it.
            if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
            {
                Sql.Append("," + "LTRIM(RTRIM(" + Vector[I, 2] + ")) AS " + Vector[I, 2]);
            }
            else
            {
                Sql.Append("," + "TRIM(" + Vector[I, 2] + ") AS " + Vector[I, 2]);
            }
            Sql.Append(" FROM " + Vector[I, 0]);
            // Region has no parent column, so its filter is dropped. For example, Tabla "Comuna"
            // with Filtro "051" gives SELECT Comuna,TRIM(Nombre) AS Nombre FROM Comuna WHERE
            // Ciudad='051' ORDER BY Nombre on a database other than SQL Server.
            if (Filtro.Trim().Length > 0 && Tabla != Tablas.Region.ToString())
            {
                Sql.Append(" WHERE " + Vector[I, 3] + "='" + Escapa(Filtro) + "'");
            }
            Sql.Append(" ORDER BY " + Vector[I, 2]);
            Cmbo.DataSource = Bd.TablaConFiltro(Tabla, Sql.ToString());
            Cmbo.DisplayMember = Vector[I, 2];
            Cmbo.ValueMember = Vector[I, 1];
        }
        /// <summary>
        /// Sets the DELETE mode, builds Were from the current level's code, and passes both the
        /// table and Were to EliminaRegistro. Tabla and the code must be set first.
        /// </summary>
        public bool Elimina()
        {
            bool SiOk = true;
            InsUpd = TipoGrabacion.DELETE.ToString();
            Werep();
            ClassBaseDatos Bd = new ClassBaseDatos();
            SiOk = Bd.EliminaRegistro(Tabla, Were);
            return SiOk;
        }
        /// <summary>
        /// Lists every commune that belongs to a city of the given region. The cities come from the
        /// database, and the communes are matched in memory against a full Comuna read. Codes and
        /// names are trimmed into COD and DES columns.
        /// </summary>
        public void LlenaComboComReg(ref ComboBox Cmbo, string Region)
        {
            ClassBaseDatos Bd = new ClassBaseDatos();
            StringBuilder Sql = new StringBuilder("SELECT * from Ciudad");
            Sql.Append(" WHERE Region='" + Escapa(Region) + "'");
            DataTable TblCiudad = Bd.TablaConFiltro(Sql, "");
            DataTable TblComuna = Bd.TablaConFiltro("Comuna", "Select * from Comuna");
            DataRow[] RowsComuna;
            DataTable DtbTemporal = new DataTable();
            DtbTemporal.Columns.Add("COD", typeof(string));
            DtbTemporal.Columns.Add("DES", typeof(string));
            for (int J = 0; J < TblCiudad.Rows.Count; J++)
            {
                // Escapa's doubled quote also suits DataTable.Select literals, so a city code
                // containing a quote still matches.
                RowsComuna = TblComuna.Select("Ciudad='" + Escapa(TblCiudad.Rows[J]["Ciudad"].ToString()) + "'");
                if (RowsComuna.Length > 0)
                {
                    for (int I = 0; I < RowsComuna.Length; I++)
                    {
                        DtbTemporal.Rows.Add(new object[] { RowsComuna[I]["Comuna"].ToString().Trim(), RowsComuna[I]["Nombre"].ToString().Trim() });
                    }
                }
            }
            // Rows were added grouped by city, so a DataView sorted on DES is copied back to order
            // the whole list by name.
            DataView DtvOrden = new DataView(DtbTemporal);
            DtvOrden.Sort = "DES";
            DtbTemporal = DtvOrden.ToTable();
            Cmbo.DataSource = DtbTemporal;
            Cmbo.DisplayMember = "DES";
            Cmbo.ValueMember = "COD";
        }
        /// <summary>
        /// Reads sheet Hoja1$ of comunas.xls and makes three passes over the same rows: Comuna,
        /// then Ciudad, then Region. Each pass sets Tabla and that level's fields and then calls
        /// Graba. Because Graba checks for an existing row, a provincia or region repeated on many
        /// rows ends as a single row that is updated again.
        /// </summary>
        public void CargaDesdeXls()
        {
            Subruti Sbr = new Subruti();
            DataTable TblTemporal = new DataTable();
            if (Sbr.ExisteArchivoNoDbf(true, "comunas.xls"))
            {
                TblTemporal = Sbr.RecuperaHojaExcel(ClassParametros.CarpetaSistema + "\\comunas.xls", "Hoja1$");
                bool Retorno = true;
                string[] Vector = {Tablas.Comuna.ToString(),Tablas.Ciudad.ToString(),Tablas.Region.ToString()};
                for (int I = 0; I < Vector.Length; I++)
                {
                    Tabla = Vector[I];
                    for (int J = 0; J < TblTemporal.Rows.Count; J++)
                    {
                        Retorno = true;
                        if (Vector[I] == Tablas.Comuna.ToString())
                        {
                            CiuComCodigo = TblTemporal.Rows[J]["comuna"].ToString();
                            CiuComNombre = TblTemporal.Rows[J]["comunaNombre"].ToString();
                            // The parent city code is the first three characters of the trimmed
                            // commune code, so "05101" gives "051". A code shorter than three
                            // characters throws ArgumentOutOfRangeException. The commune code
                            // itself is stored untrimmed.
                            CiuCiuCodigo = TblTemporal.Rows[J]["comuna"].ToString().Trim().Substring(0, 3); 
                        }
                        else if (Vector[I] == Tablas.Ciudad.ToString())
                        {
                            // Rows with an empty provincia are skipped in this pass. The region
                            // code is the first two characters, so "051" gives "05".
                            if (TblTemporal.Rows[J]["provincia"].ToString().Trim().Length > 0)
                            {
                                CiuCiuCodigo = TblTemporal.Rows[J]["provincia"].ToString();
                                CiuCiuNombre = TblTemporal.Rows[J]["provinciaNombre"].ToString();
                                CiuRegCodigo = TblTemporal.Rows[J]["provincia"].ToString().Trim().Substring(0, 2);
                            }
                            else
                            {
                                Retorno = false;
                            }
                        }
                        else if(Vector[I] == Tablas.Region.ToString())
                        {
                            // Rows with an empty region are skipped in this pass. The comuna pass
                            // has no such check.
                            if (TblTemporal.Rows[J]["region"].ToString().Trim().Length > 0)
                            {
                                CiuRegCodigo = TblTemporal.Rows[J]["region"].ToString();
                                CiuRegNombre = TblTemporal.Rows[J]["regionNombre"].ToString();
                            }
                            else
                            {
                                Retorno = false;
                            }
                        }
                        if (Retorno)
                        {
                            Graba();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Follows a commune to its Ciudad row, then returns that city's trimmed Region code. The
        /// result is an empty string if either lookup finds no row.
        /// </summary>
        public string DevuelveRegion(string Comuna)
        {
            string SiOk = "";
            ClassBaseDatos Bd = new ClassBaseDatos();
            StringBuilder Sql = new StringBuilder("Select * from Comuna where Comuna='" + Escapa(Comuna) + "'");
            DataTable Tbl = Bd.TablaConFiltro(Sql, "");
            if (Tbl.Rows.Count > 0)
            {
                Sql = new StringBuilder("Select * from Ciudad where Ciudad='" + Escapa(Tbl.Rows[0]["Ciudad"].ToString()) + "'");
                Tbl = Bd.TablaConFiltro(Sql, "");
                if (Tbl.Rows.Count > 0)
                {
                    SiOk = Tbl.Rows[0]["Region"].ToString().Trim();
                }
            }
            return SiOk;
        }
    }
}
