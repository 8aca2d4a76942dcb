/*
 * Reads, edits, checks and saves receipt documents made of one header (Fac fields) and account
 * lines (Det fields), through DBF files via Subruti or through database tables via ClassBaseDatos,
 * as the Dbf flag set in the constructor chooses. One instance holds the current document in its
 * fields and in TablaDetalle: RecuperaBoleta or LlenaEncab load it, AgregaLinea and EliminaLinea
 * edit the lines, Cuadrada checks the totals, and GrabaBoleta writes the header and then the
 * lines. GrabaBoleta calls SiExisteDocumento first, so InsUpd, Existe and Folio agree on whether
 * the save inserts or updates. LibroHonorarios, RecupAño and RecupArchivos return a period as a
 * DataSet of header and detail tables, and TraspasoLibro copies a DBF month into the database.
 * RescataSii, CuadraConSii and GenArchCv import a spreadsheet, match it against the month's book
 * and write a fixed-field text file, while PorcRet and RetPresSolidario split each withheld amount
 * using a yearly rate table.
 */
using System;
using System.Data;
using System.IO;
using System.Text;

namespace Indices_Selbero
{
    /// <summary>
    /// All state lives in fields that every method shares, so calls such as LlenaEncab,
    /// SiExisteDocumento or LlenaDetalle change what later calls like GrabaBoleta, Werep, Folio and
    /// ISqlStr read.
    /// </summary>
    class ClassIngHonorarios
    {
        // Variables

        bool Dbf;
        bool DBF;

        /// <summary>
        /// FacMes and FacAno choose the period for folios and book queries. Werep builds the header
        /// key from FacRutPro, FacTipoSii, FacTipoDoc, FacAfe and FacNumero.
        /// </summary>
        int FacRutEmpresa;
        int FacMes;
        int FacAno;
        int FacRutPro;
        int FacTipoDoc = 0;
        int FacTipoSii = 0;
        int FacAfe = 0;
        long FacNumero = 0;
        int FacFolio = 0;
        /// <summary>
        /// The dates stay at 1900-01-01 until LlenaEncab or TraspasoLibro assigns them. ISqlStr
        /// writes them with DateTime.ToString, so the text follows the current culture.
        /// </summary>
        DateTime FacFechaEm = new DateTime(1900, 1, 1);
        DateTime FacFechaVen = new DateTime(1900, 1, 1);
        int FacCondPago;
        /// <summary>
        /// When Cuadrada returns true, these amounts satisfy FacAPago = FacTotal - FacRetenc -
        /// FacRetpres, for example 100000 - 13750 - 1250 = 85000.
        /// </summary>
        long FacTotal = 0;
        long FacRetenc = 0;
        long FacRetpres = 0;
        long FacAPago = 0;
        double FacTc;
        double FacTotalUs;
        string FacGlosa;
        int FacCuenta;
        int FacCc;
        string FacDv;

        /// <summary>
        /// These fields hold one line at a time. LlenaDetalle fills them from a TablaDetalle row
        /// before ISqlStr(false) turns them into an insert, and AgregaLinea copies DetCuenta,
        /// DetCc, DetNet, DetExe and DetTot back into the table.
        /// </summary>
        int DetRutEmpresa;
        int DetMes;
        int DetAno;
        int DetRutPro, DetTipoDoc = 0, DetTipoSii = 0, DetAfec = 0;
        long DetNumero;
        DateTime DetFechaEm = new DateTime(1900, 1, 1);
        int DetCuenta, DetCc = 0;
        long DetNet = 0, DetExe = 0, DetTot = 0;
        int DetRutRef = 0;
        long DetDocRef = 0;

        /// <summary>
        /// Index 0 names the header table and index 1 the detail table. Every header or detail
        /// query, save and delete in the class uses these two names.
        /// </summary>
        string[] Tabla = new string[] { Tablas.LibroIngresos.ToString(), Tablas.DetalleIngresos.ToString() };
        /// <summary>
        /// Working set of the current document's lines. RecuperaBoleta and TraspasoLibro assign it,
        /// AgregaLinea and EliminaLinea edit it, and Cuadratura and GrabaBoleta read it, so it must
        /// be set before those calls.
        /// </summary>
        System.Data.DataTable TablaDetalle;
        bool Existe = false;
        /// <summary>
        /// In AgregaLinea, true (the default) adds a new row; false overwrites the row at
        /// NumeroLineaDetalle.
        /// </summary>
        bool DetalleLineaNueva = true;
        System.Data.DataTable DetalleCuentaFact;
        System.Data.DataTable DetalleCuentaDetalle;
        System.Data.DataTable DetalleCc;
        int NumeroLineaDetalle;
        /// <summary>
        /// After Validador this holds the account or cost-centre name that was found; error texts
        /// go to ClassParametros.Mensaje instead.
        /// </summary>
        string MensajeValidador;
        double[] Porc = new double[3];
        /// <summary>
        /// Shared filter text. SiExisteDocumento clears it, GrabaBoleta sets it to the header key
        /// when the document exists, and LibroHonorarios and Elimina overwrite it, so its value
        /// depends on whichever of these ran last.
        /// </summary>
        string Were = "";
        /// <summary>
        /// Lookup tables that the constructor loads once and NombreCtaCc searches. The cost-centre
        /// column names differ between the DBF source and the database source.
        /// </summary>
        System.Data.DataTable PlanCta;
        System.Data.DataTable Cc;

        /// <summary>
        /// Write mode that GrabaBoleta passes to Bd.SqlGraba for the header. SiExisteDocumento sets
        /// it to INSERT or UPDATE, and Elimina sets it to DELETE.
        /// </summary>
        string InsUpd;
        //---------------------------------------------------------------------------------------------------

        // Constructores ----------------------------------------------------------------------------------
        public ClassIngHonorarios(string RutEmpresa, string Mes, string Año, bool DBF)
        {
            // Convert.ToInt32 throws FormatException for text that is not a whole number and
            // returns 0 for null. A null month or year therefore leaves the period at 0, which
            // later makes new DateTime(FacAno, FacMes, 1) in LlenaEncab throw.
            FacRutEmpresa = Convert.ToInt32(RutEmpresa);
            FacMes = Convert.ToInt32(Mes);
            FacAno = Convert.ToInt32(Año);
            Dbf = DBF;
            // The DBF branch reads the account plan and the cost centres from
            // ClassParametros.ConexionDbf. The database branch first calls Bd.ValidaBd for both
            // document tables, then loads the plan ordered by PCTCODI and the cost centres ordered
            // by CcCodigo.
            if (DBF)
            {
                Subruti Sub = new Subruti();
                PlanCta = Sub.Tabla("PLCUENT", "", ClassParametros.ConexionDbf);
                Cc = Sub.Tabla("CECOSTO", "", ClassParametros.ConexionDbf);
            }
            else
            {
                ClassBaseDatos Bd = new ClassBaseDatos();
                Bd.ValidaBd(Tablas.LibroIngresos.ToString());
                Bd.ValidaBd(Tablas.DetalleIngresos.ToString());
                PlanCta = Bd.TablaConFiltro(Tablas.PLCUENT.ToString(), "SELECT * FROM " + Tablas.PLCUENT.ToString() + " ORDER BY PCTCODI");
                Cc = Bd.TablaConFiltro(Tablas.CentroCosto.ToString(), "SELECT * FROM " + Tablas.CentroCosto.ToString() + " ORDER BY CcCodigo");
            }
        }
        //---------------------------------------------------------------------------------------------------


        // Propidades -------------------------------------------------------------------------------------
        public bool DBF_
        {
            // Reads and writes the DBF field only; it does not change Dbf, which the constructor
            // set.
            get { return DBF; }
            set { DBF = value; }
        }

        public int FacRutEmpresa_
        {
            get { return FacRutEmpresa; }
            set { FacRutEmpresa = value; }
        }
        public int FacMes_
        {
            get { return FacMes; }
            set { FacMes = value; }
        }
        public int FacAno_
        {
            get { return FacAno; }
            set { FacAno = value; }
        }
        public int FacRutPro_
        {
            get { return FacRutPro; }
            set { FacRutPro = value; }
        }
        public string FacDv_
        {
            get { return FacDv; }
            set { FacDv = value; }
        }
        public int FacTipoDoc_
        {
            get { return FacTipoDoc; }
            set { FacTipoDoc = value; }
        }
        public int FacTipoSii_
        {
            get { return FacTipoSii; }
            set { FacTipoSii = value; }
        }
        public int FacAfe_
        {
            get { return FacAfe; }
            set { FacAfe = value; }
        }
        public Int64 FacNumero_
        {
            get { return FacNumero; }
            set { FacNumero = value; }
        }
        public int FacFolio_
        {
            get { return FacFolio; }
            set { FacFolio = value; }
        }
        public DateTime FacFechaEm_
        {
            get { return FacFechaEm; }
            set { FacFechaEm = value; }
        }
        public DateTime FacFechaVen_
        {
            get { return FacFechaVen; }
            set { FacFechaVen = value; }
        }
        public int FacCondPago_
        {
            get { return FacCondPago; }
            set { FacCondPago = value; }
        }
        public Int64 FacTotal_
        {
            get { return FacTotal; }
            set { FacTotal = value; }
        }
        public Int64 FacRetenc_
        {
            get { return FacRetenc; }
            set { FacRetenc = value; }
        }
        public Int64 FacRetpres_
        {
            get { return FacRetpres; }
            set { FacRetpres = value; }
        }
        public Int64 FacAPago_
        {
            get { return FacAPago; }
            set { FacAPago = value; }
        }
        public double FacTc_
        {
            get { return FacTc; }
            set { FacTc = value; }
        }

        public double FacTotalUs_
        {
            get { return FacTotalUs; }
            set { FacTotalUs = value; }
        }
        public string FacGlosa_
        {
            get { return FacGlosa; }
            set { FacGlosa = value; }
        }

        public int FacCuenta_
        {
            get { return FacCuenta; }
            set { FacCuenta = value; }
        }
        public int FacCc_
        {
            get { return FacCc; }
            set { FacCc = value; }
        }

        
        // Detalle
        public int DetRutEmpresa_
        {
            get { return DetRutEmpresa; }
            set { DetRutEmpresa = value; }
        }
        public int DetMes_
        {
            get { return DetMes; }
            set { DetMes = value; }
        }
        public int DetAno_
        {
            get { return DetAno; }
            set { DetAno = value; }
        }
        public int DetRutPro_
        {
            get { return DetRutPro; }
            set { DetRutPro = value; }
        }
        public int DetTipoDoc_
        {
            get { return DetTipoDoc; }
            set { DetTipoDoc = value; }
        }
        public int DetTipoSii_
        {
            get { return DetTipoSii; }
            set { DetTipoSii = value; }
        }
        public int DetAfec_
        {
            get { return DetAfec; }
            set { DetAfec = value; }
        }
        public Int64 DetNumero_
        {
            get { return DetNumero; }
            set { DetNumero = value; }
        }
        public DateTime DetFechaEm_
        {
            get { return DetFechaEm; }
            set { DetFechaEm = value; }
        }
        public int DetCuenta_
        {
            get { return DetCuenta; }
            set { DetCuenta = value; }
        }
        public int DetCc_
        {
            get { return DetCc; }
            set { DetCc = value; }
        }
        public Int64 DetNet_
        {
            get { return DetNet; }
            set { DetNet = value; }
        }
        public Int64 DetExe_
        {
            get { return DetExe; }
            set { DetExe= value; }
        }
        public Int64 DetTot_
        {
            get { return DetTot; }
            set { DetTot = value; }
        }
        public int DetRutRef_
        {
            get { return DetRutRef; }
            set { DetRutRef = value; }
        }
        public Int64 DetDocRef_
        {
            get { return DetDocRef; }
            set { DetDocRef = value; }
        }

