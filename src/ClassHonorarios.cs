/*
 * Keeps a book of fee receipts for one company, month and year. It reads and writes the book
 * either from DBF book files through Subruti or from the LibroHonorarios and DetalleHonorarios
 * database tables through ClassBaseDatos, as chosen by the flag given to the constructor. One
 * document at a time lives in the Fac fields (header) and in the Det fields plus TablaDetalle
 * (lines): RecuperaBoleta or the setters fill them, AgregaLinea and EliminaLinea edit the lines,
 * Cuadrada checks the amounts, and GrabaBoleta writes everything, picking insert or update through
 * SiExisteDocumento and the shared InsUpd and Were fields. LibroHonorarios, RecupAño and
 * RecupArchivos return whole books as header and line tables, RescataSii and GenArchCv import a
 * spreadsheet and export it to a fixed-width .HEL file, and TraspasoLibro copies a DBF month into
 * the database. RetPresSolidario and PorcRet split a withheld amount into ordinary retention and a
 * solidarity part by the yearly rate.
 */
using System;
using System.Windows;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Indices_Selbero
{
    /// <summary>
    /// Stateful: the constructor fixes company, month, year and storage mode, and later calls read
    /// and change the Fac and Det fields in place, so one instance serves one book and its current
    /// document at a time.
    /// </summary>
    class ClassHonorarios
    {
        /// <summary>
        /// Storage mode set by the constructor; LibroHonorarios and NombreCtaCc branch on it. It is
        /// a separate field from DBF, which only the DBF_ property reads and writes.
        /// </summary>
        bool Dbf = false;
        /// <summary>
        /// Company identifier parsed in the constructor and used in the book and month queries,
        /// though Werep, WereAño, werepRut and Folio filter on ClassParametros.RutCliente instead.
        /// </summary>
        int FacRutEmpresa = 0;
        int FacMes = 0;
        int FacAno = 0;
        int FacRutPro = 0;
        int FacCondPago = 0;
        double FacTc = 0;
        double FacTotalUs = 0;
        /// <summary>
        /// Starts null, and the empty-table branch of LlenaEncab does not set it, so it must be
        /// assigned before ISqlStr(true) or GrabaModifGlosa call ToString on it.
        /// </summary>
        string FacGlosa;
        /// <summary>
        /// Header account; Validador expects its text to have seven characters, and GrabaBoleta
        /// stores it as the provider's last account.
        /// </summary>
        int FacCuenta = 0;
        int FacCc = 0;
        string FacDv;

        /// <summary>
        /// The Det fields hold one line at a time: LlenaDetalle copies a TablaDetalle row into them
        /// and ISqlStr(false) turns them into the insert, so after GrabaBoleta they hold the last
        /// line written.
        /// </summary>
        int DetRutEmpresa = 0;
        int DetMes = 0;
        int DetAno = 0;
        int DetRutPro = 0;
        long DetNumero = 0;
        int DetCuenta = 0;

        /// <summary>
        /// Lines of the current document: RecuperaBoleta, TraspasoLibro or the TablaDetalle_ setter
        /// supply them, AgregaLinea and EliminaLinea edit them, and Cuadratura and GrabaBoleta read
        /// them, so the table must be set before those calls.
        /// </summary>
        DataTable TablaDetalle;
        /// <summary>
        /// Results of the last account and cost-centre lookups in Validador; each call replaces
        /// them.
        /// </summary>
        DataTable DetalleCuentaFact;
        DataTable DetalleCuentaDetalle;
        DataTable DetalleCc;

        /// <summary>
        /// Row index that AgregaLinea overwrites when DetalleLineaNueva is false; it must lie
        /// within TablaDetalle's rows.
        /// </summary>
        int NumeroLineaDetalle = 0;
        /// <summary>
        /// Name of the account or cost centre found by Validador, or a not-found text for a cost
        /// centre.
        /// </summary>
        string MensajeValidador;
        /// <summary>
        /// Chart of accounts and cost-centre tables, loaded once in the constructor and searched by
        /// NombreCtaCc; the cost-centre column names differ between the two modes.
        /// </summary>
        DataTable PlanCta;
        DataTable Cc;
        /// <summary>
        /// Write mode as an enum name: Elimina sets DELETE, SiExisteDocumento sets INSERT or
        /// UPDATE, and GrabaBoleta passes it to SqlGraba for the header.
        /// </summary>
        string InsUpd;
        bool DBF;
        /// <summary>
        /// Database table names: index 0 holds document headers, index 1 their lines.
        /// </summary>
        string[] Tabla = { "LibroHonorarios", "DetalleHonorarios" };
        int FacTipoDoc = 0;
        int FacTipoSii = 0;
        int FacAfe = 0;
        long FacNumero = 0;
        int FacFolio = 0;
        /// <summary>
        /// 1900-01-01 serves as the empty date until LlenaEncab, a setter or TraspasoLibro assigns
        /// one.
        /// </summary>
        DateTime FacFechaEm = new DateTime(1900, 1, 1);
        DateTime FacFechaVen = new DateTime(1900, 1, 1);
        long FacTotal = 0;
        long FacRetenc = 0;
        long FacRetpres = 0;
        long FacAPago = 0;
        int DetTipoDoc = 0;
        int DetTipoSii = 0;
        int DetAfec = 0;
        DateTime DetFechaEm = new DateTime(1900, 1, 1);
        int DetCc = 0;
        long DetNet = 0;
        long DetExe = 0;
        long DetTot = 0;
        int DetRutRef = 0;
        long DetDocRef = 0;
        /// <summary>
        /// True once SiExisteDocumento finds the current document; Folio then keeps the folio, and
        /// GrabaBoleta deletes the stored lines before inserting the new ones.
        /// </summary>
        bool Existe = false;
        /// <summary>
        /// Chooses in AgregaLinea between appending a row (true) and overwriting row
        /// NumeroLineaDetalle (false).
        /// </summary>
        bool DetalleLineaNueva = true;
        /// <summary>
        /// Shared WHERE text. SiExisteDocumento clears it and GrabaBoleta fills it only for an
        /// existing document.
        /// </summary>
        string Were = "";


        /// <summary>
        /// Reads and writes DBF, not the Dbf mode field that the methods below branch on.
        /// </summary>
        public bool DBF_
        {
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
        public long FacNumero_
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
        public long FacTotal_
        {
            get { return FacTotal; }
            set { FacTotal = value; }
        }
        public long FacRetenc_
        {
            get { return FacRetenc; }
            set { FacRetenc = value; }
        }
        public long FacRetpres_
        {
            get { return FacRetpres; }
            set { FacRetpres = value; }
        }
        public long FacAPago_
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
        public long DetNumero_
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
        public long DetNet_
        {
            get { return DetNet; }
            set { DetNet = value; }
        }
        public long DetExe_
        {
            get { return DetExe; }
            set { DetExe = value; }
        }
        public long DetTot_
        {
            get { return DetTot; }
            set { DetTot = value; }
        }
        public int DetRutRef_
        {
            get { return DetRutRef; }
            set { DetRutRef = value; }
        }
        public long DetDocRef_
        {
            get { return DetDocRef; }
            set { DetDocRef = value; }
        }
        public bool Existe_
        {
            get { return Existe; }
            set { Existe = value; }
        }
        /// <summary>
        /// Callers may supply the line table here before AgregaLinea, Cuadratura or GrabaBoleta; it
        /// needs the DetalleHonorarios columns those methods read.
        /// </summary>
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



        /// <summary>
        /// Convert.ToInt32 throws on empty or non-numeric RutEmpresa, Mes or Año. In DBF mode the
        /// chart of accounts and the cost centres come from PLCUENT and CECOSTO over the DBF
        /// connection. Otherwise ValidaBd runs on the LibroHonorarios table name first, and both
        /// tables are read from the database ordered by code.
        /// </summary>
        public ClassHonorarios(string RutEmpresa,string Mes,string Año,bool DBF)
        {
            FacRutEmpresa = Convert.ToInt32(RutEmpresa);
            FacMes =Convert.ToInt32(Mes);
            FacAno = Convert.ToInt32(Año);
            Dbf = DBF;
            if (DBF)
            {
                Subruti Sub = new Subruti();
                PlanCta = Sub.Tabla("PLCUENT", "", ClassParametros.ConexionDbf);
                Cc = Sub.Tabla("CECOSTO", "", ClassParametros.ConexionDbf);
            }
            else
            {
                ClassBaseDatos BaseDato = new ClassBaseDatos();
                BaseDato.ValidaBd(Tablas.LibroHonorarios.ToString());
                PlanCta = BaseDato.TablaConFiltro(Tablas.PLCUENT.ToString(), "SELECT * FROM " + Tablas.PLCUENT.ToString() + " ORDER BY PCTCODI");
                Cc = BaseDato.TablaConFiltro(Tablas.CentroCosto.ToString(), "SELECT * FROM " + Tablas.CentroCosto.ToString() + " ORDER BY CcCodigo");
            }
        }
        /// <summary>
        /// Returns the month's book as tables named Encabezamiento and Detalle, in the DBF column
        /// layout whichever the source, with provider names, check digits and account and
        /// cost-centre names filled in. In DBF mode a missing book file gives a DataSet with no
        /// tables.
        /// </summary>
        public DataSet LibroHonorarios()
        {
            DataSet DsLibro = new DataSet();
            Subruti Sub = new Subruti();
            ClassBaseDatos BaseDatos = new ClassBaseDatos();
            DataTable DtEncabezamiento = new DataTable();
            DataTable DtDetalle = new DataTable();
            // Montos slots: 0 gross, 1 retention, 2 solidarity part, 3 amount paid; the spare
            // slots stay 0.
            long[] Montos = { 0, 0, 0, 0, 0, 0 };
            DateTime Fecha = new DateTime(1900, 1, 1);
            long[] PresEnc = { 0, 0 }; // RetenAfe,RetenPresAfe
            if (Dbf)
            {
                string Libro = Sub.NombreLibro(Libros.Honorarios.ToString(), FacMes.ToString(), FacAno.ToString());
                if (Sub.ExisteArchivo(false, Libro))
                {
                    // Header rows are filtered to the month by REMES and ordered by RECORREL. The
                    // line file has the book's name with HON replaced by HOD and is filtered by
                    // DCONET.
                    DtEncabezamiento = Sub.Tabla(Libro, " WHERE REMES=" + FacMes.ToString() + " ORDER BY RECORREL", ClassParametros.ConexionCliente);
                    DtDetalle = Sub.Tabla(Libro.Replace("HON", "HOD"), " WHERE DCONET=" + FacMes.ToString() + " ORDER BY DCOCTA", ClassParametros.ConexionCliente);
                    // Columns go in at fixed ordinals so that both sources give the same column
                    // order; REPRESTAMO is new and empty here.
                    DtEncabezamiento.Columns.Add("NOMBRE", typeof(string)).SetOrdinal(4);
                    DtEncabezamiento.Columns.Add("REPRESTAMO", typeof(long)).SetOrdinal(7);
                    BaseDatos.LlenaRs(ref DtEncabezamiento, "RERUTPRO", "NOMBRE");
                    DtDetalle.Columns.Add("REDIGPRO", typeof(string)).SetOrdinal(1);
                    DtDetalle.Columns.Add("NOMBRE", typeof(string)).SetOrdinal(2);
                    DtDetalle.Columns.Add("NOMCTA", typeof(string)).SetOrdinal(5);
                    DtDetalle.Columns.Add("NOMCC", typeof(string)).SetOrdinal(7);
                    BaseDatos.LlenaCtaCc(ref DtDetalle, "DCOCTA", "NOMCTA", true, true);
                    BaseDatos.LlenaCtaCc(ref DtDetalle, "DCOCCO", "NOMCC", false, true);
                    BaseDatos.LlenaRs(ref DtDetalle, "DCORUT", "NOMBRE");
                    Sub.LlenaDv(ref DtDetalle, "DCORUT", "REDIGPRO");
                    for (int i = 0; i < DtEncabezamiento.Rows.Count; i++)
                    {
                        Montos = new long[] { 0, 0, 0, 0, 0, 0 };
                        // A REFECHA that fails to parse becomes DateTime.MinValue, and PorcRet
                        // then keeps its default rate of 10 percent.
                        DateTime.TryParse(DtEncabezamiento.Rows[i]["REFECHA"].ToString(), out Fecha);
                        long.TryParse(DtEncabezamiento.Rows[i]["REBRUTO"].ToString(), out Montos[0]);
                        long.TryParse(DtEncabezamiento.Rows[i]["RERETEN"].ToString(), out Montos[1]);
                        long.TryParse(DtEncabezamiento.Rows[i]["REPRESTAMO"].ToString(), out Montos[2]);
                        long.TryParse(DtEncabezamiento.Rows[i]["REAPAGO"].ToString(), out Montos[3]);
                        // REPRESTAMO was just added, so its empty value parses to 0 and every
                        // header row gets split. Example with a 2021 date, gross 100000 and
                        // retention 12500: RetPresSolidario returns 11500 and 1000, which replace
                        // RERETEN and REPRESTAMO.
                        if (Montos[2] == 0)
                        {
                            PresEnc = RetPresSolidario(Montos[0], Montos[1], Montos[3], Fecha);
                            Montos[1] = PresEnc[0];
                            Montos[2] = PresEnc[1];
                            DtEncabezamiento.Rows[i]["RERETEN"] = Montos[1];
                            DtEncabezamiento.Rows[i]["REPRESTAMO"] = Montos[2];
                        }
                    }

                    DtEncabezamiento.TableName = "Encabezamiento";
                    DtDetalle.TableName = "Detalle";
                    DsLibro.Tables.Add(DtEncabezamiento);
                    DsLibro.Tables.Add(DtDetalle);
                }

            }
            else
            {
                // Database mode reads the month's headers in folio order and all of the month's
                // lines, then copies both into new tables with the DBF column names.
                StringBuilder TablaEncab = new StringBuilder("Select * from " + Tabla[0]);
                // This writes the shared Were field. GrabaBoleta does not read what is left here,
                // because SiExisteDocumento clears it first.
                Were = " where FacRutEmpresa=" + FacRutEmpresa + " and FacMes=" + FacMes + " and FacAno=" + FacAno + " order by FacFolio asc";
                DataTable Encabezamiento = BaseDatos.TablaConFiltro(TablaEncab, Were);

                TablaEncab = new StringBuilder("Select * from " + Tabla[1]);
                Were = " where DetRutEmpresa=" + FacRutEmpresa + " and DetMes=" + FacMes + " and DetAno=" + FacAno;
                DataTable DetalleH = BaseDatos.TablaConFiltro(TablaEncab, Were);

                DtEncabezamiento.Columns.Add("RECORREL", typeof(long));
                DtEncabezamiento.Columns.Add("RERUTPRO", typeof(int));
                DtEncabezamiento.Columns.Add("REDIGPRO", typeof(string));
                DtEncabezamiento.Columns.Add("NOMBRE", typeof(string));
                DtEncabezamiento.Columns.Add("REFECHA", typeof(DateTime));
                DtEncabezamiento.Columns.Add("RENUMBOL", typeof(long));
                DtEncabezamiento.Columns.Add("REBRUTO", typeof(long));
                DtEncabezamiento.Columns.Add("RERETEN", typeof(long));
                DtEncabezamiento.Columns.Add("REPRESTAMO", typeof(long));
                DtEncabezamiento.Columns.Add("REAPAGO", typeof(long));
                for (int i = 0; i < Encabezamiento.Rows.Count; i++)
                { 
                  
                    Montos = new long[] { 0, 0, 0, 0, 0, 0 };
                    DateTime.TryParse(Encabezamiento.Rows[i]["FacFechaEm"].ToString(), out Fecha);
                    long.TryParse(Encabezamiento.Rows[i]["FacTotal"].ToString(), out Montos[0]);
                    long.TryParse(Encabezamiento.Rows[i]["FacRetenc"].ToString(), out Montos[1]);
                    long.TryParse(Encabezamiento.Rows[i]["FacRetpres"].ToString(), out Montos[2]);
                    long.TryParse(Encabezamiento.Rows[i]["FacAPago"].ToString(), out Montos[3]);
                    // A stored solidarity part is kept; only a zero one is derived again from
                    // gross, retention and date.
                    if (Montos[2] == 0)
                    {
                        PresEnc = RetPresSolidario(Montos[0], Montos[1], Montos[3], Fecha);
                        Montos[1] = PresEnc[0];
                        Montos[2] = PresEnc[1];
                    }
                    DataRow NewRow = DtEncabezamiento.NewRow();
                    // Values go in as strings and the DataRow converts them to each column's type;
                    // RECORREL takes the folio and RENUMBOL the receipt number.
                    NewRow["RECORREL"] = Encabezamiento.Rows[i]["FacFolio"].ToString();
                    NewRow["RERUTPRO"] = Encabezamiento.Rows[i]["FacRutPro"].ToString();
                    NewRow["REFECHA"] = Encabezamiento.Rows[i]["FacFechaEm"].ToString();
                    NewRow["RENUMBOL"] = Encabezamiento.Rows[i]["FacNumero"].ToString();
                    NewRow["REBRUTO"] = Encabezamiento.Rows[i]["FacTotal"].ToString();
                    NewRow["RERETEN"] = Montos[1];
                    NewRow["REPRESTAMO"] = Montos[2];
                    NewRow["REAPAGO"] = Encabezamiento.Rows[i]["FacAPago"].ToString();
                    DtEncabezamiento.Rows.Add(NewRow);
                }
                // Names and check digits are filled for the whole table once all rows exist.
                BaseDatos.LlenaRs(ref DtEncabezamiento, "RERUTPRO", "NOMBRE");
                Sub.LlenaDv(ref DtEncabezamiento, "RERUTPRO", "REDIGPRO");
                for (int a = 0; a < DtEncabezamiento.Rows.Count; a++)
                {
                    // Marks headers for review. With no line matching the provider and number, the
                    // name gets the prefix "* ". When the lines' DetNet plus DetTot total differs
                    // from REBRUTO, it gets "**". Example: gross 100000 with lines of 60000 and
                    // 30000 sums to 90000, so the name gets "**".
                    DataRow[] filaC = DetalleH.Select("DetRutPro=" + DtEncabezamiento.Rows[a]["RERUTPRO"].ToString() + " and DetNumero=" + DtEncabezamiento.Rows[a]["RENUMBOL"].ToString());
                    if (filaC.Length == 0)
                        DtEncabezamiento.Rows[a]["NOMBRE"] = "* " + DtEncabezamiento.Rows[a]["NOMBRE"].ToString();
                    else
                    {
                        // Slot 0 takes each parsed value, slot 1 the running sum and slot 2 the
                        // header gross.
                        Montos = new long[] { 0, 0, 0 };
                        for (int x = 0; x < filaC.Length; x++)
                        {
                            Montos[0] = 0;
                            long.TryParse(filaC[x]["DetNet"].ToString(), out Montos[0]);
                            // A line holds its amount in DetNet or in DetTot, the other being 0, so
                            // both are added, as the book's DCOTOT and the centralization add them.
                            Montos[1] = Montos[1] + Montos[0];
                            Montos[0] = 0;
                            long.TryParse(filaC[x]["DetTot"].ToString(), out Montos[0]);
                            Montos[1] = Montos[1] + Montos[0];
                        }
                        long.TryParse(DtEncabezamiento.Rows[a]["REBRUTO"].ToString(), out Montos[2]);
                        if (Montos[1] != Montos[2])
                            DtEncabezamiento.Rows[a]["NOMBRE"] = "**" + DtEncabezamiento.Rows[a]["NOMBRE"].ToString();
                    }
                }

                // *** DETALLE
                DtDetalle.Columns.Add("DCORUT", typeof(int));
                DtDetalle.Columns.Add("REDIGPRO", typeof(string));
                DtDetalle.Columns.Add("NOMBRE", typeof(string));
                DtDetalle.Columns.Add("DCONUM", typeof(long));
                DtDetalle.Columns.Add("DCOTOT", typeof(long));
                DtDetalle.Columns.Add("DCOCTA", typeof(int));
                DtDetalle.Columns.Add("NOMCTA", typeof(string));
                DtDetalle.Columns.Add("DCOCCO", typeof(int));
                DtDetalle.Columns.Add("NOMCC", typeof(string));
                // One output line per stored line. DCOTOT adds DetNet and DetTot, and
                // Convert.ToInt64 throws if either is null.
                for (int i = 0; i < DetalleH.Rows.Count; i++)
                {
                    DataRow NewRow = DtDetalle.NewRow();
                    NewRow["DCORUT"] = DetalleH.Rows[i]["DetRutPro"].ToString();
                    NewRow["DCONUM"] = DetalleH.Rows[i]["DetNumero"].ToString();
                    NewRow["DCOCTA"] = DetalleH.Rows[i]["DetCuenta"].ToString();
                    NewRow["DCOCCO"] = DetalleH.Rows[i]["DetCc"].ToString();
                    NewRow["DCOTOT"] = Convert.ToInt64(DetalleH.Rows[i]["DetNet"]) + Convert.ToInt64(DetalleH.Rows[i]["DetTot"]);
                    DtDetalle.Rows.Add(NewRow);
                }
                // Account and cost-centre names, provider names and check digits are looked up
                // after all lines are added.
                BaseDatos.LlenaCtaCc(ref DtDetalle, "DCOCTA", "NOMCTA", true);
                BaseDatos.LlenaCtaCc(ref DtDetalle, "DCOCCO", "NOMCC", false);
                BaseDatos.LlenaRs(ref DtDetalle, "DCORUT", "NOMBRE");
                Sub.LlenaDv(ref DtDetalle, "DCORUT", "REDIGPRO");
                DtEncabezamiento.TableName = "Encabezamiento";
                DtDetalle.TableName = "Detalle";
                DsLibro.Tables.Add(DtEncabezamiento);
                DsLibro.Tables.Add(DtDetalle);
            }
            return DsLibro;
        }
        /// <summary>
        /// Imports a spreadsheet of fee receipts. Each row whose state is VIGENTE becomes a row of
        /// type 150 with number, dates, provider, amounts, a retention split from RetPresSolidario
        /// and an account from RecuperaUltCtaCc. CuadraConSii then marks which receipts already
        /// appear in the book for Mes and Año. Returns tables named Encabezamiento and Cuadratura.
        /// </summary>
        public DataSet RescataSii(string Archivo, string Hoja, string Origen,string Mes,string Año)
        {
            Subruti Sub = new Subruti();
            DataSet DtArmado = new DataSet();
            ClassBaseDatos BaseDato = new ClassBaseDatos();
            ClassClientes Cliente = new ClassClientes();
            DataTable DtSiii = Sub.RecuperaHojaExcel(Archivo, Hoja);
            int TablaOrigen = 0;
            // Every Origen, including Sii, leaves TablaOrigen at 0, the only index the header-name
            // arrays below have.
            switch (Origen)
            {
                case "Sii":
                    TablaOrigen = 0;
                    break;
            }
            DataTable DtRescate = new DataTable();
            DtRescate.Columns.Add("Tipo", typeof(int));
            DtRescate.Columns.Add("Nro", typeof(long));
            DtRescate.Columns.Add("Fecha", typeof(DateTime));
            DtRescate.Columns.Add("Rut", typeof(string));
            DtRescate.Columns.Add("Rs", typeof(string));
            DtRescate.Columns.Add("Fvenc", typeof(DateTime));

            DtRescate.Columns.Add("Bruto", typeof(long));
            DtRescate.Columns.Add("Retencion", typeof(long));
            DtRescate.Columns.Add("FacRetpres", typeof(long));
            DtRescate.Columns.Add("Apago", typeof(long));
            DtRescate.Columns.Add("Cuenta", typeof(string));
            DtRescate.Columns.Add("Cc", typeof(string));
            // Header texts the sheet must carry when it has an Estado column; the name header has
            // a non-breaking space between its last two words.
            string[] Nro = { "N°" };
            string[] Emision = { "Fecha" };
            string[] Rut = { "Rut" };
            string[] Rs = { "Nombre o Razón\u00A0Social" };
            string[] Brutos = { "Brutos" };
            string[] Retenido = { "Retenido" };
            string[] Pagado = { "Pagado" };


            // The provider master is read once and passed by reference to RecuperaUltCtaCc for
            // each row.
            StringBuilder TablaEncab = new StringBuilder("SELECT MAEPRUT,MAEPDIV,MAEPAPE,MAEPAPM,MAEPRAS,MAEPCTA FROM PROVEED");
            DataTable DtProv = Sub.Tabla(TablaEncab, ClassParametros.ConexionDbf);
            DataTable TablaCua = Sub.Tabla("MAEP_10", " WHERE MAEPRUT=" + ClassParametros.RutCliente.ToString(), ClassParametros.ConexionDbf);
          
            DateTime Fecha = new DateTime(1900, 1, 1);
            long[] Montos = { 0, 0, 0 };
            long[] PresEnc = { 0, 0 }; // RetenAfe,RetenPresAfe
            string[] Dato = { };
            for (int i = 0; i < DtSiii.Rows.Count; i++)
            {
                // With an Estado column the cells are read by header name and the state is
                // trimmed. Without it they are read by position (0 number, 1 date, 2 state, 4
                // provider, 5 name, 7 gross, 8 retained, 9 paid), and the state must match
                // exactly.
                if (DtSiii.Columns.Contains("Estado"))
                { 
                    if (DtSiii.Rows[i]["Estado"].ToString().Trim() == "VIGENTE")
                    {

                        // RutConDv splits the provider cell; its element 1 fills the Rut column.
                        Dato = Sub.RutConDv(DtSiii.Rows[i][Rut[TablaOrigen]].ToString());
                        Montos = new long[] { 0, 0, 0, 0 };
                        DataRow NewRow = DtRescate.NewRow();
                        NewRow["Tipo"] = 150;
                        NewRow["Nro"] = DtSiii.Rows[i][Nro[TablaOrigen]].ToString();
                        NewRow["Rut"] = Dato[1];
                        NewRow["Fecha"] = DtSiii.Rows[i][Emision[TablaOrigen]].ToString();
                        NewRow["Rs"] = DtSiii.Rows[i][Rs[TablaOrigen]].ToString();
                        // The due date repeats the issue date. A date that fails to parse leaves
                        // Fecha at DateTime.MinValue, which matches no range in PorcRet, so the
                        // default rates apply.
                        DateTime.TryParse(DtSiii.Rows[i][Emision[TablaOrigen]].ToString(), out Fecha);
                        NewRow["Fvenc"] = Fecha.ToShortDateString();
                        NewRow["Fvenc"] = Fecha.ToShortDateString();
                        long.TryParse(DtSiii.Rows[i][Brutos[TablaOrigen]].ToString(), out Montos[0]);
                        long.TryParse(DtSiii.Rows[i][Retenido[TablaOrigen]].ToString(), out Montos[1]);
                        long.TryParse(DtSiii.Rows[i][Pagado[TablaOrigen]].ToString(), out Montos[2]);
                        NewRow["Bruto"] = Montos[0];
                        // The sheet gives only gross, retained and paid, so the split is always
                        // derived here: Retencion gets the ordinary part and FacRetpres the
                        // solidarity part.
                        PresEnc = RetPresSolidario(Montos[0], Montos[1], Montos[2], Fecha);
                        NewRow["Retencion"] = PresEnc[0];
                        NewRow["FacRetpres"] = PresEnc[1];
                        NewRow["Apago"] = Montos[2];
                        // Cuenta takes RecuperaUltCtaCc's result for the provider, given the
                        // provider table read above and the Honorarios book name.
                        NewRow["Cuenta"] = Cliente.RecuperaUltCtaCc(BaseDato.RutCondig(DtSiii.Rows[i][Rut[TablaOrigen]].ToString()), ref DtProv, Libros.Honorarios.ToString(), true, false);
                        // The cost centre starts at 0, and GenArchCv writes whatever the row then
                        // holds.
                        NewRow["Cc"] = 0;
                        DtRescate.Rows.Add(NewRow);
                    }
                }
                else
                {
                    if (DtSiii.Rows[i][2].ToString() == "VIGENTE")
                    {

                        Dato = Sub.RutConDv(DtSiii.Rows[i][4].ToString());
                        Montos = new long[] { 0, 0, 0, 0 };
                        DataRow NewRow = DtRescate.NewRow();
                        NewRow["Tipo"] = 150;
                        NewRow["Nro"] = DtSiii.Rows[i][0].ToString();
                        NewRow["Rut"] = Dato[1];
                        NewRow["Fecha"] = DtSiii.Rows[i][1].ToString();
                        NewRow["Rs"] = DtSiii.Rows[i][5].ToString();
                        DateTime.TryParse(DtSiii.Rows[i][1].ToString(), out Fecha);
                        NewRow["Fvenc"] = Fecha.ToShortDateString();
                        NewRow["Fvenc"] = Fecha.ToShortDateString();
                        long.TryParse(DtSiii.Rows[i][7].ToString(), out Montos[0]);
                        long.TryParse(DtSiii.Rows[i][8].ToString(), out Montos[1]);
                        long.TryParse(DtSiii.Rows[i][9].ToString(), out Montos[2]);
                        NewRow["Bruto"] = Montos[0];
                        PresEnc = RetPresSolidario(Montos[0], Montos[1], Montos[2], Fecha);
                        NewRow["Retencion"] = PresEnc[0];
                        NewRow["FacRetpres"] = PresEnc[1];
                        NewRow["Apago"] = Montos[2];
                        NewRow["Cuenta"] = Cliente.RecuperaUltCtaCc(BaseDato.RutCondig(DtSiii.Rows[i][4].ToString()), ref DtProv, Libros.Honorarios.ToString(), true, false);
                        NewRow["Cc"] = 0;
                        DtRescate.Rows.Add(NewRow);
                    }
                }
            }
            // CuadraConSii gets the mode field Dbf; outside DBF mode it returns a plain copy of
            // the rows.
            DataTable DtCuadraSii = CuadraConSii(DtRescate, Mes, Año, Dbf);
            DtRescate.TableName = "Encabezamiento";
            DtCuadraSii.TableName = "Cuadratura";
            DtArmado.Tables.Add(DtRescate);
            DtArmado.Tables.Add(DtCuadraSii);
            return DtArmado;
        }
        /// <summary>
        /// Splits a withheld amount into ordinary retention and solidarity part, in that order,
        /// using PorcRet's rate for Fecha. The split applies only when Retenc exceeds the rounded
        /// ordinary retention by more than 5. Otherwise all of Retenc comes back as retention and
        /// the second value is 0. Example with a 2023 date and gross 200000: the ordinary part is
        /// 26000, so Retenc 28000 gives 26000 and 2000, while Retenc 26004 or 25000 gives Retenc
        /// and 0.
        /// </summary>
        public long[] RetPresSolidario(long Bruto,long Retenc,long Liquido, DateTime Fecha)
        {

            double[] Porc = PorcRet(Fecha);
            long[] ResultRet = { 0, 0, 0, 0 };
            // The solidarity-free retention is Bruto times the fraction in Porc[1], rounded to
            // the peso. Example for a 2022 date: 100000 * 0.1225 = 12250.
            long RetenPres = (long)Math.Round(Bruto * Porc[1]);
            // Slot 1 holds the excess over the ordinary part, slot 3 the retention to report, and
            // slot 2 the solidarity part, which stays 0 unless the test below sets it.
            ResultRet[1] = Retenc - RetenPres;
            ResultRet[3] = Retenc;
            // An excess of 5 or less, or a negative one, leaves the retention whole.
            if (ResultRet[1]!=0)
                if (ResultRet[1] > 5)
                {
                    ResultRet[2] = ResultRet[1];
                    ResultRet[3] = RetenPres;
                }
            long[] Retorno = { ResultRet[3], ResultRet[2] };
            return Retorno;
            
        }
        double[] Porc = new double[3];
        /// <summary>
        /// Builds the fields of one fixed-width record from row i of Dt1, each padded by RtLargo: a
        /// type 1 header record of 16 fields when Encab is true, a type 2 line record of 10 fields
        /// otherwise.
        /// </summary>
        private string[] DatosHonSii(ref DataTable Dt1,int i, bool Encab,bool ParaDbf,ref DataTable DtProv)
        {
            long[] Monto = { 0, 0, 0 };
            Subruti Sub = new Subruti();
            // The provider identifier loses dots, dashes, spaces and commas and then its last
            // character, the check digit: "1.234.567-8" gives 1234567. Convert.ToInt32 throws if
            // anything but digits is left.
            string TrtCadHoja = Dt1.Rows[i]["Rut"].ToString().Replace(".", "").Replace("-", "").Replace(" ", "").Replace(",", "");
            string RutSinDv = TrtCadHoja.Substring(0, TrtCadHoja.Length-1);
            int Rut = Convert.ToInt32(RutSinDv);
            // RENTA DATOS :  Tipo Doc,Nombre,Brutos,RetenImp,RetenPres,
            string[] Dato = new string[16];
            string[] ArrRs = { "", "", "" };


            if (ParaDbf)
            {
                if (!Encab)
                    Dato = new string[10];

                Sub.LlenaMatriz(ref Dato, "");
                // LLENADO DE MATRIZ
                Monto = new long[] { 0, 0, 0, 0, 0 };
                // Monto slots: 0 gross, 1 retention, 2 paid, 3 receipt number, 4 solidarity part.
                // Empty cells parse to 0.
                long.TryParse(Dt1.Rows[i]["Bruto"].ToString().Trim(),out Monto[0]);
                long.TryParse(Dt1.Rows[i]["Retencion"].ToString().Trim(), out Monto[1]);
                long.TryParse(Dt1.Rows[i]["FacRetpres"].ToString().Trim(), out Monto[4]);
                long.TryParse(Dt1.Rows[i]["Apago"].ToString().Trim(), out Monto[2]);
                long.TryParse(Dt1.Rows[i]["Nro"].ToString().Trim(), out Monto[3]);

                

                if (Encab)
                {
                    // Header record: type " 1", the book's month and year, the provider, a check
                    // digit computed by validarut rather than read from the sheet, the name in
                    // three 20-character parts, four amounts, and the issue date twice with "1"
                    // between.
                    Dato[0] = " 1";
                    Dato[1] = Sub.RtLargo(Sub.mesp(FacMes), 2);
                    Dato[2] = Sub.RtLargo(Sub.mesp(FacAno), 4);
                    Dato[3] = Sub.RtLargo(Rut.ToString(), 8);
                    Dato[4] = Sub.validarut(Rut);
                    Dato[5] = Sub.RtLargo(Sub.ReempalzaÑ(Sub.Caracraros(Dt1.Rows[i]["Rs"].ToString().Trim())), 20);
                    Dato[6] = Sub.RtLargo(" ", 20);
                    Dato[7] = Sub.RtLargo(" ", 20);
                    // Identifiers below 50000000 have their name split by RsDesglose into three
                    // parts. Larger ones keep the whole name, passed through Caracraros and
                    // ReempalzaÑ, in the first part.
                    if (Rut < 50000000)
                    {
                        ArrRs = Sub.RsDesglose(Sub.ReempalzaÑ(Dt1.Rows[i]["Rs"].ToString()).Trim());
                        Dato[5] = Sub.RtLargo(ArrRs[0].Trim(), 20);
                        Dato[6] = Sub.RtLargo(ArrRs[1].Trim(), 20);
                        Dato[7] = Sub.RtLargo(ArrRs[2].Trim(), 20);
                    }
                    Dato[8] = Sub.RtLargo(Monto[0].ToString(), 10);
                    Dato[9] = Sub.RtLargo(Monto[1].ToString(), 10);
                    Dato[10] = Sub.RtLargo(Monto[2].ToString(), 10);
                    Dato[11] = Sub.RtLargo(Monto[3].ToString(), 10);
                    // Convert.ToDateTime throws when the Fecha cell does not parse.
                    Dato[12] = Convert.ToDateTime(Dt1.Rows[i]["Fecha"].ToString()).ToShortDateString();
                    Dato[13] = Sub.RtLargo("1", 3);
                    Dato[14] = Convert.ToDateTime(Dt1.Rows[i]["Fecha"].ToString()).ToShortDateString();
                }
                else
                {
                    // Line record: type " 2", provider, "0", receipt number, book month, account,
                    // cost centre, issue date, "1" and gross.
                    Dato[0] = " 2";
                    Dato[1] = Sub.RtLargo(Rut.ToString(), 8);
                    Dato[2] = Sub.RtLargo("0", 2);
                    Dato[3] = Sub.RtLargo(Monto[3].ToString(), 10);
                    Dato[4] = Sub.RtLargo(FacMes.ToString(), 2);
                    // A Cuenta cell of one character or less falls back to the DetCuenta field.
                    if (Dt1.Rows[i]["Cuenta"].ToString().Trim().Length > 1)
                        Dato[5] = Sub.RtLargo(Dt1.Rows[i]["Cuenta"].ToString(), 7);
                    else
                        Dato[5] = Sub.RtLargo(DetCuenta.ToString(), 7);
                    Dato[6] = Sub.RtLargo(Dt1.Rows[i]["Cc"].ToString().Trim(), 3);
                    Dato[7] = Convert.ToDateTime(Dt1.Rows[i]["Fecha"].ToString()).ToShortDateString();
                    Dato[8] = Sub.RtLargo("1", 3);
                    Dato[9] = Sub.RtLargo(Monto[0].ToString(), 10);
                }
            }
            else
            {

            }
            
            return Dato;
        }
        /// <summary>
        /// Writes each row of Ds's Encabezamiento table that has a non-blank Rut to Ruta plus a
        /// backslash plus ClassParametros.RutCliente and ".HEL". Each row gives two lines from
        /// DatosHonSii, joined by LlenaStb. FileMode.Create replaces an existing file. Returns a
        /// message with the path.
        /// </summary>
        public string GenArchCv(DataSet Ds, string Ruta, string ProvFe)
        {


            string NomArch = Ruta + "\\" + ClassParametros.RutCliente.ToString() + ".HEL";
            Subruti sub = new Subruti();
            // The file is closed also when a row fails.
            using (FileStream ParaGrabar = new FileStream(NomArch, System.IO.FileMode.Create, System.IO.FileAccess.Write))
            {
                DataTable Rst = sub.Tabla("PROVEED", "", ClassParametros.ConexionDbf);
                DataTable TablaCua = sub.Tabla("MAEP_10", " WHERE MAEPRUT=" + ClassParametros.RutCliente.ToString(), ClassParametros.ConexionDbf);
           
                long[] Monto = { 0, 0, 0, 0, 0, 0 };
                // The enum name is "Encabezamiento", the same table name RescataSii gives its
                // import, so that result can be passed straight in.
                string Tabla = EncabDetalle.Encabezamiento.ToString();
            
                // Closing the writer flushes the buffered text before the using block ends.
                System.IO.StreamWriter Grabar = new System.IO.StreamWriter(ParaGrabar);
                StringBuilder LineaADetalle = new StringBuilder();
                string ttct = "", TrtCadHoja = "";
           

                DataTable DsTb = Ds.Tables[Tabla];
                string [,]Matriz = { { "" } };
                string[] DatoG= new string[32];
                if (DsTb.Rows.Count > 0)
                {
                    for (int i = 0; i < DsTb.Rows.Count; i++)
                    {
                        // Rows with a blank Rut are skipped; a blank value would give Substring a
                        // negative length.
                        if (DsTb.Rows[i]["Rut"].ToString().Trim().Length > 0)
                        {
                            TrtCadHoja = DsTb.Rows[i]["Rut"].ToString().Replace(".", "").Replace("-", "").Replace(" ", "").Replace(",", "");


                            ttct = TrtCadHoja.Substring(0, TrtCadHoja.Length - 1);
                            int Rut = Convert.ToInt32(ttct);
                            // Busqueda por resultado del reemplazo
                            DataRow[]Filas = Rst.Select("MAEPRUT=" + Rut.ToString());
                       

                            DatoG = new string[33];
                            sub.LlenaMatriz(ref DatoG,  "");
                            // ********** ENCABEZAMIENTO REGISTRO 1 ******************
                       
                            DatoG = DatosHonSii(ref DsTb, i, true, true,ref Rst);
                            // The header record is written before its line record, so the file
                            // alternates type 1 and type 2 lines.
                            LineaADetalle = sub.LlenaStb(DatoG);
                            Grabar.WriteLine(LineaADetalle.ToString());

                            // ************** DETALLE  REGISTRO 2  *******************
                            DatoG = DatosHonSii(ref DsTb, i, false, true,ref Rst);
                            LineaADetalle = sub.LlenaStb(DatoG);
                            Grabar.WriteLine(LineaADetalle.ToString());
                        }
                    }
                }
                //Cierra el archivo
                Grabar.Close();
            }
           
            return "Se generó archivo " + NomArch;
        }
        /// <summary>
        /// Returns a copy of the imported rows. In DBF mode it inserts Existe and EnMes as the
        /// fourth and fifth columns. It reads the book file that NombreLibro gives for Mes and Año
        /// with no month filter. Each receipt whose number and provider appear in any row of it
        /// gets "Existe" and the REMES of the first match. Receipts not found leave both columns
        /// null.
        /// </summary>
        public DataTable CuadraConSii(DataTable DtSiii,string Mes,string Año,bool Dbf)
        {
            DataTable DtBase = DtSiii.Copy();
            Subruti Sub = new Subruti();
            DataRow[] Filas;
            StringBuilder FiltraBase = new StringBuilder();
            string[] Extraer = { };
            if (Dbf)
            {
                string Libro = Sub.NombreLibro(Libros.Honorarios.ToString(), Mes, Año);
                DataTable ExisteBase = Sub.Tabla(Libro, "", ClassParametros.ConexionCliente);
                DtBase.Columns.Add("Existe", typeof(string)).SetOrdinal(3);
                DtBase.Columns.Add("EnMes", typeof(string)).SetOrdinal(4);
                for (int i = 0; i <DtBase.Rows.Count; i++)
                {
                    // Element 0 of RutConDv's result is compared with RERUTPRO, giving a filter
                    // such as RENUMBOL=<number> AND RERUTPRO=<identifier>.
                    Extraer = Sub.RutConDv(DtBase.Rows[i]["Rut"].ToString());
                    FiltraBase = new StringBuilder("RENUMBOL=" + DtBase.Rows[i]["Nro"].ToString());
                    FiltraBase.Append(" AND RERUTPRO=" + Extraer[0]);
                    Filas = ExisteBase.Select(FiltraBase.ToString());
                    if (Filas.Length > 0)
                    {
                        DtBase.Rows[i]["Existe"] = "Existe";
                        DtBase.Rows[i]["EnMes"] = Filas[0]["REMES"].ToString();
                    }
                }
            }
            else
            {

            }
            return DtBase;
        }
        private string DevuelveWere(bool Encab)
        {
            string Extraer = "";
            if (Encab)
            {
               
                Extraer = " WHERE  FacRutEmpresa=" + FacRutEmpresa;
                Extraer = Extraer + " FacRutPro=" + FacRutPro;
                Extraer = Extraer + " FacTipoSii=" + FacTipoSii;
                Extraer = Extraer + " FacNumero=" + FacNumero;
            }
            else
            {
                Extraer = " WHERE  DetRutEmpresa=" + ClassParametros.RutCliente;
                Extraer = Extraer + " AND DetRutPro=" + FacRutPro;
                Extraer = Extraer + " AND DetTipoSii=" + FacTipoSii;
                Extraer = Extraer + " AND DetNumero=" + FacNumero;
            }
            return Extraer;
        }
        /// <summary>
        /// Deletes the current document's header, then its lines, both selected by Werep. The lines
        /// are deleted only when the header delete reports success, and the result is that of the
        /// last delete run.
        /// </summary>
        public bool Elimina()
        {
            bool Ok = true;
            // InsUpd stays at DELETE afterwards; GrabaBoleta sets it again through
            // SiExisteDocumento.
            InsUpd = TipoGrabacion.DELETE.ToString();
            Were = Werep(true);
            ClassBaseDatos BaseDato = new ClassBaseDatos();
            Ok = BaseDato.EliminaRegistro(Tabla[0], Were);
            if (Ok)
            {
                Were = Werep(false);
                Ok = BaseDato.EliminaRegistro(Tabla[1], Were);
            }
            return Ok;
        }
        /// <summary>
        /// Returns name, value and type triples for SqlGraba: 21 header columns from the Fac fields
        /// or 14 line columns from the Det fields. Values are written with ToString in the current
        /// culture. Types come from Sub.CampoTipo applied to the .NET type name, such as
        /// System.Int64 for FacNumero.
        /// </summary>
        private string[,] ISqlStr(bool Encab)
        {
            string[,] Are = { { "" } };
            Subruti Sub = new Subruti();
            if (Encab)
            {
                string[,] Array = new string[21, 3]
                {
                    { "FacRutEmpresa",FacRutEmpresa.ToString(),Sub.CampoTipo(FacRutEmpresa.GetType().ToString()) },
                    { "FacMes",FacMes.ToString(),Sub.CampoTipo(FacMes.GetType().ToString()) },
                    { "FacAno",FacAno.ToString(),Sub.CampoTipo(FacAno.GetType().ToString()) },
                    { "FacRutPro",FacRutPro.ToString(),Sub.CampoTipo(FacRutPro.GetType().ToString()) },
                    { "FacTipoDoc",FacTipoDoc.ToString(),Sub.CampoTipo(FacTipoDoc.GetType().ToString()) },
                    { "FacTipoSii",FacTipoSii.ToString(),Sub.CampoTipo(FacTipoSii.GetType().ToString()) },
                    { "FacAfe",FacAfe.ToString(),Sub.CampoTipo(FacAfe.GetType().ToString()) },
                    { "FacNumero",FacNumero.ToString(),Sub.CampoTipo(FacNumero.GetType().ToString()) },
                    { "FacFolio",FacFolio.ToString(),Sub.CampoTipo(FacFolio.GetType().ToString()) },
                    { "FacFechaEm",FacFechaEm.ToString(),Sub.CampoTipo(FacFechaEm.GetType().ToString())},
                    { "FacFechaVen",FacFechaVen.ToString(),Sub.CampoTipo(FacFechaVen.GetType().ToString())},
                    { "FacCondPago",FacCondPago.ToString(),Sub.CampoTipo(FacCondPago.GetType().ToString())},
                    { "FacTotal",FacTotal.ToString(),Sub.CampoTipo(FacTotal.GetType().ToString())},
                    { "FacRetenc",FacRetenc.ToString(),Sub.CampoTipo(FacRetenc.GetType().ToString())},
                    { "FacRetpres",FacRetpres.ToString(),Sub.CampoTipo(FacRetpres.GetType().ToString())},
                    { "FacAPago",FacAPago.ToString(),Sub.CampoTipo(FacAPago.GetType().ToString())},
                    { "FacTc",FacTc.ToString(),Sub.CampoTipo(FacTc.GetType().ToString())},
                    { "FacTotalUs",FacTotalUs.ToString(),Sub.CampoTipo(FacTotalUs.GetType().ToString())},
                    { "FacGlosa",FacGlosa.ToString(),Sub.CampoTipo(FacGlosa.GetType().ToString())},
                    { "FacCuenta",FacCuenta.ToString(),Sub.CampoTipo(FacCuenta.GetType().ToString())},
                    { "FacCc",FacCc.ToString(),Sub.CampoTipo(FacCc.GetType().ToString())},
                    };
                Are = Array;
            }
            else
            {
                string[,] Array = new string[14, 3]
                {
                    {  "DetRutEmpresa",DetRutEmpresa.ToString(),Sub.CampoTipo(DetRutEmpresa.GetType().ToString()) },
                    { "DetMes",DetMes.ToString(),Sub.CampoTipo(DetMes.GetType().ToString()) },
                    { "DetAno",DetAno.ToString(),Sub.CampoTipo(DetAno.GetType().ToString()) },
                    { "DetRutPro",DetRutPro.ToString(),Sub.CampoTipo(DetRutPro.GetType().ToString()) },
                    { "DetTipoDoc",DetTipoDoc.ToString(),Sub.CampoTipo(DetTipoDoc.GetType().ToString()) },
                    { "DetTipoSii",DetTipoSii.ToString(),Sub.CampoTipo(DetTipoSii.GetType().ToString()) },
                    { "DetAfec",DetAfec.ToString(),Sub.CampoTipo(DetAfec.GetType().ToString()) },
                    { "DetNumero",DetNumero.ToString(),Sub.CampoTipo(DetNumero.GetType().ToString()) },
                    { "DetFechaEm",DetFechaEm.ToString(),Sub.CampoTipo(DetFechaEm.GetType().ToString()) },
                    { "DetCuenta",DetCuenta.ToString(),Sub.CampoTipo(DetCuenta.GetType().ToString()) },
                    { "DetCc",DetCc.ToString(),Sub.CampoTipo(DetCc.GetType().ToString()) },
                    { "DetNet",DetNet.ToString(),Sub.CampoTipo(DetNet.GetType().ToString()) },
                    { "DetTot",DetTot.ToString(),Sub.CampoTipo(DetTot.GetType().ToString()) },
                    { "DetExe",DetExe.ToString(),Sub.CampoTipo(DetExe.GetType().ToString()) },
                };
                Are = Array;
            }
            return Are;
        }
        /// <summary>
        /// Filtra pero no restringe mes,permite abrir en el mes para mas detalle
        /// </summary>
        /// <returns></returns>
        public string WerepLibro1(bool Encab)
        {
            string Extraer = " where FacRutEmpresa=" + FacRutEmpresa + " and FacMes=" + FacMes + " and FacAno=" + FacAno;
            if (!Encab)
            {
                Extraer = " WHERE  DetRutEmpresa=" + FacRutEmpresa + " and DetMes=" + FacMes + " and DetAno=" + FacAno;
            }
            return Extraer;
        }
        /// <summary>
        /// Identifies one document without month or year. The header matches on company
        /// (ClassParametros.RutCliente, not FacRutEmpresa), provider, FacTipoSii, FacTipoDoc,
        /// FacAfe and number. The lines match on the same fields except FacTipoSii. A document
        /// recorded in another month still matches, which lets RecuperaBoleta take its month and
        /// year.
        /// </summary>
        public string Werep(bool Encab)
        {
            StringBuilder Extraer = new StringBuilder();
            if (Encab)
            {
                Extraer.Append(" WHERE  FacRutEmpresa=" + ClassParametros.RutCliente.ToString());
                Extraer.Append(" AND FacRutPro=" + FacRutPro + " AND FacTipoSii=" + FacTipoSii);
                Extraer.Append(" and FacTipoDoc=" + FacTipoDoc + " and FacAfe=" + FacAfe);
                Extraer.Append(" AND FacNumero=" + FacNumero);
            }
            else
            {
                Extraer.Append(" WHERE  DetRutEmpresa=" + ClassParametros.RutCliente.ToString());
                Extraer.Append(" AND DetRutPro=" + FacRutPro.ToString() + " AND DetTipoDoc=" + FacTipoDoc);
                Extraer.Append(" and DetAfec=" + FacAfe + " AND DetNumero=" + FacNumero);
            }
            return Extraer.ToString();
        }
        /// <summary>
        /// Year filters used by RecupAño. Headers of the client company are selected by FacAno and
        /// ordered by provider and month. Lines are selected by DetAno, which is 0 on a new
        /// instance until DetAno_ or LlenaDetalle sets it.
        /// </summary>
        public string WereAño(bool Encab)
        {
            StringBuilder Extraer = new StringBuilder();
            if (Encab)
            {
                Extraer.Append(" WHERE  FacRutEmpresa=" + ClassParametros.RutCliente.ToString());
                Extraer.Append(" AND FacAno=" + FacAno);
                Extraer.Append(" order by FacRutPro,FacMes");
            }
            else
            {
                Extraer.Append(" WHERE  DetRutEmpresa=" + ClassParametros.RutCliente.ToString());
                Extraer.Append(" AND DetAno=" + DetAno);
                Extraer.Append(" order by DetRutPro,DetMes");
            }
            return Extraer.ToString();
        }
        /// <summary>
        /// Checks the fields named by Cual, collects each failure through BaseDato.Msj into
        /// ClassParametros.Mensaje, and returns false if any check fails. "Detalle" checks the
        /// header account's length, its presence in PLCUENT and a positive FacNumero. Each
        /// Validadores name checks one item, and a found account or cost centre puts its name in
        /// MensajeValidador.
        /// </summary>
        public bool Validador(string Cual)
        {
            Subruti Sub = new Subruti();
            bool Ok = true;
            ClassBaseDatos BaseDato = new ClassBaseDatos();
            string Resultado = "";
            if (Cual == "Detalle")
            {

                // The integer's text must have seven characters: 1101001 passes, 110100 fails, and
                // a negative value counts its minus sign.
                if (FacCuenta.ToString().Trim().Length != 7)
                {
                    Resultado = BaseDato.Msj(Resultado, "Cuenta Encab. debe ser de 7 digitos");
                    Ok = false;

                }
                // The lookup runs against the database PLCUENT table in either storage mode, even
                // when the length check failed, so both messages can be collected.
                DetalleCuentaFact = BaseDato.TablaConFiltro(Tablas.PLCUENT.ToString(), "SELECT * FROM PLCUENT WHERE PCTCODI=" + FacCuenta.ToString());
                if (DetalleCuentaFact.Rows.Count == 0)
                {
                    Resultado = BaseDato.Msj(Resultado, "Cuenta no exite en el maestro");
                    Ok = false;
                }
                if (FacNumero <= 0)
                {
                    Resultado =  BaseDato.Msj(Resultado, "Número debe ser mayor a Cero");
                    Ok = false;
                }

            }
            else
            {
                // The Cuenta and CuentaDet tests stand alone, while CentroCosto, Numero and Rut
                // form one else-if chain; a given Cual equals at most one of these names.
                if (Cual == Validadores.Cuenta.ToString())
                {

                    if (FacCuenta.ToString().Trim().Length != 7)
                    {
                        Resultado = BaseDato.Msj(Resultado, "Cuenta debe ser de 7 digitos");
                        Ok = false;

                    }
                    DetalleCuentaFact = BaseDato.TablaConFiltro(Tablas.PLCUENT.ToString(), "SELECT * FROM PLCUENT WHERE PCTCODI=" + FacCuenta.ToString());
                    if (DetalleCuentaFact.Rows.Count == 0)
                    {
                        Resultado = BaseDato.Msj(Resultado, "Cuenta no exite en el maestro");
                        Ok = false;
                    }
                    else
                        MensajeValidador = DetalleCuentaFact.Rows[0]["PCTNOMB"].ToString().Trim();
                }
                if (Cual == Validadores.CuentaDet.ToString())
                {

                    if (DetCuenta.ToString().Trim().Length != 7)
                    {
                        Resultado = BaseDato.Msj(Resultado, "Cuenta debe ser de 7 digitos");
                        Ok = false;

                    }
                    DetalleCuentaDetalle = BaseDato.TablaConFiltro(Tablas.PLCUENT.ToString(), "SELECT * FROM PLCUENT WHERE PCTCODI=" + DetCuenta.ToString());
                    if (DetalleCuentaDetalle.Rows.Count == 0)
                    {
                        Resultado = BaseDato.Msj(Resultado, "Cuenta no exite en el maestro");
                        Ok = false;
                    }
                    else
                        MensajeValidador = DetalleCuentaDetalle.Rows[0]["PCTNOMB"].ToString().Trim();
                }

                // A missing cost centre only sets MensajeValidador and leaves Ok true.
                if (Cual == Validadores.CentroCosto.ToString())
                {

                    DetalleCc = BaseDato.TablaConFiltro(Tablas.CentroCosto.ToString(), "SELECT * FROM CentroCosto WHERE CcCodigo=" + DetCc.ToString());
                    if (DetalleCc.Rows.Count == 0)
                        MensajeValidador = "Centro de costo no existe";
                    else
                        MensajeValidador = DetalleCc.Rows[0]["CcNombre"].ToString().Trim();
                }
                else if (Cual == Validadores.Numero.ToString())
                {
                    if (FacNumero <= 0)
                    {
                        Resultado = BaseDato.Msj(Resultado, "Número debe ser mayor a Cero");
                        Ok = false;
                    }

                }
                else if (Cual == Validadores.Rut.ToString())
                {
                    // validarut computes the check digit for FacRutPro; a mismatch with FacDv is
                    // reported together with the correct digit.
                    if (Sub.validarut(FacRutPro) != FacDv)
                    {
                        Resultado = BaseDato.Msj(Resultado, " Rut erróneo, digito correcto es " + Sub.validarut(FacRutPro));
                        Ok = false;
                    }
                }
            }

            // Mensaje is overwritten on every call, with an empty text when all checks pass.
            ClassParametros.Mensaje  = Resultado;
            return Ok;
        }
        /// <summary>
        /// Loads the document named by the current Fac key fields: the header into the Fac fields
        /// and the lines into TablaDetalle. When the document is missing, LlenaEncab resets amounts
        /// and dates for the current month, and TablaDetalle gets the query's empty result.
        /// </summary>
        public void RecuperaBoleta()
        {
            Subruti Sub = new Subruti();
            ClassBaseDatos BaseDato = new ClassBaseDatos();
            DataTable Datos = BaseDato.TablaConFiltro(Tabla[0], "SELECT * FROM " + Tabla[0] + Werep(true));
            DataTable Detalle = BaseDato.TablaConFiltro(Tabla[1], "SELECT * FROM " + Tabla[1] + Werep(false));
            // FacFolio goes through LlenaCeroNulo before LlenaEncab, which converts it with
            // Convert.ToInt32 and throws on an empty value.
            Sub.LlenaCeroNulo(new string[] {"FacFolio" }, 0, ref Datos, true);
            LlenaEncab(Datos);

            // SiExisteDocumento also sets InsUpd and Existe, which GrabaBoleta later reads.
            if (SiExisteDocumento())
            {
                // Month and year come from the stored header, since Werep does not filter by
                // month, so the object moves to the document's own period.
                FacMes = Convert.ToInt32(Datos.Rows[0]["FacMes"].ToString());
                FacAno = Convert.ToInt32(Datos.Rows[0]["FacAno"].ToString());
                Existe = true;
            }
            TablaDetalle=Detalle;
        }
        /// <summary>
        /// Se llena de acuerdo a tabla recuperada
        /// </summary>
        public void LlenaEncab(DataTable Dt)
        {

            if (Dt.Rows.Count > 0)
            {
                FacFechaEm = Convert.ToDateTime(Dt.Rows[0]["FacFechaEm"].ToString());
                FacFechaVen = Convert.ToDateTime(Dt.Rows[0]["FacFechaVen"].ToString());
                FacTotal = Convert.ToInt64(Dt.Rows[0]["FacTotal"].ToString());
                FacTc = Convert.ToDouble(Dt.Rows[0]["FacTc"].ToString());
                FacTotalUs = Convert.ToDouble(Dt.Rows[0]["FacTotalUs"].ToString());
                FacGlosa = Dt.Rows[0]["FacGlosa"].ToString();
                FacCuenta = Convert.ToInt32(Dt.Rows[0]["FacCuenta"].ToString());
                FacCc = Convert.ToInt32(Dt.Rows[0]["FacCc"].ToString());
                FacFolio = Convert.ToInt32(Dt.Rows[0]["FacFolio"].ToString());
                FacRetenc = Convert.ToInt32(Dt.Rows[0]["FacRetenc"].ToString());
                FacRetpres = Convert.ToInt32(Dt.Rows[0]["FacRetpres"].ToString());
                FacAPago = Convert.ToInt32(Dt.Rows[0]["FacAPago"].ToString());
            }
            else
            {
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
        /// Se llena de acuerdo a tabla recuperada
        /// </summary>
        public void LlenaDetalle(DataTable Dt, int Registro)
        {
            if (Dt.Rows.Count > 0)
            {
                DataRow Fila = Dt.Rows[Registro];
                string Prueba = Fila["DetNumero"].ToString();
                DetRutPro = Convert.ToInt32(Dt.Rows[Registro]["DetRutPro"].ToString());
                DetTipoSii = FacTipoSii;
                DetNumero = Convert.ToInt64(Dt.Rows[Registro]["DetNumero"].ToString().Trim());
                DetFechaEm = Convert.ToDateTime(Dt.Rows[Registro]["DetFechaEm"].ToString());
                DetCuenta = Convert.ToInt32(Dt.Rows[Registro]["DetCuenta"].ToString());
                DetCc = Convert.ToInt32(Dt.Rows[Registro]["DetCc"].ToString());
                DetNet = Convert.ToInt64(Dt.Rows[Registro]["DetNet"].ToString());
                int.TryParse(Dt.Rows[Registro]["DetRutRef"].ToString(),out DetRutRef);
                long.TryParse(Dt.Rows[Registro]["DetDocRef"].ToString(), out DetDocRef);
                long.TryParse(Dt.Rows[Registro]["DetTot"].ToString(), out DetTot);
                // PREDETERMINADOS
                DetTipoDoc = FacTipoDoc;
                DetAfec = FacAfe;
                DetRutEmpresa = FacRutEmpresa;
                DetMes = FacMes;
                DetAno = FacAno;
                DetExe = 0;
            }
            else
            {
                DetFechaEm = new DateTime(FacAno, FacMes, 1);
                DetCuenta = 0;
                DetCc = 0;
                DetExe = 0;
                DetTot = 0;
                DetRutRef = 0;
                DetDocRef = 0;
            }

        }
        /// <summary>
        /// Counts the headers that match Werep(true). None found sets INSERT with Existe false; any
        /// found sets UPDATE with Existe true. Clearing Were first means an insert in GrabaBoleta
        /// reaches SqlGraba with an empty condition.
        /// </summary>
        public bool SiExisteDocumento()
        {
            bool Ok = false;
            Existe = false;
            ClassBaseDatos BaseDato = new ClassBaseDatos();
           
            Were = "";
            Ok = BaseDato.ExisteRegistro("SELECT COUNT(FacRutPro) FROM " + Tabla[0] + Werep(true));
            if (!Ok)
                InsUpd = TipoGrabacion.INSERT.ToString();
            else
            {
                InsUpd = TipoGrabacion.UPDATE.ToString();
                Existe = true;
            }

            return Ok;
        }
        /// <summary>
        /// Removes every line whose DetCuenta, DetCc and DetNet texts equal the arguments exactly.
        /// Each deletion is committed with AcceptChanges, which removes the row and shifts the
        /// indices, so the scan breaks and starts over. The loop ends after a pass with no match,
        /// so two identical lines take two passes plus a final empty one.
        /// </summary>
        public void EliminaLinea(string cuenta,string cc,string monto)
        {
            bool ContinuarLoop = true;
            while (ContinuarLoop)
            {
                ContinuarLoop = false;
                for (int i = 0; i < TablaDetalle.Rows.Count; i++)
                {
                    if (TablaDetalle.Rows[i]["DetCuenta"].ToString() == cuenta && TablaDetalle.Rows[i]["DetCc"].ToString() == cc && TablaDetalle.Rows[i]["DetNet"].ToString() == monto)
                    {
                        TablaDetalle.Rows[i].Delete();
                        ContinuarLoop = true;
                        TablaDetalle.AcceptChanges();
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Writes the Det account, cost centre and amounts into TablaDetalle, taking the key fields
        /// and the issue date from the header: a new row when DetalleLineaNueva is true, otherwise
        /// row NumeroLineaDetalle in place. Always returns true; an index outside the rows throws.
        /// </summary>
        public bool AgregaLinea()
        {

            if (DetalleLineaNueva)
            {
                DataRow Nueva = TablaDetalle.NewRow();
                Nueva["DetRutEmpresa"] = FacRutEmpresa;
                Nueva["DetMes"] = FacMes;
                Nueva["DetAno"] = FacAno;
                Nueva["DetRutPro"] = FacRutPro;
                Nueva["DetTipoDoc"] = FacTipoDoc;
                Nueva["DetTipoSii"] = FacTipoSii;
                Nueva["DetAfec"] = FacAfe;
                Nueva["DetNumero"] = FacNumero;
                Nueva["DetFechaEm"] = FacFechaEm;
                Nueva["DetCuenta"] = DetCuenta;
                Nueva["DetCc"] = DetCc;
                Nueva["DetNet"] = DetNet;
                Nueva["DetExe"] = DetExe;
                Nueva["DetTot"] = DetTot;
                TablaDetalle.Rows.Add(Nueva);
            }
            else
            {
                TablaDetalle.Rows[NumeroLineaDetalle]["DetRutEmpresa"] = FacRutEmpresa;
                TablaDetalle.Rows[NumeroLineaDetalle]["DetMes"] = FacMes;
                TablaDetalle.Rows[NumeroLineaDetalle]["DetAno"] = FacAno;
                TablaDetalle.Rows[NumeroLineaDetalle]["DetRutPro"] = FacRutPro;
                TablaDetalle.Rows[NumeroLineaDetalle]["DetTipoDoc"] = FacTipoDoc;
                TablaDetalle.Rows[NumeroLineaDetalle]["DetTipoSii"] = FacTipoSii;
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
        /// True when the lines add up to the gross and the amount paid equals gross less retention
        /// and solidarity part. Example: gross 100000, retention 12250, solidarity 1000 and paid
        /// 86750 with lines summing to 100000 give true; lines summing to 95000 give false.
        /// </summary>
        public bool Cuadrada()
        {
            bool Cuadrada = false;
            long[] Montos = Cuadratura();
            // With bool operands the non-short-circuit & gives the same result as &&, evaluating
            // both comparisons.
            if (Montos[0]==Montos[3] &  Montos[2]== Montos[0] - Montos[1] - Montos[5])
            {
                Cuadrada = true;
            }
            return Cuadrada;
        }
        /// <summary>
        /// Returns gross, retention, paid, the sum of DetNet over TablaDetalle, gross minus that
        /// sum, and the solidarity part, in that order. Only DetNet is summed here, while
        /// LibroHonorarios adds DetNet and DetTot. With no rows, or a null sum, slot 3 is 0 and
        /// slot 4 equals the gross.
        /// </summary>
        public long[] Cuadratura()
        {
            long[] Cuadraturas;
            long[] Montos = {FacTotal,FacRetenc,FacAPago,0,0,FacRetpres };
            // Cuadraturas is the same array as Montos, not a copy.
            Cuadraturas = Montos;
            if (TablaDetalle.Rows.Count > 0)
                long.TryParse(TablaDetalle.Compute("SUM(DetNet)", "").ToString(), out Cuadraturas[3]);
            Cuadraturas[4] = (Cuadraturas[0]) - Cuadraturas[3];
            return Cuadraturas;
        }
        
        /// <summary>
        /// Saves the current document. The header is inserted or updated as SiExisteDocumento
        /// decides, and a new document gets a folio first. Only if the header saved are the
        /// TablaDetalle rows inserted one by one through LlenaDetalle and ISqlStr(false). Each
        /// line's account, then the header's, is stored as the provider's last account. Returns
        /// false if the header or any line failed; after a line fails, the remaining lines are
        /// still tried.
        /// </summary>
        public bool GrabaBoleta()
        {
            bool Ok = true;
            ClassBaseDatos BaseDato = new ClassBaseDatos();
            
            if (SiExisteDocumento())
            {
                // Only an update needs a condition; for an insert Were stays empty.
                Were = Werep(true);
            }
            // Folio runs after SiExisteDocumento because it reads Existe: an existing document
            // keeps its folio and a new one takes the next.
            Folio();
            StringBuilder Sql = new StringBuilder();
            Sql.Append(BaseDato.SqlGraba(Tabla[0], ISqlStr(true), InsUpd, Were, false));
            Ok = BaseDato.Graba(Sql.ToString());



            if (Ok)
            {
                // PRIMERO ELIMINA ANTIGUO PARA QUE NO QUEDEN REGISTROS ERRONEOS
                if (Existe)
                {
                    DataTable DtAntiguo = BaseDato.TablaConFiltro(Tabla[1], "SELECT * FROM " + Tabla[1] + " " + Werep(false));
                    // Werep(false) leaves out FacTipoSii, so this delete covers every line with
                    // the same provider, document type, Afe and number.
                    BaseDato.EliminaRegistro(Tabla[1], Werep(false));

                }
                // Inserts take no condition, so Were is emptied before the line loop.
                Were = "";
                ClassClientes Clientes = new ClassClientes();
               
                
                for (int i = 0; i < TablaDetalle.Rows.Count; i++)
                {
                    // LlenaDetalle copies row i into the Det fields and then ISqlStr(false)
                    // serializes them. A line that fails makes the result false.
                    LlenaDetalle(TablaDetalle, i);
                    Ok &= BaseDato.Graba(BaseDato.SqlGraba(Tabla[1], ISqlStr(false), TipoGrabacion.INSERT.ToString(), Were, false));
                    // GrabaUltimaCta gets true for each line account and, after the loop, false
                    // for the header account.
                    Clientes.C_CRut = DetRutPro;
                    Clientes.UltimaCta_ = DetCuenta.ToString();
                    Clientes.GrabaUltimaCta(Libros.Honorarios.ToString(),true);
                    
                }
                Clientes.C_CRut = FacRutPro;
                Clientes.UltimaCta_ = FacCuenta.ToString();
                Clientes.GrabaUltimaCta(Libros.Honorarios.ToString(),false);
               
            }
            return Ok;
        }
        /// <summary>
        /// An existing document keeps FacFolio. A new one takes BaseDato.Folio's result for the
        /// client company, month and year plus 1. When that result is 0 it starts at the month
        /// followed by 0001: month 3 gives 30001 and month 11 gives 110001. The folio is stored in
        /// FacFolio and returned.
        /// </summary>
        private int Folio()
        {
            int Folio = FacFolio;
            if (!Existe)
            {
                ClassBaseDatos BaseDato = new ClassBaseDatos();
                string Were;
                Were = " WHERE  FacRutEmpresa=" + ClassParametros.RutCliente.ToString();
                Were = Were+ " AND FacMes=" + FacMes;
                Were = Were + " AND FacAno=" + FacAno;

                Folio = BaseDato.Folio(Tabla[0].ToString(), Were);
                if (Folio == 0)
                    Folio = Convert.ToInt32(FacMes.ToString() + "0001");
                else
                    Folio++;
            }
            FacFolio = Folio;
            return Folio;
        }
        /// <summary>
        /// Actualiza los datos en la tabla resporte con los datos del DBF
        /// </summary>
        /// <returns></returns>
        public bool TraspasoLibro()
        {
            bool Ok = true;
            // RecupArchivos in DBF mode gives header and line tables named by the EncabDetalle
            // enum members.
            DataSet DsDbf = RecupArchivos(Libros.Honorarios.ToString(),FacMes.ToString(), FacAno.ToString(),true);
            string Enca = EncabDetalle.Encabezamiento.ToString();
            string Deta = EncabDetalle.Detalle.ToString();
            DataRow[] Filas;
            DataRow Fila;
            long[] Monto = { 0, 0, 0, 0, 0 };

            
                ClassEmpresas Empresas;
            

            Empresas = new ClassEmpresas();
            Empresas.EmRut_ = ClassParametros.RutCliente;
            // The company record supplies EmCtHonxpa_, the header account given to every copied
            // document.
            Empresas.RecuperaDatosDbf();
            /*
             * *************** ENCABEZAMIENTOS
             */
            for (int i = 0; i < DsDbf.Tables[Enca].Rows.Count; i++)
            {
                // An empty table takes LlenaEncab's reset branch, so each document starts from
                // zero amounts and 1st-of-month dates. FacRetpres stays 0 because no column is
                // read into it.
                LlenaEncab(new DataTable());
                FacTipoDoc = 0;
                FacTipoSii = 0;
                FacAfe = 0;
                Monto[0] = 0;
                long.TryParse(DsDbf.Tables[Enca].Rows[i]["RERETEN"].ToString(), out Monto[0]);
                // FacAfe is 1 when RERETEN is empty or zero, otherwise 0.
                if (Monto[0] == 0)
                    FacAfe = 1;
                // A date that does not parse sets the field to DateTime.MinValue, replacing the
                // reset value.
                DateTime.TryParse(DsDbf.Tables[Enca].Rows[i]["REFECHA"].ToString(), out FacFechaEm);
                DateTime.TryParse(DsDbf.Tables[Enca].Rows[i]["REFEVEN"].ToString(), out FacFechaVen);
                long.TryParse(DsDbf.Tables[Enca].Rows[i]["REBRUTO"].ToString(), out FacTotal);
                long.TryParse(DsDbf.Tables[Enca].Rows[i]["RERETEN"].ToString(), out FacRetenc);
                long.TryParse(DsDbf.Tables[Enca].Rows[i]["REAPAGO"].ToString(), out FacAPago);
                int.TryParse(DsDbf.Tables[Enca].Rows[i]["RERUTPRO"].ToString(), out FacRutPro);
                long.TryParse(DsDbf.Tables[Enca].Rows[i]["RENUMBOL"].ToString(), out FacNumero);
                FacTc = 0;
                FacTotalUs = 0;
                FacGlosa = "Honorarios";
                FacCuenta = Empresas.EmCtHonxpa_;
                FacCc = 0;
                // RECORREL becomes the folio, but GrabaBoleta's Folio call replaces it for a
                // document not yet in the database.
                int.TryParse(DsDbf.Tables[Enca].Rows[i]["RECORREL"].ToString(), out FacFolio);
                /*
                * *************** DETALLE
                */ 
                Filas = DsDbf.Tables[Deta].Select("DCORUT=" + FacRutPro + " AND DCONUM=" + FacNumero);
                // DetalleVacio gives an empty table with the DetalleHonorarios schema, so the rows
                // below have the columns LlenaDetalle and ISqlStr read.
                TablaDetalle = DetalleVacio();
                if (Filas.Length > 0)
                {
                    for (int a = 0; a < Filas.Length; a++)
                    {
                        Fila = TablaDetalle.NewRow();
                        Fila["DetRutEmpresa"] = FacRutEmpresa;
                        Fila["DetMes"] = FacMes;
                        Fila["DetAno"] = FacAno;
                        Fila["DetRutPro"] = FacRutPro;
                        Fila["DetNumero"] = FacNumero;
                        Fila["DetFechaEm"] = FacFechaEm;
                        Fila["DetCuenta"] = Filas[a]["DCOCTA"].ToString();
                        Fila["DetCc"] = Filas[a]["DCOCCO"].ToString();
                        // DCOCTA, DCOCCO and DCOTOT become account, cost centre and DetNet. DetTot
                        // and the reference columns stay null and parse to 0 in LlenaDetalle,
                        // which takes the other key fields from the header.
                        Fila["DetNet"] = Filas[a]["DCOTOT"].ToString();
                        TablaDetalle.Rows.Add(Fila);
                    }
                }
                // GrabaBoleta chooses insert or update per document, so copying the same month
                // again updates headers and replaces their lines instead of adding new ones.
                Ok &= GrabaBoleta();
            }
            return Ok;
        }
        /// <summary>
        /// Recupera todo el año en base a la linea activa(No tiene en cuenta meses en la busqueda)
        /// </summary>
        /// <returns></returns>
        public DataSet RecupAño(bool Dbf)
        {
            Subruti Sub = new Subruti();
            DataTable Enca = new DataTable();
            DataTable Deta = new DataTable();
            ClassBaseDatos BaseDato = new ClassBaseDatos();
            string NomTabla, Were;
            if (Dbf)
            {
                NomTabla =  "HOD";
                Were = " order by RERUTPRO,REMES";
                if (Sub.ExisteArchivo(false, Sub.NombreLibro(Libros.Honorarios.ToString(), "12", FacAno.ToString())))
                {

                    Enca = Sub.Tabla(Sub.NombreLibro(Libros.Honorarios.ToString(), "12", FacAno.ToString()), Were, ClassParametros.ConexionCliente);
                    Deta = Sub.Tabla(NomTabla + Sub.NombreLibro(Libros.Honorarios.ToString(), "12", FacAno.ToString()).Substring(3, 5), "", ClassParametros.ConexionCliente);
                }
                else
                {
                    Enca = Sub.Tabla("HONCODAA", "", ClassParametros.ConexionDbf);
                    Deta = Sub.Tabla("ACODMMAA", "", ClassParametros.ConexionDbf);
                    Enca.Rows.Clear();
                    Enca.AcceptChanges();
                    Deta.Rows.Clear();
                    Deta.AcceptChanges();

                }
            }
            else
            {
                Enca = BaseDato.TablaConFiltro(Tabla[0], "SELECT * FROM " + Tabla[0] + WereAño(true));
                Deta = BaseDato.TablaConFiltro(Tabla[1], "SELECT * FROM " + Tabla[1] + WereAño(false));
            }
            
            Enca.TableName = EncabDetalle.Encabezamiento.ToString();
            Deta.TableName = EncabDetalle.Detalle.ToString();
            DataSet Ds = new DataSet();
            Ds.Tables.Add(Enca);
            Ds.Tables.Add(Deta);
            return Ds;
        }

        /// <summary>
        /// Returns one month's header and line tables named by the EncabDetalle members. DBF mode
        /// filters the header by REMES and the lines by DCONET, both from the FacMes field, while
        /// Mes and Año only pick the file. The line file is "HOD", or "HON" when Libro is Compras,
        /// followed by characters 3 to 7 of the book name. A missing book falls back to the
        /// HONCODAA and ACODMMAA templates with the same filters. Database mode uses WerepLibro1.
        /// </summary>
        public DataSet RecupArchivos(string Libro,string Mes,string Año,bool Dbf)
        {
            Subruti Sub = new Subruti();
            DataTable Enca = new DataTable();
            DataTable Deta = new DataTable();
            ClassBaseDatos BaseDato = new ClassBaseDatos();
            string NomTabla,Were;
            if (Dbf)
            {
                NomTabla =  "HOD";
                if (Libro == Libros.Compras.ToString())
                    NomTabla = "HON";
                Were = " WHERE REMES=" + FacMes.ToString();
                if (Sub.ExisteArchivo(false, Sub.NombreLibro(Libro, Mes, Año)))
                {

                    Enca = Sub.Tabla(Sub.NombreLibro(Libro, Mes, Año), Were, ClassParametros.ConexionCliente);
                    Were = " WHERE DCONET=" + FacMes.ToString();
                    Deta = Sub.Tabla(NomTabla + Sub.NombreLibro(Libro, Mes, Año).Substring(3, 5), Were, ClassParametros.ConexionCliente);

                }
                else
                {
                    Enca = Sub.Tabla("HONCODAA", Were, ClassParametros.ConexionDbf);
                    Were = " WHERE DCONET=" + FacMes.ToString();
                    Deta = Sub.Tabla("ACODMMAA", Were, ClassParametros.ConexionDbf);
                }
               
            }
            else
            {
                Enca = BaseDato.TablaConFiltro(Tabla[0], "SELECT * FROM " + Tabla[0] + WerepLibro1(true));
                Deta = BaseDato.TablaConFiltro(Tabla[1], "SELECT * FROM " + Tabla[1] + WerepLibro1(false));
            }
            Enca.TableName = EncabDetalle.Encabezamiento.ToString();
            Deta.TableName = EncabDetalle.Detalle.ToString();
            DataSet Ds = new DataSet();
            Ds.Tables.Add(Enca);
            Ds.Tables.Add(Deta);
            return Ds;
        }
        /// <summary>
        /// Clone copies only the schema, so the result has the DetalleHonorarios columns and no
        /// rows, whatever Werep(false) matches; the query still runs against the database.
        /// </summary>
        public DataTable DetalleVacio()
        {
            ClassBaseDatos BaseDato = new ClassBaseDatos();
            DataTable Origen = BaseDato.TablaConFiltro(Tabla[1], "SELECT * FROM " + Tabla[1] + Werep(false));
            DataTable Detalle = Origen.Clone();
            return Detalle;
        }
        /// <summary>
        /// Looks up a name in the tables loaded by the constructor: PlanCta by PCTCODI for
        /// accounts, and Cc by COSCODI in DBF mode or by CcCodigo otherwise. Codigo goes unquoted
        /// into a DataTable filter expression, so it must be a numeric literal. A code not found
        /// returns "No existe".
        /// </summary>
        public string NombreCtaCc(bool Cuenta, string Codigo)
        {
            string Devuelve = "No existe";
            DataRow[] Fila;
            if (Cuenta)
            {
                Fila = PlanCta.Select("PCTCODI=" + Codigo);
                if (Fila.Length > 0)
                    Devuelve = Fila[0]["PCTNOMB"].ToString();
            }
            else
            {
                if (Dbf)
                {
                    Fila = Cc.Select("COSCODI=" + Codigo);
                    if (Fila.Length > 0)
                        Devuelve = Fila[0]["COSNOMB"].ToString();
                }
                else
                {
                    Fila = Cc.Select("CcCodigo=" + Codigo);
                    if (Fila.Length > 0)
                        Devuelve = Fila[0]["CcNombre"].ToString();
                }
            }
            return Devuelve;
        }
        /// <summary>
        /// Updates only FacGlosa on the header selected by Werep(true); FacGlosa must not be null.
        /// </summary>
        public bool GrabaModifGlosa()
        {
            bool Ok = true;
            ClassBaseDatos BaseDato = new ClassBaseDatos();
            string[,] Sql = { { "FacGlosa", FacGlosa.ToString(), TipoCampo(FacGlosa.GetType().ToString()) } };
            Ok = BaseDato.Graba(BaseDato.SqlGraba(Tabla[0], Sql, TipoGrabacion.UPDATE.ToString(), Werep(true), false));
            return Ok;
        }
        /// <summary>
        /// Maps a .NET type name to a TiposCampos member name: Int32, Int64 and Double to Numero,
        /// String to Caracter, and DateTime to Fecha. Any other type gives an empty text.
        /// </summary>
        private string TipoCampo(string Tipo)
        {
            string Tipos = "";
            switch(Tipo)
            {
                case "System.Int32":
                case "System.Int64":
                case "System.Double":
                    Tipos = TiposCampos.Numero.ToString();
                    break;
                case "System.String":
                    Tipos = TiposCampos.Caracter.ToString();
                    break;
                case "System.DateTime":
                    Tipos = TiposCampos.Fecha.ToString();
                    break;
            }
            return Tipos;
        }
       
        /// <summary>
        /// Updates only FacFechaVen on the header selected by Werep(true); the date is sent as
        /// DateTime.ToString in the current culture.
        /// </summary>
        public bool GrabaModifVencim()
        {
            bool Ok = true;
            ClassBaseDatos BaseDato = new ClassBaseDatos();
            string[,] Sql = { { "FacFechaVen", FacFechaVen.ToString(), TipoCampo(FacFechaVen.GetType().ToString()) } };
            Ok = BaseDato.Graba(BaseDato.SqlGraba(Tabla[0], Sql, TipoGrabacion.UPDATE.ToString(), Werep(true), false));
            return Ok;
        }
        
        /// <summary>
        /// TodaFacProv updates account and cost centre on every detail line of the provider for the
        /// year. Otherwise it updates them on one document's lines; the line amounts stay.
        /// </summary>
        public bool GrabaModifDetalle(bool TodaFacProv)
        {
            bool Ok = true;
            ClassBaseDatos BaseDato = new ClassBaseDatos();
            string WereW = Werep(false);
            if (TodaFacProv)
            {
                WereW = werepRut();
                Ok = BaseDato.Graba(BaseDato.SqlGraba(Tabla[1], ISqlStrDetAño(), TipoGrabacion.UPDATE.ToString(), WereW, false));
            }
            else
                Ok = BaseDato.Graba(BaseDato.SqlGraba(Tabla[1], ISqlStrDet(), TipoGrabacion.UPDATE.ToString(), WereW, false));
            // Whether or not the update succeeded, DetCuenta is then stored as the provider's last
            // account.
            ClassClientes Cliente = new ClassClientes();
            Cliente.C_CRut = FacRutPro;
            Cliente.UltimaCta_ = DetCuenta.ToString();
            Cliente.GrabaUltimaCta(Libros.Honorarios.ToString(), true);
            return Ok;
        }
        /// <summary>
        /// SET list for the whole-year update. Besides DetCuenta and DetCc it writes back company,
        /// year and provider from the Fac fields. werepRut filters on ClassParametros.RutCliente,
        /// so these change nothing when FacRutEmpresa equals it.
        /// </summary>
        private string[,] ISqlStrDetAño()
        {
            string[,] Are;
            Are = new string[5, 3]
            {
              {"DetRutEmpresa",FacRutEmpresa.ToString(),TipoCampo(FacRutEmpresa.GetType().ToString())},
              {"DetAno",FacAno.ToString(),TipoCampo(FacAno.GetType().ToString())},
              {"DetRutPro",FacRutPro.ToString(),TipoCampo(FacRutPro.GetType().ToString())},
              {"DetCuenta",DetCuenta.ToString(),TipoCampo(DetCuenta.GetType().ToString())},
              {"DetCc",DetCc.ToString(),TipoCampo(DetCc.GetType().ToString())}
            };
            return Are;
        }
        /// <summary>
        /// Selects every line of provider FacRutPro in year FacAno for the client company, across
        /// all months and documents.
        /// </summary>
        public string werepRut()
        {
            StringBuilder Extraer = new StringBuilder();
            Extraer.Append(" WHERE  DetRutEmpresa=" + ClassParametros.RutCliente.ToString());
            Extraer.Append(" AND DetRutPro=" + FacRutPro);
            Extraer.Append(" and DetAno=" + FacAno);
            return Extraer.ToString();
        }
        /// <summary>
        /// SET list for one document's lines. It holds the key fields from the header, including
        /// DetMes and DetTipoSii, which Werep(false) does not filter on, plus DetCuenta and DetCc;
        /// the amounts are left out.
        /// </summary>
        private string[,] ISqlStrDet()
        {
            string[,] Are;
            Are = new string[9, 3]
            {
              {"DetRutEmpresa",FacRutEmpresa.ToString(),TipoCampo(FacRutEmpresa.GetType().ToString())},
              {"DetMes",FacMes.ToString(),TipoCampo(FacMes.GetType().ToString())},
              {"DetAno",FacAno.ToString(),TipoCampo(FacAno.GetType().ToString())},
              {"DetRutPro",FacRutPro.ToString(),TipoCampo(FacRutPro.GetType().ToString())},
              {"DetTipoSii",FacTipoSii.ToString(),TipoCampo(FacTipoSii.GetType().ToString())},
              {"DetAfec",FacAfe.ToString(),TipoCampo(FacAfe.GetType().ToString())},
              {"DetNumero",FacNumero.ToString(),TipoCampo(FacNumero.GetType().ToString())},
              {"DetCuenta",DetCuenta.ToString(),TipoCampo(DetCuenta.GetType().ToString())},
              {"DetCc",DetCc.ToString(),TipoCampo(DetCc.GetType().ToString())},
            };
            return Are;
        }
        /// <summary>
        /// Devuelve array con porcentajes actuales de retencion por fecha
        /// [0]Retencion
        /// [1]Retencion Presunto Solidario
        /// [2]Diferencia entre [0] y [1]
        /// </summary>
        /// <param name="Fecha"></param>
        /// <returns></returns>
        public double[] PorcRet(DateTime Fecha)
        {
            double[] retencion = { 10, 0.1, 0 };
            DateTime [,]Rangos = new DateTime[10, 2]
            {
                {new DateTime(1900,1,1),new DateTime(2019,12,31)}
                ,{new DateTime(2020,1,1),new DateTime(2020,12,31)}
                ,{new DateTime(2021,1,1),new DateTime(2021,12,31)}
                ,{new DateTime(2022,1,1),new DateTime(2022,12,31)}
                ,{new DateTime(2023,1,1),new DateTime(2023,12,31)}
                ,{new DateTime(2024,1,1),new DateTime(2024,12,31)}
                ,{new DateTime(2025,1,1),new DateTime(2025,12,31)}
                ,{new DateTime(2026,1,1),new DateTime(2026,12,31)}
                ,{new DateTime(2027,1,1),new DateTime(2027,12,31)}
                ,{new DateTime(2028,1,1),DateTime.MaxValue}
            };

            // One row of rates for each row of Rangos; the last applies from 2028 on.
            double[,] Porcentaje = new double[10,3]
            {
              { 10.0,0.1000,0 }
              ,{ 10.75,0.1075,0.8925 }
              ,{ 11.5,0.1150,0.8850 }
              ,{ 12.25,0.1225,0.875 }
              ,{ 13.0,0.1300,0.8700 }
              ,{ 13.75,0.1375,0.8625 }
              ,{ 14.5,0.1450,0.8550 }
              ,{ 15.25,0.1525,0.8475 }
              ,{ 16.0,0.160,0.84 }
              ,{ 17.0,0.170,0.83 }
            };

            for (int x = 0; x < Rangos.GetLength(0); x++)
            {
                // The ranges do not overlap, so at most one row is copied.
                if (Fecha >= Rangos[x, 0] && Fecha <= Rangos[x, 1])
                {
                    retencion[0] = Porcentaje[x, 0];
                    retencion[1] = Porcentaje[x, 1];
                    retencion[2] = Porcentaje[x, 2];
                }
            }
            return retencion;
        }
    }
    }