        /// <summary>
        /// SiExisteDocumento sets this to true once it finds the header row. Folio then keeps the
        /// current FacFolio, and GrabaBoleta deletes the stored lines before inserting them again.
        /// </summary>
        public bool Existe_
        {
            get { return Existe; }
            set { Existe = value; }
        }
        public DataTable TablaDetalle_
        {
            get { return TablaDetalle; }
            set { TablaDetalle = value; }
        }
        public bool DetalleLineaNueva_
        {
            get { return DetalleLineaNueva; }
            set { DetalleLineaNueva = value; }
        }

        /// <summary>
        /// Zero-based index of the TablaDetalle row that AgregaLinea overwrites when
        /// DetalleLineaNueva is false. An index outside the rows throws IndexOutOfRangeException.
        /// </summary>
        public int NumeroLineaDetalle_
        {
            get { return NumeroLineaDetalle; }
            set { NumeroLineaDetalle = value; }
        }

        public string MensajeValidador_
        {
            get { return MensajeValidador; }
            set { MensajeValidador = value; }
        }
        //---------------------------------------------------------------------------------------------------

        // METODOS ----------------------------------------------------------------------------------------

        public DataSet LibroHonorarios()
        {
            // Returns the FacMes/FacAno book as an Encabezamiento table of headers and a Detalle
            // table of account lines. Both sources use the same column names (RECORREL, RERUTPRO,
            // REBRUTO, RERETEN, REPRESTAMO, DCORUT, DCOCTA and so on), so callers can read either.
            // If the month's DBF file does not exist, the DataSet comes back with no tables.
            DataSet Datos = new DataSet();
            Subruti Sub = new Subruti();
            ClassBaseDatos Bd = new ClassBaseDatos();
            DataTable LibroHon = new DataTable();
            DataTable DetHon = new DataTable();
            // While a header row is processed, indexes 0 to 3 hold the gross amount, the withheld
            // amount, the second withheld part and the amount to pay.
            long[] Total = new long[6];
            DateTime Fecha = new DateTime(1900, 1, 1);
            long[] RetPres = new long[2];
            

            if (Dbf)
            {
                string Libro = Sub.NombreLibro(Libros.Honorarios.ToString(), FacMes.ToString(), FacAno.ToString());
                if (Sub.ExisteArchivo(false, Libro))
                {
                    // The header query keeps rows whose REMES equals FacMes. The detail file name
                    // is the header file name with HON replaced by HOD, filtered on DCONET equal
                    // to the month.
                    LibroHon = Sub.Tabla(Libro, " WHERE REMES=" + FacMes.ToString() + " ORDER BY RECORREL", ClassParametros.ConexionCliente);
                    DetHon = Sub.Tabla(Libro.Replace("HON", "HOD"), " WHERE DCONET=" + FacMes.ToString() + " ORDER BY DCOCTA", ClassParametros.ConexionCliente);

                    // SetOrdinal places the added columns at fixed positions in the column order
                    // (NOMBRE at 4, REPRESTAMO at 7), rather than at the end.
                    LibroHon.Columns.Add("NOMBRE", typeof(System.String)).SetOrdinal(4);
                    LibroHon.Columns.Add("REPRESTAMO", typeof(System.Int64)).SetOrdinal(7);

                    // The provider name, account name, cost-centre name and check digit are each
                    // filled into a column added just above, keyed on RERUTPRO, DCOCTA, DCOCCO or
                    // DCORUT.
                    Bd.LlenaRs(ref LibroHon, "RERUTPRO", "NOMBRE");

                    DetHon.Columns.Add("REDIGPRO", typeof(System.String)).SetOrdinal(1);
                    DetHon.Columns.Add("NOMBRE", typeof(System.String)).SetOrdinal(2);
                    DetHon.Columns.Add("NOMCTA", typeof(System.String)).SetOrdinal(5);
                    DetHon.Columns.Add("NOMCC", typeof(System.String)).SetOrdinal(7);
                    Bd.LlenaCtaCc(ref DetHon, "DCOCTA", "NOMCTA", true, true);
                    Bd.LlenaCtaCc(ref DetHon, "DCOCCO", "NOMCC", false, true);
                    Bd.LlenaRs(ref DetHon,"DCORUT","NOMBRE");
                    Sub.LlenaDv(ref DetHon, "DCORUT", "REDIGPRO");
                    


                    for (int j = 0; j < LibroHon.Rows.Count; j++)
                    {
                        Total = new long[6];

                        DateTime.TryParse(LibroHon.Rows[j]["REFECHA"].ToString(), out Fecha);

                        long.TryParse(LibroHon.Rows[j]["REBRUTO"].ToString(), out Total[0]);
                        long.TryParse(LibroHon.Rows[j]["RERETEN"].ToString(), out Total[1]);
                        long.TryParse(LibroHon.Rows[j]["REPRESTAMO"].ToString(), out Total[2]);
                        long.TryParse(LibroHon.Rows[j]["REAPAGO"].ToString(), out Total[3]);
                        // REPRESTAMO was added empty above, so an empty or zero cell parses as 0
                        // here and the split is recomputed from REBRUTO and RERETEN. For example,
                        // a 2024 row with REBRUTO 100000 and RERETEN 15000 becomes RERETEN 13750
                        // and REPRESTAMO 1250.
                        if (Total[2] == 0)
                        {
                            RetPres = RetPresSolidario(Total[0], Total[1], Total[3], Fecha);
                            Total[1] = RetPres[0];
                            Total[2] = RetPres[1];
                            // The recomputed values are written back into the row, so the returned
                            // RERETEN can differ from the value stored in the file.
                            LibroHon.Rows[j]["RERETEN"] = Total[1];
                            LibroHon.Rows[j]["REPRESTAMO"] = Total[2];
                        }
                    }
                    // Callers look the two tables up by these EncabDetalle names.
                    LibroHon.TableName = EncabDetalle.Encabezamiento.ToString();
                    DetHon.TableName = EncabDetalle.Detalle.ToString();
                    Datos.Tables.Add(LibroHon);
                    Datos.Tables.Add(DetHon);

                }
            }
            else
            { 
                // Headers are read ordered by FacFolio and lines for the same period. Both filters
                // take the company from FacRutEmpresa, not from ClassParametros.RutCliente.
                StringBuilder Qry = new StringBuilder("Select * from " + Tabla[0]);
                Were = " where FacRutEmpresa=" + FacRutEmpresa + " and FacMes=" + FacMes + " and FacAno=" + FacAno + " order by FacFolio asc";
                DataTable Encab = Bd.TablaConFiltro(Qry, Were);
                
                Qry = new StringBuilder("Select * from " + Tabla[1]);
                Were = " where DetRutEmpresa=" + FacRutEmpresa + " and DetMes=" + FacMes + " and DetAno=" + FacAno ;
                DataTable Det = Bd.TablaConFiltro(Qry, Were);

                // LibroHon is built column by column with the DBF book's names and types, so both
                // branches return the same shape.
                LibroHon.Columns.Add("RECORREL", typeof(Int64));
                LibroHon.Columns.Add("RERUTPRO", typeof(int));
                LibroHon.Columns.Add("REDIGPRO", typeof(System.String));
                LibroHon.Columns.Add("NOMBRE", typeof(System.String));
                LibroHon.Columns.Add("REFECHA", typeof(DateTime));
                LibroHon.Columns.Add("RENUMBOL", typeof(Int64));
                LibroHon.Columns.Add("REBRUTO", typeof(Int64));
                LibroHon.Columns.Add("RERETEN", typeof(Int64));
                LibroHon.Columns.Add("REPRESTAMO", typeof(Int64));
                LibroHon.Columns.Add("REAPAGO", typeof(Int64));

                for (int j = 0; j < Encab.Rows.Count; j++)
                {
                    Total = new long[6];

                    DateTime.TryParse(Encab.Rows[j]["FacFechaEm"].ToString(), out Fecha);

                    long.TryParse(Encab.Rows[j]["FacTotal"].ToString(), out Total[0]);
                    long.TryParse(Encab.Rows[j]["FacRetenc"].ToString(), out Total[1]);
                    long.TryParse(Encab.Rows[j]["FacRetpres"].ToString(), out Total[2]);
                    long.TryParse(Encab.Rows[j]["FacAPago"].ToString(), out Total[3]);
                    // When the stored FacRetpres is 0, both withheld parts are derived from the
                    // gross amount and FacRetenc. A non-zero stored value is kept, and RERETEN
                    // then shows FacRetenc unchanged.
                    if (Total[2] == 0)
                    {
                        RetPres = RetPresSolidario(Total[0], Total[1], Total[3], Fecha);
                        Total[1] = RetPres[0];
                        Total[2] = RetPres[1];
                    }
                    System.Data.DataRow dr = LibroHon.NewRow();
                    // Values are assigned as text and the typed columns convert them. An empty or
                    // non-numeric value, such as a null FacFolio, makes the assignment throw
                    // ArgumentException.
                    dr["RECORREL"] = Encab.Rows[j]["FacFolio"].ToString();
                    dr["RERUTPRO"] = Encab.Rows[j]["FacRutPro"].ToString();
                    dr["REFECHA"] = Encab.Rows[j]["FacFechaEm"].ToString();
                    dr["RENUMBOL"] = Encab.Rows[j]["FacNumero"].ToString();
                    dr["REBRUTO"] = Encab.Rows[j]["FacTotal"].ToString();
                    dr["RERETEN"] = Total[1];
                    dr["REPRESTAMO"] = Total[2];
                    dr["REAPAGO"] = Encab.Rows[j]["FacAPago"].ToString();
                    LibroHon.Rows.Add(dr);
                }
                // Names and check digits are filled only after every row exists, because the
                // marking loop below prefixes NOMBRE.
                Bd.LlenaRs(ref LibroHon, "RERUTPRO", "NOMBRE");
                Sub.LlenaDv(ref LibroHon, "RERUTPRO", "REDIGPRO");

                for (int j = 0; j < LibroHon.Rows.Count; j++)
                {
                    // Each header is matched to its lines by provider and document number. A "* "
                    // before NOMBRE means no lines were found; "**" means the lines' DetNet plus
                    // DetTot sum differs from REBRUTO. For example, lines of 60000 and 40000 with
                    // DetTot 0 sum to 100000, so REBRUTO 100000 stays unmarked and 120000 gets
                    // "**".
                    DataRow[] Filas = Det.Select("DetRutPro="+LibroHon.Rows[j]["RERUTPRO"].ToString() + " and DetNumero=" + LibroHon.Rows[j]["RENUMBOL"].ToString());
                    if (Filas.Length == 0)
                        LibroHon.Rows[j]["NOMBRE"] = "* " + LibroHon.Rows[j]["NOMBRE"].ToString();
                    else
                    {
                        // The array is recreated so that the running sum in Total[1] starts at 0
                        // for each header. A DetNet or DetTot that fails to parse adds 0.
                        Total = new long[3];
                        for (int i = 0; i < Filas.Length; i++)
                        {
                            Total[0] = 0;
                            long.TryParse(Filas[i]["DetNet"].ToString(), out Total[0]);
                            Total[1] = Total[1] + Total[0];
                            Total[0] = 0;
                            long.TryParse(Filas[i]["DetTot"].ToString(), out Total[0]);
                            Total[1] = Total[1] + Total[0];
                        }
                        long.TryParse(LibroHon.Rows[j]["REBRUTO"].ToString(), out Total[2]);
                        if (Total[1] != Total[2])
                        {
                            LibroHon.Rows[j]["NOMBRE"] = "**" + LibroHon.Rows[j]["NOMBRE"].ToString();
                        }
                    }
                }
                DetHon.Columns.Add("DCORUT", typeof(int));
                DetHon.Columns.Add("REDIGPRO", typeof(System.String));
                DetHon.Columns.Add("NOMBRE", typeof(System.String));
                DetHon.Columns.Add("DCONUM", typeof(Int64));
                DetHon.Columns.Add("DCOTOT", typeof(Int64));
                DetHon.Columns.Add("DCOCTA", typeof(int));
                DetHon.Columns.Add("NOMCTA", typeof(System.String));
                DetHon.Columns.Add("DCOCCO", typeof(int));
                DetHon.Columns.Add("NOMCC", typeof(System.String));

                for (int j = 0; j < Det.Rows.Count; j++)
                {
                    System.Data.DataRow dr = DetHon.NewRow();
                    dr["DCORUT"] = Det.Rows[j]["DetRutPro"].ToString();
                    dr["DCONUM"] = Det.Rows[j]["DetNumero"].ToString();
                    dr["DCOCTA"] = Det.Rows[j]["DetCuenta"].ToString();
                    dr["DCOCCO"] = Det.Rows[j]["DetCc"].ToString();
                    // DCOTOT joins DetNet and DetTot into one amount. Convert.ToInt64 throws
                    // InvalidCastException when either stored value is null.
                    dr["DCOTOT"] = Convert.ToInt64(Det.Rows[j]["DetNet"]) + Convert.ToInt64(Det.Rows[j]["DetTot"]);
                    DetHon.Rows.Add(dr);
                }
                Bd.LlenaCtaCc(ref DetHon, "DCOCTA", "NOMCTA", true);
                Bd.LlenaCtaCc(ref DetHon, "DCOCCO", "NOMCC", false);
                Bd.LlenaRs(ref DetHon, "DCORUT", "NOMBRE");
                Sub.LlenaDv(ref DetHon, "DCORUT", "REDIGPRO"); 

                LibroHon.TableName = EncabDetalle.Encabezamiento.ToString();
                DetHon.TableName = EncabDetalle.Detalle.ToString();
                Datos.Tables.Add(LibroHon);
                Datos.Tables.Add(DetHon);
            }
            return Datos;

        }

        /// <summary>
        /// Turns a spreadsheet sheet into an Encabezamiento table of documents whose state is
        /// VIGENTE, plus a Cuadratura table from CuadraConSii for Mes and Año. Origen only sets
        /// Pos, and each header-name array has a single element, so Pos is 0 whatever Origen holds.
        /// </summary>
        public DataSet RescataSii(string Archivo, string Hoja,string Origen, string Mes, string Año)
        {
            Subruti Sub = new Subruti();

            DataSet Recuper = new DataSet();
            ClassBaseDatos Bd = new ClassBaseDatos();
            ClassClientes Cls = new ClassClientes();

            // The loop below handles two sheet layouts, chosen by whether a column named Estado
            // exists.
            DataTable Dt1 = Sub.RecuperaHojaExcel(Archivo, Hoja);
            int Pos=0;
            switch (Origen)
            {
                case "Sii":
                    Pos = 0;
                    break;
                default:
                    break;
            }

            DataTable Salida = new DataTable();
            Salida.Columns.Add("Tipo", typeof(int));
            Salida.Columns.Add("Nro", typeof(long));
            Salida.Columns.Add("Fecha", typeof(DateTime));
            Salida.Columns.Add("Rut", typeof(string));
            Salida.Columns.Add("Rs", typeof(string));
            Salida.Columns.Add("Fvenc", typeof(DateTime));
            Salida.Columns.Add("Bruto", typeof(Int64));
            Salida.Columns.Add("Retencion", typeof(Int64));
            Salida.Columns.Add("FacRetpres", typeof(Int64));
            Salida.Columns.Add("Apago", typeof(Int64));
            Salida.Columns.Add("Cuenta", typeof(string));
            Salida.Columns.Add("Cc", typeof(string));
            string[] Nro = new string[] { "N°" };
            string[] Tipo = new string[] { "Fecha Boleta" };
            string[] Rut = new string[] { "Rut" };
            string[] Rs = new string[] { "Nombre o Razón\u00A0Social" };
            string[] Bruto = new string[] { "Brutos" };
            string[] RetPres = new string[] { "Retención receptor" };
            string[] Liquido = new string[] { "Líquidos" };

            // The provider table is loaded once and passed by ref to RecuperaUltCtaCc for every
            // row.
            StringBuilder Qry = new StringBuilder("SELECT MAEPRUT,MAEPDIV,MAEPAPE,MAEPAPM,MAEPRAS,MAEPCTA FROM PROVEED");
            DataTable DtProv = Sub.Tabla(Qry,ClassParametros.ConexionDbf);
            DataTable MaePro = Sub.Tabla("MAEP_10", " WHERE MAEPRUT=" + ClassParametros.RutCliente.ToString(), ClassParametros.ConexionDbf);
            DateTime Fecha = new DateTime(1900, 1, 1);
            long[] Total = new long[3];
            long[] Montos= new long[2];

            string[] RutSepar = new string[] { };
            for (int j = 0; j < Dt1.Rows.Count; j++)
            {
                if (Dt1.Columns.Contains("Estado"))
                {
                    // Only rows whose trimmed Estado is exactly VIGENTE produce output; other rows
                    // are skipped without a message.
                    if (Dt1.Rows[j]["Estado"].ToString().Trim() == "VIGENTE")
                    {
                        // Element 1 of Sub.RutConDv's result goes into Rut. CuadraConSii later
                        // splits that Rut again and compares its element 0 with RERUTPRO.
                        RutSepar = Sub.RutConDv(Dt1.Rows[j][Rut[Pos]].ToString());

                        Total = new long[4];
                        System.Data.DataRow dr = Salida.NewRow();

                        dr["Tipo"] = 150;
                        dr["Nro"] = Dt1.Rows[j][Nro[Pos]].ToString();
                        dr["Rut"] = RutSepar[1];
                        dr["Fecha"] = Dt1.Rows[j][Tipo[Pos]].ToString();
                        dr["Rs"] = Dt1.Rows[j][Rs[Pos]].ToString();
                        // When the date text does not parse, DateTime.TryParse leaves Fecha at
                        // DateTime.MinValue. Fvenc then shows that value, and PorcRet finds no
                        // range for it and falls back to its default of 10 / 0.1.
                        DateTime.TryParse(Dt1.Rows[j][Tipo[Pos]].ToString(), out Fecha);
                        dr["Fvenc"] = Fecha.ToShortDateString(); 
                        dr["Fvenc"] = Fecha.ToShortDateString(); ;

                        long.TryParse(Dt1.Rows[j][Bruto[Pos]].ToString(), out Total[0]);
                        long.TryParse(Dt1.Rows[j][RetPres[Pos]].ToString(), out Total[1]);
                        long.TryParse(Dt1.Rows[j][Liquido[Pos]].ToString(), out Total[2]);
                        dr["Bruto"] = Total[0];
                        // For a 2024 document with Bruto 100000 and withholding 15000, the row
                        // gets Retencion 13750 and FacRetpres 1250. A withholding of 13755 (a
                        // difference of 5) keeps the whole 13755 in Retencion and puts 0 in
                        // FacRetpres.
                        Montos = RetPresSolidario(Total[0], Total[1], Total[2],Fecha);
                        dr["Retencion"] = Montos[0];
                        dr["FacRetpres"] = Montos[1];
                        dr["Apago"] = Total[2];
                        // Cuenta is the account that Cls.RecuperaUltCtaCc returns for the Ingresos
                        // book, looked up with the RUT converted by Bd.RutCondig. Cc is set to 0
                        // in both layouts.
                        dr["Cuenta"] = Cls.RecuperaUltCtaCc(Bd.RutCondig(Dt1.Rows[j][Rut[Pos]].ToString()), ref DtProv, Libros.Ingresos.ToString(), true,false);
                        dr["Cc"] = 0;
                        Salida.Rows.Add(dr);
                    }
                }
                else
                {
                    // Without an Estado column the sheet is read by position: 0 number, 1 date, 2
                    // state, 4 RUT, 5 name, and 7, 8 and 9 for the gross, withheld and net
                    // amounts. Here the state is compared without trimming.
                    if (Dt1.Rows[j][2].ToString() == "VIGENTE")
                    {

                        RutSepar = Sub.RutConDv(Dt1.Rows[j][4].ToString());

                        Total = new long[4];
                        System.Data.DataRow dr = Salida.NewRow();

                        dr["Tipo"] = 150;
                        dr["Nro"] = Dt1.Rows[j][0].ToString();
                        dr["Rut"] = RutSepar[1];
                        dr["Fecha"] = Dt1.Rows[j][1].ToString();
                        dr["Rs"] = Dt1.Rows[j][5].ToString();
                        DateTime.TryParse(Dt1.Rows[j][1].ToString(), out Fecha);
                        dr["Fvenc"] = Fecha.ToShortDateString();
                        dr["Fvenc"] = Fecha.ToShortDateString();

                        long.TryParse(Dt1.Rows[j][7].ToString(), out Total[0]);
                        long.TryParse(Dt1.Rows[j][8].ToString(), out Total[1]);
                        long.TryParse(Dt1.Rows[j][9].ToString(), out Total[2]);
                        dr["Bruto"] = Total[0];
                        Montos = RetPresSolidario(Total[0], Total[1], Total[2], Fecha);
                        dr["Retencion"] = Montos[0];
                        dr["FacRetpres"] = Montos[1];
                        dr["Apago"] = Total[2];
                        dr["Cuenta"] = Cls.RecuperaUltCtaCc(Bd.RutCondig(Dt1.Rows[j][4].ToString()), ref DtProv, Libros.Ingresos.ToString(), true,false);
                        dr["Cc"] = 0;
                        Salida.Rows.Add(dr);
                    }
                }
            }
            // Matching against the month's book uses the object's Dbf flag. In database mode
            // Cuadratura is therefore a plain copy of Salida.
            DataTable Cuadra = CuadraConSii(Salida, Mes, Año, Dbf);
            Salida.TableName = EncabDetalle.Encabezamiento.ToString();
            Cuadra.TableName = "Cuadratura";
            Recuper.Tables.Add(Salida);
            Recuper.Tables.Add(Cuadra);
            return Recuper;
        }

        /// <summary>
        /// Splits a withheld amount into the part at the year's rate and the excess. ApRet is
        /// round(Bruto × rate), with the rate taken from column 1 of PorcRet. If Retenc exceeds
        /// ApRet by more than 5, the result is {ApRet, Retenc - ApRet}; otherwise it is {Retenc,
        /// 0}. With 2024's 0.1375 and Bruto 100000, ApRet is 13750: Retenc 15000 gives {13750,
        /// 1250}, and Retenc 13000 gives {13000, 0}.
        /// </summary>
        public long[] RetPresSolidario(Int64 Bruto, Int64 Retenc, Int64 Liquido, DateTime Fecha)
        {
            long[] Montos = new long[] {0,0,0,0 };

            double[] IndPorcRet =PorcRet(Fecha);
            // Math.Round defaults to rounding half to even, so 12345.5 becomes 12346 and 12344.5
            // becomes 12344.
            long  ApRet =(long)Math.Round(Bruto * IndPorcRet[1]);

            Montos[1]=Retenc- ApRet;
            Montos[3] = Retenc;
            // A positive difference of 1 to 5 stays in the first value, and a negative difference
            // also leaves the second value at 0.
            if (Montos[1] != 0)
            {
                if (Montos[1] > 5)
                {
                    Montos[2]=Montos[1];
                    Montos[3] = ApRet;
                }
            }
            // Rt[0] is the first part and Rt[1] the excess, the order in which LibroHonorarios and
            // RescataSii read them.
            long[] Rt = { Montos[3], Montos[2] };
            return Rt;
        }

        /// <summary>
        /// Builds the slots of one text record for row i. With Encab it is a 16-slot header record
        /// led by " 1"; otherwise a 10-slot line record led by " 2". Slots are filled only when
        /// ParaDbf is true; with ParaDbf false the 16 slots come back null. The period comes from
        /// the object's FacMes and FacAno, not from the row's date.
        /// </summary>
        string[] DatosHonSii(ref DataTable Dt1, int i, bool Encab, bool ParaDbf, ref DataTable DtProv)
        //Devuelve Array con el detalle de la linesa en la forma que pide SII para cargar archivos venta electronica
        {
            long[] Datos = new long[3];
            Subruti Sub = new Subruti();

            //transformamos rut a numeric
            string Rut = Dt1.Rows[i]["Rut"].ToString().Replace(".", "").Replace("-", "").Replace(" ", "").Replace(",", "");
            // The RUT text loses its dots, dashes, spaces and commas, then its last character, so
            // "12.345.678-9" becomes "123456789" and then 12345678. An empty value makes Substring
            // throw, and a one-character value makes Convert.ToInt32 throw.
            string RutA = Rut.Substring(0, Rut.Length - 1);

            int RutNum = Convert.ToInt32(RutA);

            string[] StrMatriz = new string[16];
            string[] rs = new string[] { "", "", "" };

            if (ParaDbf)
            {
                // A line record needs only 10 slots. Sub.LlenaMatriz is called with an empty
                // string before any slot is set; slot 15 of a header record is never assigned
                // below.
                if (!Encab)
                    StrMatriz = new string[10];

                Sub.LlenaMatriz(ref StrMatriz, "");

                Datos = new long[5];

                // Datos index 0 is the gross amount, 1 the withheld amount, 2 the amount to pay
                // and 3 the document number. A value that fails to parse becomes 0 and is written
                // as 0.
                long.TryParse(Dt1.Rows[i]["Bruto"].ToString().Trim(), out Datos[0]);
                long.TryParse(Dt1.Rows[i]["Retencion"].ToString().Trim(), out Datos[1]);
                long.TryParse(Dt1.Rows[i]["FacRetpres"].ToString().Trim(), out Datos[4]);
                long.TryParse(Dt1.Rows[i]["Apago"].ToString().Trim(), out Datos[2]);
                long.TryParse(Dt1.Rows[i]["Nro"].ToString().Trim(), out Datos[3]);

                if (Encab)
                {
                    StrMatriz[0] = " 1";
                    // Each slot passes through Sub.RtLargo with its width: 2 for the month, 4 for
                    // the year, 8 for the RUT, 20 for each name part and 10 for amounts.
                    StrMatriz[1] = Sub.RtLargo(Sub.mesp(FacMes), 2);
                    StrMatriz[2] = Sub.RtLargo(Sub.mesp(FacAno), 4);
                    StrMatriz[3] = Sub.RtLargo(RutNum.ToString(), 8);
                    StrMatriz[4] = Sub.validarut(RutNum);
                    StrMatriz[5] = Sub.RtLargo(Sub.ReempalzaÑ(Sub.Caracraros(Dt1.Rows[i]["Rs"].ToString().Trim())), 20); //Encabezamiento
                    StrMatriz[6] = Sub.RtLargo(" ", 20);
                    StrMatriz[7] = Sub.RtLargo(" ", 20);
                    // For RUT numbers below 50000000, Sub.RsDesglose splits the name into three
                    // parts for slots 5 to 7. At or above that value the whole name stays in slot
                    // 5 and slots 6 and 7 hold blanks.
                    if (RutNum < 50000000)
                    {
                        rs = Sub.RsDesglose(Sub.ReempalzaÑ(Dt1.Rows[i]["Rs"].ToString()).Trim()); 
                        StrMatriz[5] = Sub.RtLargo(rs[0].Trim(), 20);
                        StrMatriz[6] = Sub.RtLargo(rs[1].Trim(), 20);
                        StrMatriz[7] = Sub.RtLargo(rs[2].Trim(), 20);
                    }
                    StrMatriz[8] = Sub.RtLargo(Datos[0].ToString(), 10);
                    StrMatriz[9] = Sub.RtLargo(Datos[1].ToString(), 10);
                    StrMatriz[10] = Sub.RtLargo(Datos[2].ToString(), 10);
                    StrMatriz[11] = Sub.RtLargo(Datos[3].ToString(), 10);// Numero de Boleta
                    // Slots 12 and 14 both carry the row's date as a short date in the current
                    // culture. Convert.ToDateTime throws FormatException when Fecha is null.
                    StrMatriz[12] = Convert.ToDateTime(Dt1.Rows[i]["Fecha"].ToString()).ToShortDateString();
                    StrMatriz[13] = Sub.RtLargo("1", 3); ;
                    StrMatriz[14] = Convert.ToDateTime(Dt1.Rows[i]["Fecha"].ToString()).ToShortDateString();
                }
                else
                {
                    StrMatriz[0] = " 2";
                    StrMatriz[1] = Sub.RtLargo(RutNum.ToString(), 8);
                    StrMatriz[2] = Sub.RtLargo("0", 2);
                    StrMatriz[3] = Sub.RtLargo(Datos[3].ToString(), 10);
                    StrMatriz[4] = Sub.RtLargo(FacMes.ToString(), 2);
                    // The row's Cuenta is used when its trimmed text is longer than one character.
                    // Otherwise the DetCuenta field fills the slot, so a 0 or blank Cuenta falls
                    // back to whatever DetCuenta last held.
                    if (Dt1.Rows[i]["Cuenta"].ToString().Trim().Length > 1)
                        StrMatriz[5] = Sub.RtLargo(Dt1.Rows[i]["Cuenta"].ToString(), 7);
                    else
                        StrMatriz[5] = Sub.RtLargo(DetCuenta.ToString(), 7);
                    StrMatriz[6] = Sub.RtLargo(Dt1.Rows[i]["Cc"].ToString().Trim(), 3);
                    StrMatriz[7] = Convert.ToDateTime(Dt1.Rows[i]["Fecha"].ToString()).ToShortDateString();
                    StrMatriz[8] = Sub.RtLargo("1", 3);
                    StrMatriz[9] = Sub.RtLargo(Datos[0].ToString(), 10);
                }
            }

            return StrMatriz;
        }


        /// <summary>
        /// Writes RutCliente.HEL under Ruta, replacing any file of that name, and returns a message
        /// with the full path. For each Encabezamiento row of Ds whose Rut is not blank, it writes
        /// a header record followed by a line record, each made by joining the DatosHonSii slots
        /// with Sub.LlenaStb.
        /// </summary>
        public string GenArchCv(DataSet Ds, string Ruta, string ProvFe)
        {
            string PathFinal = Ruta + "\\" + ClassParametros.RutCliente.ToString() + ".HEL";
            Subruti Sub = new Subruti();


            // The file is closed also when a row fails.
            using (FileStream ArchFinal = new System.IO.FileStream(PathFinal, System.IO.FileMode.Create, System.IO.FileAccess.Write))
            {

                DataTable DtProv = Sub.Tabla("PROVEED", "", ClassParametros.ConexionDbf);
                DataTable MaePro = Sub.Tabla("MAEP_10", " WHERE MAEPRUT=" + ClassParametros.RutCliente.ToString(), ClassParametros.ConexionDbf);

                int RutNum;
                long[] Totales = new long[6];
                string Origen = EncabDetalle.Encabezamiento.ToString();

                System.IO.StreamWriter sw = new System.IO.StreamWriter(ArchFinal);
                StringBuilder Salida = new StringBuilder();
                string Rut = "", RutA = "";

                DataTable Dt1 = Ds.Tables[Origen];
                string[,] ConIva = new string[,] { { "" } };
                string[] StrMatriz = new string[32];

                // Rows with a blank Rut produce no records. A non-blank Rut that does not reduce
                // to digits makes Convert.ToInt32 throw and leaves the file written only partway.
                if (Dt1.Rows.Count > 0)
                {
                    //Buscamos partidas del Archivo 
                    for (int i = 0; i < Dt1.Rows.Count; i++)
                    {
                        if (Dt1.Rows[i]["Rut"].ToString().Trim().Length > 0)
                        {

                            Rut = Dt1.Rows[i]["Rut"].ToString().Replace(".", "").Replace("-", "").Replace(" ", "").Replace(",", "");
                            RutA = Rut.Substring(0, Rut.Length - 1);
                            RutNum = Convert.ToInt32(RutA);

                            System.Data.DataRow[] DtPro = DtProv.Select("MAEPRUT=" + RutNum.ToString());

                            StrMatriz = new string[33];
                
                            Sub.LlenaMatriz(ref StrMatriz, "");
                            // DatosHonSii is called twice with ParaDbf true, first with Encab true
                            // and then false, so each document gives two consecutive lines.
                            StrMatriz = DatosHonSii(ref Dt1, i,true,true,ref DtProv);

                            Salida = Sub.LlenaStb(StrMatriz);
                            sw.WriteLine(Salida.ToString());
                            StrMatriz = DatosHonSii(ref Dt1, i, false, true, ref DtProv);
                        
                            Salida = Sub.LlenaStb(StrMatriz);
                            sw.WriteLine(Salida.ToString());
                        }
                    }
                }
                // Closing the writer flushes its buffered text before the FileStream is disposed;
                // disposing only the stream would drop what the writer still holds.
                sw.Close();
            }
            return "Se generó archivo " + PathFinal;
        }

        /// <summary>
        /// Returns a copy of the imported table. Only when Dbf is true does it add Existe and EnMes
        /// at ordinals 3 and 4 and look up, for each row, the book rows with the same RENUMBOL and
        /// RERUTPRO. A match sets Existe to "Existe" and EnMes to the first match's REMES; rows
        /// without a match keep null in both columns.
        /// </summary>
        public DataTable CuadraConSii(DataTable DtSiii, string Mes, string Año, bool Dbf)
        {
            DataTable Cuadra = DtSiii.Copy();

            Subruti Sub = new Subruti();

            DataRow[] Filas;
            StringBuilder Were=new StringBuilder();
            string[] Rt=new string[] { };

            if (Dbf)
            {
                string Libro = Sub.NombreLibro(Libros.Honorarios.ToString(), Mes, Año);
                // The book is read without a filter, so a match can carry any REMES the file
                // holds, and EnMes reports which one.
                DataTable Lib = Sub.Tabla(Libro, "",ClassParametros.ConexionCliente);
                Cuadra.Columns.Add("Existe", typeof(System.String)).SetOrdinal(3);
                Cuadra.Columns.Add("EnMes", typeof(System.String)).SetOrdinal(4);

                for (int j = 0; j < Cuadra.Rows.Count; j++)
                {
                    Rt = Sub.RutConDv(Cuadra.Rows[j]["Rut"].ToString());
                    Were = new StringBuilder("RENUMBOL=" + Cuadra.Rows[j]["Nro"].ToString());
                    Were.Append(" AND RERUTPRO=" + Rt[0]);

                    Filas = Lib.Select(Were.ToString());
                    if (Filas.Length > 0)
                    {
                        Cuadra.Rows[j]["Existe"] = "Existe";
                        Cuadra.Rows[j]["EnMes"] = Filas[0]["REMES"].ToString();
                    }
                }
            }

            return Cuadra;
        }


        /// <summary>
        /// Builds a filter from the current key fields. The header text takes the company from
        /// FacRutEmpresa, while the line text takes it from ClassParametros.RutCliente.
        /// </summary>
        private string DevuelveWere(bool Encab)

        {
            string Sen = "";
            if (Encab)
            {
                Sen = " WHERE  FacRutEmpresa=" + FacRutEmpresa + " FacRutPro=" + FacRutPro + " FacTipoSii=" + FacTipoSii + " FacNumero=" + FacNumero;
            }
            else
            {
                Sen = " WHERE  DetRutEmpresa=" + ClassParametros.RutCliente + " AND DetRutPro=" + FacRutPro + " AND DetTipoSii=" + FacTipoSii + " AND DetNumero=" + FacNumero;
            }

            return Sen;
        }


        /// <summary>
        /// Deletes the header rows matched by Werep(true) and, only when that call returns true,
        /// the lines matched by Werep(false). The value returned is the last EliminaRegistro
        /// result, so true means both calls returned true.
        /// </summary>
        public bool Elimina()
        {

            bool HayError=true;
            Subruti Sub = new Subruti();
            InsUpd = TipoGrabacion.DELETE.ToString();
            Were = Werep(true);
            ClassBaseDatos Bd = new ClassBaseDatos ();
            HayError=Bd.EliminaRegistro(Tabla[0], Were);
            if (HayError)
            {
                Were = Werep(false);
                HayError = Bd.EliminaRegistro(Tabla[1], Were);

            }
            return HayError;

        }

        /// <summary>
        /// Returns {column, value text, type tag} triples in the form Bd.SqlGraba takes: 21 for the
        /// header from the Fac fields, or 14 for a line from the Det fields. Each value comes from
        /// calling ToString on its field, so a null FacGlosa makes building the header array throw
        /// NullReferenceException.
        /// </summary>
        string[,] ISqlStr(bool Encab)
        {
            string[,] IpSql = new string[1, 0];
            Subruti Sub = new Subruti();
            if (Encab)
            { 
                IpSql = new string[21, 3]{ {"FacRutEmpresa", FacRutEmpresa.ToString(), Sub.CampoTipo(FacRutEmpresa.GetType().ToString()) },
                                     {"FacMes", FacMes.ToString(), Sub.CampoTipo(FacMes.GetType().ToString()) },
                                     {"FacAno",FacAno.ToString(),Sub.CampoTipo(FacAno.GetType().ToString()) },
                                     {"FacRutPro", FacRutPro.ToString(),Sub.CampoTipo(FacRutPro.GetType().ToString()) },
                                     {"FacTipoDoc", FacTipoDoc.ToString(),Sub.CampoTipo(FacTipoDoc.GetType().ToString()) },
                                     {"FacTipoSii", FacTipoSii.ToString(),Sub.CampoTipo(FacTipoSii.GetType().ToString()) },
                                     {"FacAfe", FacAfe.ToString(),Sub.CampoTipo(FacAfe.GetType().ToString()) },
                                     {"FacNumero", FacNumero.ToString(),Sub.CampoTipo(FacNumero.GetType().ToString()) },
                                     {"FacFolio", FacFolio.ToString(),Sub.CampoTipo(FacFolio.GetType().ToString()) },
                                     {"FacFechaEm", FacFechaEm.ToString(),Sub.CampoTipo(FacFechaEm.GetType().ToString()) },
                                     {"FacFechaVen", FacFechaVen.ToString(),Sub.CampoTipo(FacFechaVen.GetType().ToString()) },
                                     {"FacCondPago", FacCondPago.ToString(),Sub.CampoTipo(FacCondPago.GetType().ToString()) },
                                     {"FacTotal", FacTotal.ToString(),Sub.CampoTipo(FacTotal.GetType().ToString()) },
                                     {"FacRetenc", FacRetenc.ToString(),Sub.CampoTipo(FacRetenc.GetType().ToString()) },
                                     {"FacRetpres", FacRetpres.ToString(),Sub.CampoTipo(FacRetpres.GetType().ToString()) },
                                     {"FacAPago", FacAPago.ToString(),Sub.CampoTipo(FacAPago.GetType().ToString()) },
                                     { "FacTc", FacTc.ToString(), Sub.CampoTipo(FacTc.GetType().ToString()) },
                                     { "FacTotalUs", FacTotalUs.ToString(), Sub.CampoTipo(FacTotalUs.GetType().ToString()) },
                                     { "FacGlosa", FacGlosa.ToString(), Sub.CampoTipo(FacGlosa.GetType().ToString()) },
                                     { "FacCuenta", FacCuenta.ToString(), Sub.CampoTipo(FacCuenta.GetType().ToString()) },
                                     { "FacCc", FacCc.ToString(), Sub.CampoTipo(FacCc.GetType().ToString()) }
                                  };
            }
            else
            {
                // Every value here comes from the Det fields, so LlenaDetalle must load the row
                // first, as GrabaBoleta does.
                IpSql = new string[14, 3]{ {"DetRutEmpresa", DetRutEmpresa.ToString(),Sub.CampoTipo(DetRutEmpresa.GetType().ToString()) },
                                        {"DetMes", DetMes.ToString(),Sub.CampoTipo(DetMes.GetType().ToString()) },
                                        {"DetAno",DetAno.ToString(),Sub.CampoTipo(DetAno.GetType().ToString()) },
                                        {"DetRutPro", DetRutPro.ToString(),Sub.CampoTipo(DetRutPro.GetType().ToString()) },
                                        {"DetTipoDoc", DetTipoDoc.ToString(),Sub.CampoTipo(DetTipoDoc.GetType().ToString()) },
                                        {"DetTipoSii", DetTipoSii.ToString(),Sub.CampoTipo(DetTipoSii.GetType().ToString()) },
                                        {"DetAfec", DetAfec.ToString(),Sub.CampoTipo(DetAfec.GetType().ToString()) },
                                        {"DetNumero", DetNumero.ToString(),Sub.CampoTipo(DetNumero.GetType().ToString()) },
                                        {"DetFechaEm", DetFechaEm.ToString(),Sub.CampoTipo(DetFechaEm.GetType().ToString()) },
                                        {"DetCuenta", DetCuenta.ToString(),Sub.CampoTipo(DetCuenta.GetType().ToString()) },
                                        {"DetCc", DetCc.ToString(),Sub.CampoTipo(DetCc.GetType().ToString()) },
                                        {"DetNet", DetNet.ToString(),Sub.CampoTipo(DetNet.GetType().ToString()) },
                                        {"DetTot", DetTot.ToString(),Sub.CampoTipo(DetTot.GetType().ToString()) },
                                        {"DetExe", DetExe.ToString(),Sub.CampoTipo(DetExe.GetType().ToString()) },
                };
            }
          
            return IpSql;
        }

        /// <summary>
        /// Period filter for the book tables: company, month and year from the object's fields,
        /// using Fac or Det column names according to Encab.
        /// </summary>
        public string WerepLibro1(bool Encab)
        {
            string Sen = " where FacRutEmpresa=" + FacRutEmpresa + " and FacMes=" + FacMes + " and FacAno=" + FacAno;
            if (!Encab)
                Sen = " WHERE  DetRutEmpresa=" + FacRutEmpresa + " and DetMes=" + FacMes + " and DetAno=" + FacAno;
            return Sen;
        }

        /// <summary>
        /// Key filter for one document, with the company taken from ClassParametros.RutCliente in
        /// both branches. The header side matches provider, SII type, document type, FacAfe and
        /// number. The line side matches the same values except the SII type, putting the Fac
        /// values into the Det columns.
        /// </summary>
        public string Werep(bool Encab)
        {
            StringBuilder Sen = new StringBuilder();
            if (Encab)
            {
                Sen.Append(" WHERE  FacRutEmpresa=" + ClassParametros.RutCliente);
                Sen.Append(" AND FacRutPro=" + FacRutPro + " AND FacTipoSii=" + FacTipoSii);
                Sen.Append(" and FacTipoDoc=" + FacTipoDoc + " and FacAfe=" + FacAfe);
                Sen.Append(" AND FacNumero="+ FacNumero);
            }
            else
            {
                Sen.Append(" WHERE  DetRutEmpresa=" + ClassParametros.RutCliente);
                Sen.Append(" AND DetRutPro=" + FacRutPro.ToString());
                Sen.Append(" AND DetTipoDoc=" + FacTipoDoc);
                Sen.Append(" and DetAfec=" + FacAfe);
                Sen.Append(" AND DetNumero=" + FacNumero);
            }
            return Sen.ToString();
        }

        /// <summary>
        /// Year filter with ordering, used by RecupAño. The header side uses FacAno but the line
        /// side uses DetAno, so DetAno must hold the same year before this is called.
        /// </summary>
        public string WereAño(bool Encab)
        {
        StringBuilder Sen = new StringBuilder();
            if (Encab)
            {
                Sen.Append(" WHERE  FacRutEmpresa=" + ClassParametros.RutCliente);
                Sen.Append(" AND FacAno=" + FacAno);
                Sen.Append(" order by FacRutPro,FacMes");
            }
            else
            {
                Sen.Append(" WHERE  DetRutEmpresa=" + ClassParametros.RutCliente);
                Sen.Append(" AND DetAno=" + DetAno);
                Sen.Append(" order by DetRutPro,DetMes");
            }
            return Sen.ToString();
        }

        /// <summary>
        /// Checks the items named by Cual and returns false if any check fails. Error texts are
        /// joined with Bd.Msj into ClassParametros.Mensaje, which is overwritten even when no error
        /// occurs. "Detalle" checks the header account and the number; each Validadores code checks
        /// one item, and Cuenta, CuentaDet and CentroCosto also put the name they find into
        /// MensajeValidador.
        /// </summary>
        public bool Validador(string Cual)
        {
            Subruti Sub = new Subruti();

            bool Iguales = true;
            ClassBaseDatos Bd = new ClassBaseDatos();
            string Msj = "";
            
            if (Cual== "Detalle")
            {  
                // The seven-digit rule is a length test on the integer's text: 1101001 passes,
                // while 110100 fails, and so does 0, the value of an unset account.
                if (FacCuenta.ToString().Trim().Length != 7)
                {
                    Msj = Bd.Msj(Msj, "Cuenta Encab. debe ser de 7 digitos");
                    Iguales = false;
                }

                // The account is looked up in PLCUENT through ClassBaseDatos even when the object
                // was built in DBF mode.
                DetalleCuentaFact = Bd.TablaConFiltro(Tablas.PLCUENT.ToString(), "SELECT * FROM PLCUENT WHERE PCTCODI=" + FacCuenta.ToString());
                if (DetalleCuentaFact.Rows.Count == 0)
                {
                    Msj = Bd.Msj(Msj, "Cuenta no exite en el maestro");
                    Iguales = false;
                }

                if (FacNumero <= 0)
                {
                    Msj = Bd.Msj(Msj, "Número debe ser mayor a Cero");
                    Iguales = false;
                }
            }
            else
            {
                if (Cual == Validadores.Cuenta.ToString())
                {
                    if (FacCuenta.ToString().Trim().Length != 7)
                    {
                        Msj = Bd.Msj(Msj, "Cuenta debe ser de 7 digitos");
                        Iguales = false;
                    }

                    DetalleCuentaFact = Bd.TablaConFiltro(Tablas.PLCUENT.ToString(), "SELECT * FROM PLCUENT WHERE PCTCODI=" + FacCuenta.ToString());
                    if (DetalleCuentaFact.Rows.Count == 0)
                    {
                        Msj = Bd.Msj(Msj, "Cuenta no exite en el maestro");
                        Iguales = false;
                    }
                    else
                        MensajeValidador = DetalleCuentaFact.Rows[0]["PCTNOMB"].ToString().Trim();
                }
                 // Cuenta and CuentaDet are tested by separate if statements and the other codes
                 // by an else-if chain. Cual holds a single value, so at most one branch runs.
                 if (Cual == Validadores.CuentaDet.ToString())
                {
                    if (DetCuenta.ToString().Trim().Length != 7)
                        {
                            Msj = Bd.Msj(Msj, "Cuenta debe ser de 7 digitos");
                            Iguales = false;
                        }

                        DetalleCuentaDetalle = Bd.TablaConFiltro(Tablas.PLCUENT.ToString(), "SELECT * FROM PLCUENT WHERE PCTCODI=" + DetCuenta.ToString());
                        if (DetalleCuentaDetalle.Rows.Count == 0)
                        {
                            Msj = Bd.Msj(Msj, "Cuenta no exite en el maestro");
                            Iguales = false;
                        }
                        else
                            MensajeValidador = DetalleCuentaDetalle.Rows[0]["PCTNOMB"].ToString().Trim();
                    
                }
                // A missing cost centre only changes MensajeValidador; it adds no error text and
                // leaves the result true.
                if (Cual == Validadores.CentroCosto.ToString())
                {
                        DetalleCc = Bd.TablaConFiltro(Tablas.CentroCosto.ToString(), "SELECT * FROM CentroCosto WHERE CcCodigo=" + DetCc.ToString());
                        if (DetalleCc.Rows.Count == 0)
                            MensajeValidador = "Centro de costo no existe";
                        else
                            MensajeValidador = DetalleCc.Rows[0]["CcNombre"].ToString().Trim();
                }
                else  
                if (Cual == Validadores.Numero.ToString())
                {
                    if (FacNumero <= 0)
                    {
                        Msj = Bd.Msj(Msj, "Número debe ser mayor a Cero");
                        Iguales = false;
                    }
                }
                else 
                if (Cual == Validadores.Rut.ToString())
                {
                    // Sub.validarut(FacRutPro) gives the expected check digit, compared as text
                    // with FacDv; the error message quotes the expected value.
                    if (Sub.validarut(FacRutPro) != FacDv)
                    {
                        Msj = Bd.Msj(Msj, " Rut erróneo, digito correcto es " + Sub.validarut(FacRutPro));
                        Iguales = false;
                    }
                }
            }
            ClassParametros.Mensaje = Msj;
            return Iguales;
        }

        /// <summary>
        /// Loads the document matched by Werep into the fields and TablaDetalle. LlenaEncab takes
        /// the first header row, or sets period defaults when there is none. SiExisteDocumento then
        /// sets InsUpd and Existe.
        /// </summary>
        public void RecuperaBoleta()
        {
            Subruti Sub = new Subruti();
            ClassBaseDatos Bd = new ClassBaseDatos();

            System.Data.DataTable Dt1 = Bd.TablaConFiltro(Tabla[0], "SELECT * FROM " + Tabla[0] + Werep(true));
            System.Data.DataTable Dt2 = Bd.TablaConFiltro(Tabla[1], "SELECT * FROM " + Tabla[1] + Werep(false));

            // Sub.LlenaCeroNulo is given FacFolio and 0 before LlenaEncab runs, because LlenaEncab
            // converts FacFolio with Convert.ToInt32, which throws on empty text.
            Sub.LlenaCeroNulo(new string[] { "FacFolio" }, 0, ref Dt1, true);

            LlenaEncab(Dt1);
            if (SiExisteDocumento())
            {
                // For an existing document, the stored month and year replace the object's period,
                // so later folios and saves use the document's own month.
                FacMes= Convert.ToInt32(Dt1.Rows[0]["FacMes"].ToString());
                FacAno = Convert.ToInt32(Dt1.Rows[0]["FacAno"].ToString());
                Existe = true;
            }

            // TablaDetalle is replaced even when no document was found, in which case it holds the
            // empty result of the same line query.
            TablaDetalle = Dt2;

        }
       
        /// <summary>
        /// Copies the first row's amounts, dates, account and folio into the fields. Each value is
        /// converted from text, so a null in a numeric or date column throws FormatException, and
        /// FacRetenc, FacRetpres and FacAPago go through Convert.ToInt32, so values outside Int32
        /// throw OverflowException. With no rows, FacGlosa, FacFolio and the key fields keep their
        /// values.
        /// </summary>
        public void LlenaEncab(System.Data.DataTable Dt)
        {
            if (Dt.Rows.Count > 0)
            {
        
                FacFechaEm = Convert.ToDateTime(Dt.Rows[0]["FacFechaEm"].ToString());
                FacFechaVen = Convert.ToDateTime(Dt.Rows[0]["FacFechaVen"].ToString());
                FacTotal = Convert.ToInt64 (Dt.Rows[0]["FacTotal"].ToString());
                FacTc = Convert.ToDouble (Dt.Rows[0]["FacTc"].ToString());
                FacTotalUs = Convert.ToDouble(Dt.Rows[0]["FacTotalUs"].ToString());
                FacGlosa = Dt.Rows[0]["FacGlosa"].ToString();
                FacCuenta = Convert.ToInt32(Dt.Rows[0]["FacCuenta"].ToString());
                FacCc = Convert.ToInt32(Dt.Rows[0]["FacCc"].ToString());
                FacFolio = Convert.ToInt32(Dt.Rows[0]["FacFolio"].ToString());
                FacRetenc = Convert.ToInt32(Dt.Rows[0]["FacRetenc"].ToString());
                FacRetpres= Convert.ToInt32(Dt.Rows[0]["FacRetpres"].ToString());
                FacAPago= Convert.ToInt32(Dt.Rows[0]["FacAPago"].ToString());
            }
            else
            {
                // new DateTime throws ArgumentOutOfRangeException unless FacMes is 1 to 12 and
                // FacAno is 1 to 9999. Month 3 of 2024, for example, gives the 1st of March as the
                // issue date and the 1st of April as the due date.
                FacFechaEm = new DateTime(FacAno, FacMes, 1);
                FacFechaVen = new DateTime(FacAno, FacMes, 1).AddMonths(1);
                FacTotal = 0;
                FacTc = 0;
                FacTotalUs = 0;
                FacCuenta = 0;
                FacCc = 0;
                FacRetenc = 0;
                FacRetpres = 0;
                FacAPago = 0;
            }

        }

        /// <summary>
        /// Loads row Registro of Dt into the Det fields ahead of ISqlStr(false). Document type, SII
        /// type, FacAfe, company, month and year come from the header fields, not the row, so every
        /// saved line follows the header, and DetExe is set to 0. DetRutRef, DetDocRef and DetTot
        /// use TryParse and become 0 when blank, while the other numeric and date columns throw on
        /// null.
        /// </summary>
        public void LlenaDetalle(System.Data.DataTable Dt, int Registro)
        {
            if (Dt.Rows.Count > 0)
            {
                DataRow dr = Dt.Rows[Registro];

                string Numero = dr["DetNumero"].ToString();
  
                DetRutPro= Convert.ToInt32( Dt.Rows[Registro]["DetRutPro"].ToString());
                DetTipoSii = FacTipoSii;
                DetNumero = Convert.ToInt64(Dt.Rows[Registro]["DetNumero"].ToString().Trim()); ;
                DetFechaEm = Convert.ToDateTime(Dt.Rows[Registro]["DetFechaEm"].ToString());
                DetCuenta = Convert.ToInt32(Dt.Rows[Registro]["DetCuenta"].ToString());
                DetCc = Convert.ToInt32(Dt.Rows[Registro]["DetCc"].ToString());
                DetNet = Convert.ToInt64(Dt.Rows[Registro]["DetNet"].ToString());
                int.TryParse(Dt.Rows[Registro]["DetRutRef"].ToString(), out DetRutRef);
                Int64.TryParse(Dt.Rows[Registro]["DetDocRef"].ToString(), out DetDocRef);
                Int64.TryParse(Dt.Rows[Registro]["DetTot"].ToString(), out DetTot);
                DetTipoDoc = FacTipoDoc;
                DetAfec = FacAfe;
                DetRutEmpresa = FacRutEmpresa;
                DetMes = FacMes;
                DetAno = FacAno;
                DetExe = 0;
            }
            else
            {

                
                // With an empty table only some fields are reset; DetRutPro, DetNumero and DetNet
                // keep their previous values.
                DetFechaEm = new DateTime(FacAno, FacMes, 1);
                DetCuenta = 0;
                DetCc = 0; ;
                DetExe = 0;
                DetTot = 0;
                DetRutRef = 0;
                DetDocRef = 0;
                
            }

        }

        /// <summary>
        /// Counts the header rows matched by Werep(true), then sets InsUpd to INSERT or UPDATE and
        /// Existe to match. It also clears Were, which GrabaBoleta relies on as the empty filter
        /// for an insert.
        /// </summary>
        public bool SiExisteDocumento()
        {
            bool Si=false;
            Existe = false;
            ClassBaseDatos Bd = new ClassBaseDatos();
            Were = "";
            Si=Bd .ExisteRegistro("SELECT COUNT(FacRutPro) FROM "+Tabla[0]  + Werep(true));

            if (!Si)
            {
                InsUpd = TipoGrabacion.INSERT.ToString();

            }
            else
            {
                InsUpd = TipoGrabacion.UPDATE.ToString();
                Existe = true;
            }
            return Si;
        }


       

        /// <summary>
        /// Removes every TablaDetalle row whose DetCuenta, DetCc and DetNet text equal the
        /// arguments. After each removal the scan restarts at row 0, because AcceptChanges takes
        /// the row out and shifts the later indexes, so three matching rows take four passes. The
        /// comparison is exact text, so "100" does not match "100.00". Removed rows are gone from
        /// the table, so GrabaBoleta does not insert them again.
        /// </summary>
        public void EliminaLinea(string cuenta, string cc, string monto)
        {
            bool Repetir = true;
            while (Repetir)
            {
                Repetir = false;
                for (int Fila = 0; Fila < TablaDetalle.Rows.Count; Fila++)
                {
                    if (TablaDetalle.Rows[Fila]["DetCuenta"].ToString() == cuenta && TablaDetalle.Rows[Fila]["DetCc"].ToString() == cc && TablaDetalle.Rows[Fila]["DetNet"].ToString() == monto)
                    {
                         TablaDetalle.Rows[Fila].Delete();
                        Repetir = true;
                        TablaDetalle.AcceptChanges();
                        break;

                    }
                }
            }
        }

        /// <summary>
        /// Writes the line values into TablaDetalle, as a new row or over row NumeroLineaDetalle.
        /// Key and period columns come from the header fields and DetFechaEm from FacFechaEm, and
        /// the method returns true in both cases.
        /// </summary>
        public bool AgregaLinea()
        {
            //actualiza o inserta Detalle de la factura
            if (DetalleLineaNueva)
            {
                //Agrega Detalle
                DataRow dr = TablaDetalle.NewRow();

                dr["DetRutEmpresa"] = FacRutEmpresa;
                dr["DetMes"] = FacMes;
                dr["DetAno"] = FacAno;
                dr["DetRutPro"] = FacRutPro;
                dr["DetTipoDoc"] = FacTipoDoc;
                dr["DetTipoSii"] = FacTipoSii;
                dr["DetAfec"] = FacAfe;
                dr["DetNumero"] = FacNumero;
                dr["DetFechaEm"] = FacFechaEm;
                dr["DetCuenta"] = DetCuenta;
                dr["DetCc"] = DetCc;
                dr["DetNet"] = DetNet;
                dr["DetExe"] = DetExe;
                dr["DetTot"] = DetTot;
                


                TablaDetalle.Rows.Add(dr);
            }
            else
            {
          

                TablaDetalle.Rows[NumeroLineaDetalle]["DetRutEmpresa"] = FacRutEmpresa;
                TablaDetalle.Rows[NumeroLineaDetalle]["DetMes"] = FacMes;
                TablaDetalle.Rows[NumeroLineaDetalle]["DetAno"] = FacAno;
                TablaDetalle.Rows[NumeroLineaDetalle]["DetRutPro"] = FacRutPro;
                TablaDetalle.Rows[NumeroLineaDetalle]["DetTipoDoc"] = FacTipoDoc;
                TablaDetalle.Rows[NumeroLineaDetalle]["DetTipoSii"] =FacTipoSii;
                TablaDetalle.Rows[NumeroLineaDetalle]["DetAfec"] = FacAfe;
                TablaDetalle.Rows[NumeroLineaDetalle]["DetNumero"] = FacNumero;
                TablaDetalle.Rows[NumeroLineaDetalle]["DetFechaEm"] = FacFechaEm;
                TablaDetalle.Rows[NumeroLineaDetalle]["DetCuenta"] = DetCuenta;
                TablaDetalle.Rows[NumeroLineaDetalle]["DetCc"] = DetCc;
                TablaDetalle.Rows[NumeroLineaDetalle]["DetNet"] = DetNet;
                TablaDetalle.Rows[NumeroLineaDetalle]["DetExe"] = DetExe;
                TablaDetalle.Rows[NumeroLineaDetalle]["DetTot"] = DetTot;

         }
            return true;
        }

        /// <summary>
        /// True when the DetNet sum of the lines equals FacTotal and FacAPago equals FacTotal -
        /// FacRetenc - FacRetpres. A total of 100000 with 13750 and 1250 withheld, 85000 to pay and
        /// lines summing to 100000 passes; lines summing to 90000 fail.
        /// </summary>
        public bool Cuadrada()
        {
            bool Iguales = false;

            Int64[] Cuadra;
            
            Cuadra = Cuadratura();

            if (Cuadra[0] == Cuadra[3] & Cuadra[2] == ( Cuadra[0] - Cuadra[1] - Cuadra[5]) )
                Iguales = true;

            return Iguales;
        }

        /// <summary>
        /// Slot 0 holds FacTotal, 1 FacRetenc, 2 FacAPago, 3 the DetNet sum over TablaDetalle, 4
        /// slot 0 minus slot 3, and 5 FacRetpres. With no lines, or when Compute returns null, slot
        /// 3 stays 0 and slot 4 equals the total. TablaDetalle must not be null.
        /// </summary>
        public Int64[] Cuadratura()
        {
            Int64[] Cuadra = new Int64[6];
            Cuadra[0] = FacTotal;
            Cuadra[1] = FacRetenc;
            Cuadra[2] = FacAPago;
            Cuadra[5] = FacRetpres;

            if (TablaDetalle.Rows.Count > 0)
            {
                Int64.TryParse(TablaDetalle.Compute("SUM(DetNet)", "").ToString(), out Cuadra[3]); 
            }
            Cuadra[4] = Cuadra[0] - Cuadra[3];
            return Cuadra;
        }

        /// <summary>
        /// Saves the current document. SiExisteDocumento chooses INSERT or UPDATE (an update is
        /// filtered by Werep), Folio sets FacFolio, and then the header is written. Only if the
        /// header write succeeds are the lines inserted from TablaDetalle through LlenaDetalle and
        /// ISqlStr(false), each line recording its account as the provider's last one; the header
        /// account is recorded last, with the flag set to false.
        /// </summary>
        public bool GrabaBoleta()
        {
            bool Hay=true;
            ClassBaseDatos Bd = new ClassBaseDatos();

            if (SiExisteDocumento())
            {
                Were = Werep(true);
            }

            Folio();

            StringBuilder IpSql = new StringBuilder();

            IpSql.Append(Bd.SqlGraba(Tabla[0], ISqlStr(true), InsUpd, Were, false));
            Hay = Bd.Graba(IpSql.ToString());
            
            if (Hay)
            {
                // The stored lines are deleted and inserted again rather than updated, so
                // TablaDetalle must hold every line of the document, including lines that were not
                // edited.
                if (Existe)
                {
                    Bd.EliminaRegistro(Tabla[1], Werep(false));
                }

                // Were is emptied because line inserts take no filter.
                Were = "";

                ClassClientes Cls = new ClassClientes();

               

                for (int i = 0; i < TablaDetalle.Rows.Count; i++)
                {
                    // LlenaDetalle copies row i into the Det fields, so after the loop those
                    // fields hold the last line's values.
                    LlenaDetalle(TablaDetalle, i);
                    // A line that fails makes the result false.
                    Hay &= Bd.Graba(Bd.SqlGraba(Tabla[1], ISqlStr(false), TipoGrabacion.INSERT.ToString(), Were, false));

                    Cls.C_CRut = DetRutPro;
                    Cls.UltimaCta_ = DetCuenta.ToString();

                    Cls.GrabaUltimaCta(Libros.Ingresos.ToString(), true);
                }

                //Cuenta en el Maestro por Defaul a la ultima que se uso en la boleta
                Cls.C_CRut = FacRutPro;
                Cls.UltimaCta_ = FacCuenta.ToString();
                Cls.GrabaUltimaCta(Libros.Ingresos.ToString(), false);
            }
            return Hay;
        }

        /// <summary>
        /// Keeps the current FacFolio for an existing document. For a new one it adds 1 to the
        /// value Bd.Folio returns for the client's month and year; when that value is 0 it starts
        /// at the month number followed by 0001, so month 3 gives 30001 and month 11 gives 110001.
        /// The result is stored in FacFolio and returned.
        /// </summary>
        int Folio()
        {
            int MaxFolio = FacFolio;
            if (!Existe)
            {
                ClassBaseDatos Bd = new ClassBaseDatos();
                string Qry;
                Qry = " WHERE  FacRutEmpresa=" + ClassParametros.RutCliente + " AND FacMes=" + FacMes + " AND FacAno=" + FacAno;
                MaxFolio = Bd.Folio(Tabla[0].ToString(), Qry);
                if (MaxFolio == 0)
                    MaxFolio = Convert.ToInt32(FacMes.ToString() + "0001");
                else
                    MaxFolio = MaxFolio + 1;
            }

            FacFolio = MaxFolio;
            return MaxFolio;
        }

        /// <summary>
        /// Copies each header row of the DBF book for FacMes/FacAno into the database through
        /// GrabaBoleta, one document per row. For each row it sets document and SII type to 0,
        /// FacGlosa to "Honorarios", the account to the company's EmCtHonxpa_, and the folio to
        /// RECORREL, which Folio replaces when the document is new. TablaDetalle is rebuilt from
        /// the DBF lines with matching DCORUT and DCONUM. Returns false if any save returned false,
        /// after trying every row.
        /// </summary>
        public bool TraspasoLibro()
        {
            bool Hay = true;

            DataSet Ds = RecupArchivos(Libros.Honorarios.ToString(), FacMes.ToString(), FacAno.ToString(), true);
            string Encab = EncabDetalle.Encabezamiento.ToString();
            string Deta = EncabDetalle.Detalle.ToString();
            DataRow[] DetFila;
            DataRow dr;



            long[] Datos = new long[5];

            ClassEmpresas Em = new ClassEmpresas();
            Em.EmRut_ = ClassParametros.RutCliente;
            Em.RecuperaDatosDbf();

            for (int i = 0; i < Ds.Tables[Encab].Rows.Count; i++)
            {
                // An empty table makes LlenaEncab reset the amounts and period dates. A blank
                // REFECHA or REFEVEN still ends up as DateTime.MinValue, because TryParse writes
                // its out value even when it fails.
                LlenaEncab(new DataTable());
           
                FacTipoDoc = 0;
                FacTipoSii = 0;
                FacAfe = 0;
                Datos[0] = 0;
                long.TryParse(Ds.Tables[Encab].Rows[i]["RERETEN"].ToString(), out Datos[0]);
                // FacAfe becomes 1 only when RERETEN parses to 0, which includes a blank cell.
                // Because FacAfe is part of the Werep key, it also decides which stored document a
                // row matches.
                if (Datos[0] == 0)
                    FacAfe = 1;
                DateTime.TryParse(Ds.Tables[Encab].Rows[i]["REFECHA"].ToString(), out FacFechaEm);
                DateTime.TryParse(Ds.Tables[Encab].Rows[i]["REFEVEN"].ToString(), out FacFechaVen);
                Int64.TryParse(Ds.Tables[Encab].Rows[i]["REBRUTO"].ToString(), out FacTotal);
                Int64.TryParse(Ds.Tables[Encab].Rows[i]["RERETEN"].ToString(), out FacRetenc);
                Int64.TryParse(Ds.Tables[Encab].Rows[i]["REAPAGO"].ToString(), out FacAPago); 
                int.TryParse(Ds.Tables[Encab].Rows[i]["RERUTPRO"].ToString(), out FacRutPro);
                Int64.TryParse(Ds.Tables[Encab].Rows[i]["RENUMBOL"].ToString(),out FacNumero);
                FacTc = 0;
                FacTotalUs = 0;
                FacGlosa = "Honorarios";
                FacCuenta = Em.EmCtHonxpa_;
                FacCc = 0;
                int.TryParse(Ds.Tables[Encab].Rows[i]["RECORREL"].ToString(),out FacFolio);
                DetFila=Ds.Tables[Deta].Select("DCORUT=" + FacRutPro.ToString() + " AND DCONUM=" + FacNumero.ToString());
                
                // DetalleVacio supplies the line table's columns with no rows, so the text values
                // from the DBF are converted to the database column types when assigned below.
                TablaDetalle = DetalleVacio();
                
                if (DetFila.Length>0)
                {
                    for(int j=0;j<DetFila.Length;j++) { 
      
                        dr = TablaDetalle.NewRow();
           
                        dr["DetRutEmpresa"] = FacRutEmpresa;
                        dr["DetMes"] = FacMes;
                        dr["DetAno"] = FacAno;
                        dr["DetRutPro"] = FacRutPro;
                        dr["DetNumero"] = FacNumero;
                        dr["DetFechaEm"] = FacFechaEm;
                        dr["DetCuenta"] = DetFila[j]["DCOCTA"].ToString();
                        dr["DetCc"] = DetFila[j]["DCOCCO"].ToString();
                        dr["DetNet"] = DetFila[j]["DCOTOT"].ToString();

                        

                        TablaDetalle.Rows.Add(dr);
                    }
                }
     
                Hay &= GrabaBoleta();
            }
            return Hay;
        }

        /// <summary>
        /// Returns the year's header and line tables. In DBF mode it uses the December book name
        /// for FacAno, ordering headers by provider and month, and names the line table HOD plus
        /// characters 3 to 7 of that name. When that file is missing, two fixed tables from
        /// ConexionDbf are read and emptied, so the caller gets their columns with no rows. In
        /// database mode the WereAño filters are used.
        /// </summary>
        public DataSet RecupAño(bool Dbf)
        {
            Subruti Sub = new Subruti();

            DataSet Datos = new DataSet();
            DataTable LibroHon = new DataTable();
            DataTable DetHon = new DataTable();
            ClassBaseDatos Bd = new ClassBaseDatos();
            string Del, Order;

            if (Dbf)
            {
                Del = "HOD";
                Order = " order by RERUTPRO,REMES";
                if (Sub.ExisteArchivo(false, Sub.NombreLibro(Libros.Honorarios.ToString(), "12", FacAno.ToString())))
                {
                    LibroHon = Sub.Tabla(Sub.NombreLibro(Libros.Honorarios.ToString(),"12", FacAno.ToString()), Order,ClassParametros.ConexionCliente);
                    DetHon = Sub.Tabla(Del + Sub.NombreLibro(Libros.Honorarios.ToString(), "12", FacAno.ToString()).Substring(3, 5),"", ClassParametros.ConexionCliente);
                }
                else
                {
                    LibroHon = Sub.Tabla("HONCODAA","",ClassParametros.ConexionDbf);
                    DetHon = Sub.Tabla("ACODMMAA","",ClassParametros.ConexionDbf);
                    LibroHon.Rows.Clear();
                    LibroHon.AcceptChanges();
                    DetHon.Rows.Clear();
                    DetHon.AcceptChanges();
                }
            }
            else
            {
                LibroHon = Bd.TablaConFiltro(Tabla[0], "SELECT * FROM " + Tabla[0] + WereAño(true));
                DetHon = Bd.TablaConFiltro(Tabla[1], "SELECT * FROM " + Tabla[1] + WereAño(false));
            }

            LibroHon.TableName = EncabDetalle.Encabezamiento.ToString();
            DetHon.TableName = EncabDetalle.Detalle.ToString();
            Datos.Tables.Add(LibroHon);
            Datos.Tables.Add(DetHon);
            return Datos;
        }

        /// <summary>
        /// Returns the header and line tables for one month. In DBF mode the line table is HOD, or
        /// HON for the Compras book, plus characters 3 to 7 of the book name; a missing book falls
        /// back to fixed tables on ConexionDbf with the same filters. The REMES and DCONET filters
        /// take FacMes, while Mes and Año only choose the file name.
        /// </summary>
        public DataSet RecupArchivos(string Libro, string Mes, string Año, bool Dbf)
        {
            Subruti Sub = new Subruti();
            System.Data.DataTable LibroHon = new System.Data.DataTable();
            System.Data.DataTable DetHon = new System.Data.DataTable();
            ClassBaseDatos Bd = new ClassBaseDatos();
            string Del, Condic;

            if (Dbf)
            {
                Del = "HOD";
                if (Libro == Libros.Compras.ToString())
                    Del = "HON";
                Condic = " WHERE REMES=" + FacMes;
                if (Sub.ExisteArchivo(false, Sub.NombreLibro(Libro, Mes, Año)))
                {
                    LibroHon = Sub.Tabla(Sub.NombreLibro(Libro, Mes, Año), Condic, ClassParametros.ConexionCliente);
                    Condic = " WHERE DCONET=" + FacMes;
                    DetHon = Sub.Tabla( Del + Sub.NombreLibro(Libro, Mes, Año).Substring(3, 5), Condic,ClassParametros.ConexionCliente);
                }
                else
                {
                    LibroHon = Sub.Tabla("HONCODAA", Condic,ClassParametros.ConexionDbf);
                    Condic = " WHERE DCONET=" + FacMes;
                    DetHon = Sub.Tabla("ACODMMAA", Condic, ClassParametros.ConexionDbf);
                }
            }
            else
            {
                LibroHon = Bd.TablaConFiltro(Tabla[0], "SELECT * FROM " + Tabla[0] + WerepLibro1(true));
                DetHon = Bd.TablaConFiltro(Tabla[1], "SELECT * FROM " + Tabla[1] + WerepLibro1(false));
            }

            LibroHon.TableName = EncabDetalle.Encabezamiento.ToString();
            DetHon.TableName = EncabDetalle.Detalle.ToString();
            System.Data.DataSet Datos = new System.Data.DataSet();
            Datos.Tables.Add(LibroHon);
            Datos.Tables.Add(DetHon);
            return Datos;
        }

        /// <summary>
        /// Runs the line query for the current key and returns Clone(), which copies the columns
        /// and constraints but no rows.
        /// </summary>
        public System.Data.DataTable DetalleVacio()
        {
            ClassBaseDatos Bd = new ClassBaseDatos();
            System.Data.DataTable DetFactVaci = Bd.TablaConFiltro(Tabla[1], "SELECT * FROM " + Tabla[1] +Werep(false));
            System.Data.DataTable DetFactVacio = DetFactVaci.Clone();
            

            return DetFactVacio;
        }

        /// <summary>
        /// Looks a name up in the tables the constructor loaded: accounts in PlanCta by PCTCODI,
        /// and cost centres in Cc by COSCODI in DBF mode or by CcCodigo otherwise. Returns "No
        /// existe" when nothing matches. Codigo goes into the filter expression as written, so it
        /// must be a numeric literal or Select throws.
        /// </summary>
        public string NombreCtaCc(bool Cuenta, string Codigo)
        {
            
            string Nombre = "No existe";
            DataRow[] Dr;
            if (Cuenta)
            {
                Dr = PlanCta.Select("PCTCODI=" + Codigo);
                if (Dr.Length > 0)
                    Nombre = Dr[0]["PCTNOMB"].ToString();
            }
            else
            {
                if (Dbf)
                {
                    Dr = Cc.Select("COSCODI=" + Codigo);
                    if (Dr.Length > 0)
                        Nombre = Dr[0]["COSNOMB"].ToString();
                }
                else
                {
                    Dr = Cc.Select("CcCodigo=" + Codigo);
                    if (Dr.Length > 0)
                        Nombre = Dr[0]["CcNombre"].ToString();
                }
            }

            return Nombre;
        }

        /// <summary>
        /// Updates only FacGlosa on the header row matched by Werep(true), with the type tag from
        /// TipoCampo; FacGlosa must not be null.
        /// </summary>
        public bool GrabaModifGlosa()
        {
            bool Hay = true;

            ClassBaseDatos Bd = new ClassBaseDatos();
            string[,] IpSql;

            IpSql = new string[1, 3] { { "FacGlosa", FacGlosa.ToString(), TipoCampo(FacGlosa.GetType().ToString() ) } };
            Hay = Bd.Graba(Bd.SqlGraba(Tabla[0], IpSql, TipoGrabacion.UPDATE.ToString(), Werep(true), false));

            return Hay;
        }

        /// <summary>
        /// Maps a runtime type name to a TiposCampos value: Int32, Int64 and Double give Numero,
        /// String gives Caracter, DateTime gives Fecha, and any other name gives an empty string.
        /// </summary>
        string TipoCampo(string Tipo)
        {
            string Resp = "";
            switch (Tipo)
            {
                case "System.Int32":
                case "System.Int64":
                case "System.Double":
                    Resp = TiposCampos.Numero.ToString();
                    break;
                case "System.String":
                    Resp = TiposCampos.Caracter.ToString();
                    break;
                case "System.DateTime":
                    Resp = TiposCampos.Fecha.ToString();
                    break;
            }

            return Resp;
        }

        /// <summary>
        /// Updates only FacFechaVen on the matched header row; the date is sent as
        /// DateTime.ToString text in the current culture.
        /// </summary>
        public bool GrabaModifVencim()
        {
            bool Hay = true;

            ClassBaseDatos Bd = new ClassBaseDatos();
            string[,] IpSql;

            IpSql = new string[1, 3] { { "FacFechaVen", FacFechaVen.ToString(), TipoCampo(FacFechaVen.GetType().ToString()) } };
            Hay = Bd.Graba(Bd.SqlGraba(Tabla[0], IpSql, TipoGrabacion.UPDATE.ToString(), Werep(true), false));

            return Hay;
        }
        
        /// <summary>
        /// Changes the account and cost centre of stored lines. With TodaFacProv it updates every
        /// line of the provider for FacAno (werepRut); otherwise it updates only the current
        /// document's lines (Werep(false)), also rewriting their period, SII type, FacAfe and
        /// number from the header fields. In both cases DetCuenta is then recorded as the
        /// provider's last account, whatever the update returned.
        /// </summary>
        public bool GrabaModifDetalle (bool TodaFacProv)
        {
            bool Hay = true;
            ClassBaseDatos Bd = new ClassBaseDatos();
            string Con = Werep(false);
            if (TodaFacProv)
            {
                Con = werepRut();
                Hay = Bd.Graba(Bd.SqlGraba(Tabla[1], ISqlStrDetAño(), TipoGrabacion.UPDATE.ToString(), Con, false));
            }
            else
            {
                Hay = Bd.Graba(Bd.SqlGraba(Tabla[1], ISqlStrDet(), TipoGrabacion.UPDATE.ToString(), Con, false));
            }
            ClassClientes Cls = new ClassClientes();
            Cls.C_CRut = FacRutPro;
            Cls.UltimaCta_ = DetCuenta.ToString();
            Cls.GrabaUltimaCta(Libros.Ingresos.ToString(), true);

            return Hay;
        }

        /// <summary>
        /// Besides DetCuenta and DetCc, this writes the company, year and provider from the Fac
        /// fields.
        /// </summary>
        string[,] ISqlStrDetAño()
        {
            string[,] IpSql;

            IpSql = new string[5, 3] { {"DetRutEmpresa", FacRutEmpresa.ToString(),TipoCampo(FacRutEmpresa.GetType().ToString() ) },
                                        {"DetAno",FacAno.ToString(),TipoCampo(FacAno.GetType().ToString())},
                                        {"DetRutPro", FacRutPro.ToString(),TipoCampo(FacRutPro.GetType().ToString() ) },

                                        {"DetCuenta", DetCuenta.ToString(),TipoCampo(DetCuenta.GetType().ToString() ) },
                                        {"DetCc", DetCc.ToString(),TipoCampo(DetCc.GetType().ToString() ) }


                                };
            return IpSql;
        }

        /// <summary>
        /// Filter for all lines of one provider in one year for the client company in
        /// ClassParametros.RutCliente.
        /// </summary>
        public string werepRut()
        {
            StringBuilder Sen = new StringBuilder();
          
                Sen.Append(" WHERE  DetRutEmpresa=" + ClassParametros.RutCliente);
                Sen.Append(" AND DetRutPro=" + FacRutPro + " and DetAno=" + FacAno);
            
            return Sen.ToString();
        }

        /// <summary>
        /// Nine triples for one document's lines. Every matched line receives the same DetCuenta
        /// and DetCc, so a document spread over several accounts ends up with a single account.
        /// </summary>
        string[,] ISqlStrDet()
        {
            string[,] IpSql;

            IpSql = new string[9, 3] { {"DetRutEmpresa", FacRutEmpresa.ToString(),TipoCampo(FacRutEmpresa.GetType().ToString() ) },
                                        {"DetMes", FacMes.ToString(),TipoCampo(FacMes.GetType().ToString() ) },
                                        {"DetAno",FacAno.ToString(),TipoCampo(FacAno.GetType().ToString() ) },
                                        {"DetRutPro", FacRutPro.ToString(),TipoCampo(FacRutPro.GetType().ToString() ) },
                                        {"DetTipoSii", FacTipoSii.ToString(),TipoCampo(FacTipoSii.GetType().ToString() ) },
                                        {"DetAfec", FacAfe.ToString(),TipoCampo(FacAfe.GetType().ToString() ) },
                                        {"DetNumero", FacNumero.ToString(),TipoCampo(FacNumero.GetType().ToString() ) },
                                        {"DetCuenta", DetCuenta.ToString(),TipoCampo(DetCuenta.GetType().ToString() ) },
                                        {"DetCc", DetCc.ToString(),TipoCampo(DetCc.GetType().ToString() ) }


                                };
            return IpSql;
        }

        /// <summary>
        /// Returns the three values of the row whose date range contains Fecha. Column 1 is the
        /// rate that RetPresSolidario multiplies by, and column 0 is the same rate times 100. A
        /// 2024 date gives {13.75, 0.1375, 0.8625}, and any date from 2028 on gives the last row.
        /// Dates before 1900-01-01, such as DateTime.MinValue from a failed parse, match no row and
        /// keep the default {10, 0.1, 0}.
        /// </summary>
        public double[] PorcRet(DateTime Fecha)

        {
            double[] Devo = {10,0.1, 0};
            DateTime[,] Dates = new DateTime[,] { { new DateTime(1900, 1, 1), new DateTime(2019, 12, 31) },
                                                  { new DateTime(2020, 1, 1), new DateTime(2020, 12, 31) },
                                                  { new DateTime(2021, 1, 1), new DateTime(2021, 12, 31) },
                                                  { new DateTime(2022, 1, 1), new DateTime(2022, 12, 31) },
                                                  { new DateTime(2023, 1, 1), new DateTime(2023, 12, 31) },
                                                  { new DateTime(2024, 1, 1), new DateTime(2024, 12, 31) },
                                                  { new DateTime(2025, 1, 1), new DateTime(2025, 12, 31) },
                                                  { new DateTime(2026, 1, 1), new DateTime(2026, 12, 31) },
                                                  { new DateTime(2027, 1, 1), new DateTime(2027, 12, 31) },
                                                  { new DateTime(2028, 1, 1), DateTime.MaxValue },
            };
            double[,] Porc = new double[,] { {10,0.1, 0 }, {10.75,0.1075, 0.8925 }, { 11.5, 0.115,0.885}, { 12.25,0.1225,0.875 }, 
                                             { 13,0.13,0.87}, { 13.75,0.1375,0.8625}, { 14.5,0.145,0.855}, {15.25,0.1525,0.8475 }, 
                                             { 16,0.16,0.84}, { 17,0.17,0.83}};

            for (int i = 0; i < Dates.GetLength(0); i++)
            {
                // Each range ends at midnight of the 31st of December, so a Fecha with a time of
                // day on that date falls between two ranges and keeps the default. The loop does
                // not stop at a match, but the ranges do not overlap, so at most one row applies.
                if (Fecha >= Dates[i, 0] && Fecha <= Dates[i, 1])
                {
                    Devo[0] = Porc[i, 0];
                    Devo[1] = Porc[i, 1];
                    Devo[2] = Porc[i, 2];
                }
            }

           return Devo;
        }
    }
}
