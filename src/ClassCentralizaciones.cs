/*
 * Keeps, per company and year, a table of centralization voucher numbers, one row per month and
 * ledger name ("Apertura" in month 1 only), and turns a month of purchase or sales documents into
 * one voucher. The Cen* fields key all table work: Were builds the SQL filter from them,
 * CrearRegistros adds a generated number for each missing or zero month and ledger, ExisteRegistro
 * picks insert or update and Graba writes the row. Comprobantes and VerMesComp read the numbers as
 * grids, and Comprob picks one ledger's number for the set month. Centraliza fills the shared Comp
 * voucher and saves it; GrabaPagos saves a two-line voucher per month with a positive amount.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Indices_Selbero
{
    /// <summary>
    /// Holds the key of one centralization row in its Cen* fields. Callers set CenRutEmpresa_ and
    /// CenAño_, and CenMes_ for the monthly views, through the properties before calling the table
    /// methods, because those methods read the fields instead of taking the key as parameters.
    /// </summary>
    class ClassCentralizaciones
    {
        /// <summary>
        /// Shared voucher object. Centraliza and GrabaPagos set its header, reload it and rebuild
        /// its Cbt_ line table; Centraliza in summary mode replaces Cbt_ with another table, so
        /// what Cbt_ holds after one call is what the next call starts from before clearing it.
        /// </summary>
        ClassComprobante Comp = new ClassComprobante();

        /// <summary>
        /// Table name placed in each SQL text and passed to bd.RegCombo to get the ledger names.
        /// </summary>
        string Tabla = "Centralizaciones";
        int CenRutEmpresa;
        int CenAño;
        /// <summary>
        /// CrearRegistros sets this to each month in turn and leaves it at 12, so after
        /// Comprobantes or GrabaPagos a caller that needs another month must set CenMes_ again.
        /// </summary>
        int CenMes;
        /// <summary>
        /// Must be non-null before Graba, because ISqlStr calls CenLibro.ToString(); CrearRegistros
        /// sets it to each ledger it writes.
        /// </summary>
        string CenLibro;
        int CenComprob;
        Boolean Dbf = false;
        /// <summary>
        /// ExisteRegistro fills InsUpd with the INSERT or UPDATE name and Wr with the one-row
        /// filter; Graba hands both to bd.SqlGraba right after, so they hold the values of the last
        /// Graba call.
        /// </summary>
        string InsUpd, Wr;

        public int CenRutEmpresa_
        {
            get { return CenRutEmpresa; }
            set { CenRutEmpresa = value; }
        }
        public int CenAño_
        {
            get { return CenAño; }
            set { CenAño = value; }
        }
        public int CenMes_
        {
            get { return CenMes; }
            set { CenMes = value; }
        }
        public string CenLibro_
        {
            get { return CenLibro; }
            set { CenLibro = value; }
        }
        public int CenComprob_
        {
            get { return CenComprob; }
            set { CenComprob = value; }
        }
        public Boolean Dbf_
        {
            get { return Dbf; }
            set { Dbf = value; }
        }

        /// <summary>
        /// Returns the year's rows for the set company, ordered by month and ledger, with a leading
        /// boolean "Ok" column for the caller's grid.
        /// </summary>
        public DataTable Comprobantes()
        {
            ClassBaseDatos bd = new ClassBaseDatos();
            // Runs first so the result holds a row for each month and ledger, and rows stored with
            // number 0 already carry a generated one.
            CrearRegistros();

            DataTable Dt = bd.TablaConFiltro(new StringBuilder("Select * from " + Tabla), Were(CualWere.Año.ToString()));
            // The new column is placed at ordinal 0 and holds DBNull in every row until the caller
            // sets it.
            Dt.Columns.Add("Ok", typeof(System.Boolean)).SetOrdinal(0);
            return Dt;
        }
        /// <summary>
        /// Builds an in-memory grid of month, ledger and voucher number. With Anual true it lists
        /// months 1 to 12 for each ledger; with false it lists each ledger for CenMes. Ledgers with
        /// no stored row show 0, so the grid has a line even where nothing was saved.
        /// </summary>
        public DataTable VerMesComp(Boolean Anual)
        {
            Boolean Si = true;
            ClassBaseDatos bd = new ClassBaseDatos();
            DataTable Dt = new DataTable();
            Dt.Columns.Add("Ok", typeof(System.Boolean));
            Dt.Columns.Add("Mes", typeof(System.Int32));
            Dt.Columns.Add("Libro", typeof(System.String));
            Dt.Columns.Add("Comprob", typeof(System.Int32));

            // The monthly filter already fixes CenMes, so the later Select only matches the
            // ledger; the annual filter keeps all months and the Select adds CenMes.
            string Where = Were(CualWere.Mes.ToString());
            if (Anual)
                Where = Were(CualWere.Año.ToString());

            DataTable Dtx = bd.TablaConFiltro(new StringBuilder("Select * from " + Tabla), Where);

            // The ledger list from bd.RegCombo fixes both which rows appear and their order: in
            // annual mode months are the outer loop and ledgers the inner one.
            string[] Libros = bd.RegCombo(Tabla);
            DataRow row;
            DataRow[] Filas;
            if (Anual)
            {
                for (int i = 1; i <= 12; i++)
                {
                    for (int x = 0; x < Libros.Length; x++)
                    {
                        Si = true;
                        // "Apertura" appears in month 1 only, matching what CrearRegistros
                        // creates. With 5 ledgers including it, the annual grid has 5 rows for
                        // month 1 and 4 for each other month, 49 in all.
                        if (Libros[x] == "Apertura")
                            if (i > 1)
                                Si = false;


                        if (Si)
                        {
                            row = Dt.NewRow();
                            row["Libro"] = Libros[x];
                            row["Mes"] = i;
                            // The number is taken from the first stored row for this ledger and
                            // month.
                            Filas = Dtx.Select("CenLibro='" + Libros[x] + "' and CenMes=" + i);
                            // A month and ledger with no stored row gets 0 instead of being left
                            // out.
                            if (Filas.Length > 0)
                                row["Comprob"] = Filas[0]["CenComprob"].ToString();
                            else
                                row["Comprob"] = 0;

                            Dt.Rows.Add(row);
                        }
                    }
                }
            }
            else
            {
                for (int x = 0; x < Libros.Length; x++)
                {
                    Si = true;
                    // In monthly mode the opening ledger is kept only when CenMes is 1.
                    if (Libros[x] == "Apertura")
                        if (CenMes != 1)
                            Si = false;

                    if (Si)
                    {
                        row = Dt.NewRow();
                        row["Libro"] = Libros[x];
                        row["Mes"] = CenMes;
                        // Dtx already holds only CenMes, so matching the ledger is enough.
                        Filas = Dtx.Select("CenLibro='" + Libros[x] + "'");
                        if (Filas.Length > 0)
                            row["Comprob"] = Filas[0]["CenComprob"].ToString();
                        else
                            row["Comprob"] = 0;

                        Dt.Rows.Add(row);
                    }
                }
            }

            return Dt;
        }

        /// <summary>
        /// Returns the voucher number stored for ledger LibroC, read through VerMesComp(false) with
        /// CenRutEmpresa, CenAño and CenMes, so those fields must be set first. A ledger with no
        /// row, or "Apertura" outside month 1, gives 0.
        /// </summary>
        public int Comprob(string LibroC, string mes, string año)
        {
            int Comprob = 0;
            DataTable Dt = VerMesComp(false);
            DataRow[] Filas = Dt.Select("Libro='" + LibroC + "'");
            // If the text does not parse, TryParse leaves Comprob at 0, the same result as a
            // missing ledger.
            if (Filas.Length > 0)
                Int32.TryParse(Filas[0]["Comprob"].ToString(), out Comprob);

            return Comprob;
        }
        /// <summary>
        /// Ensures the year has a row for each month 1 to 12 and each ledger from RegCombo,
        /// "Apertura" in month 1 only. A missing row, or one with CenComprob 0, gets a generated
        /// number saved through Graba; rows with a non-zero number are left alone. It overwrites
        /// CenMes, CenLibro and CenComprob as it goes.
        /// </summary>
        void CrearRegistros()
        {
            Boolean Si = true;
            Subruti Sub = new Subruti();
            ClassBaseDatos bd = new ClassBaseDatos();
            // Read once before the loop, so rows Graba adds inside the loop are not in Dt; each
            // month and ledger pair is visited once and checked against the state before the call.
            DataTable Dt = bd.TablaConFiltro(new StringBuilder("Select * from " + Tabla), Were(CualWere.Año.ToString()));

            string[] Libros = bd.RegCombo(Tabla);
            DataRow[] Filas;
            StringBuilder sb = new StringBuilder();
            int Comp = 0;

            for (int i = 1; i <= 12; i++)
            {
                // Set on the field, not a local, because Graba builds its filter and values from
                // the fields.
                CenMes = i;
                for (int x = 0; x < Libros.Length; x++)
                {
                    Si = true;
                    if (Libros[x] == "Apertura")
                        if (i > 1)
                            Si = false;

                    if (Si)
                    {
                        // In-memory filter on Dt; the company and year repeat what the SQL already
                        // fixed, and the month and ledger pick the pair.
                        sb = new StringBuilder(" CenRutEmpresa=" + CenRutEmpresa);
                        sb.Append(" and CenAño=" + CenAño + " and  CenMes=" + CenMes);
                        sb.Append(" and CenLibro='" + Libros[x] + "'");

                        Filas = Dt.Select(sb.ToString());
                        // A missing pair is created here; a pair stored with 0 is handled the same
                        // way below, so both end with a generated number.
                        if (Filas.Length == 0)
                        {
                            CenLibro = Libros[x];

                            // The number is the Sub.mesp text for the month followed by the
                            // 1-based ledger position, padded to 3 digits when ClienteAlvevik is
                            // "222" and to 4 otherwise. For the second ledger (x = 1) the suffix
                            // is "002" or "0002", and the whole string goes through
                            // Convert.ToInt32.
                            if (ClassParametros.ClienteAlvevik == "222")
                                CenComprob = Convert.ToInt32(Sub.mesp(CenMes) + (x + 1).ToString().PadLeft(3, '0'));
                            else
                                CenComprob = Convert.ToInt32(Sub.mesp(CenMes) + (x + 1).ToString().PadLeft(4, '0'));

                            // Graba(false) picks insert or update itself through ExisteRegistro,
                            // so the same call serves the missing case and the zero case.
                            Graba(false);
                        }
                        else
                        {
                            // Convert.ToInt32 throws on empty text, so a stored row needs a
                            // numeric CenComprob here.
                            Comp = Convert.ToInt32(Filas[0]["CenComprob"].ToString());
                            if (Comp == 0)
                            {
                                CenLibro = Libros[x];

                                if (ClassParametros.ClienteAlvevik == "222")
                                    CenComprob = Convert.ToInt32(Sub.mesp(CenMes) + (x + 1).ToString().PadLeft(3, '0'));
                                else
                                    CenComprob = Convert.ToInt32(Sub.mesp(CenMes) + (x + 1).ToString().PadLeft(4, '0'));

                                Graba(false);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the five columns of the row as name, value text and a type code from
        /// Sub.CampoTipo, fed with the CLR type name of each field ("System.Int32" for the numbers,
        /// "System.String" for CenLibro).
        /// </summary>
        string[,] ISqlStr(string Cual)
        {
            string[,] IStr = new string[,] { };
            Subruti Sub = new Subruti();

            // This row order is the column order handed to bd.SqlGraba.
            string[,] Campos = new string[5, 3] 
            {{ "CenRutEmpresa" ,CenRutEmpresa.ToString(),Sub.CampoTipo(CenRutEmpresa.GetType().ToString())}, 
             { "CenAño" ,CenAño.ToString(),Sub.CampoTipo(CenAño.GetType().ToString())}, 
             { "CenMes" ,CenMes.ToString(),Sub.CampoTipo(CenMes.GetType().ToString())}, 
             { "CenLibro" ,CenLibro.ToString(),Sub.CampoTipo(CenLibro.GetType().ToString())}, 
             { "CenComprob" ,CenComprob.ToString(),Sub.CampoTipo(CenComprob.GetType().ToString())} 
            };


            IStr = Campos;
            return IStr;
        }
        /// <summary>
        /// Writes the current Cen* fields as one row. ExisteRegistro must run first, because it
        /// sets InsUpd and Wr, which bd.SqlGraba uses to build an INSERT or an UPDATE of the row
        /// keyed by company, year, month and ledger. Returns what bd.Graba reports.
        /// </summary>
        public Boolean Graba(Boolean ConMensaje)
        {
            Boolean Ok = true;

            ExisteRegistro();

            ClassBaseDatos bd = new ClassBaseDatos();
            Ok = bd.Graba(bd.SqlGraba(Tabla, ISqlStr(Tabla), InsUpd, Wr, true));

            return Ok;

        }
        /// <summary>
        /// Counts rows with the same company, year, month and ledger; when bd.ExisteRegistro
        /// reports a match the mode is UPDATE, otherwise INSERT. The filter stays in Wr so the
        /// UPDATE targets that same row.
        /// </summary>
        string ExisteRegistro()
        {
            ClassBaseDatos bd = new ClassBaseDatos();
            Wr = Were(CualWere.Libro.ToString());

            if (bd.ExisteRegistro("SELECT COUNT(*) FROM " + Tabla + Wr))
                InsUpd = TipoGrabacion.UPDATE.ToString();
            else
                InsUpd = TipoGrabacion.INSERT.ToString();

            return InsUpd;
        }
        /// <summary>
        /// Builds the WHERE clause with a leading space so it can follow Tabla directly, as in
        /// ExisteRegistro. Año: year, ordered by month and ledger. Mes: year and month, ordered by
        /// ledger. Libro: year, month and ledger with no ORDER BY, so it fits the COUNT(*) query.
        /// Any other value leaves the company test alone.
        /// </summary>
        string Were(string Cual)
        {
            StringBuilder Sb = new StringBuilder(" where CenRutEmpresa=" + CenRutEmpresa); ;

            if (Cual == CualWere.Año.ToString())
                Sb.Append(" and CenAño=" + CenAño + " order by CenMes,CenLibro");
            else if (Cual == CualWere.Mes.ToString())
                Sb.Append(" and CenAño=" + CenAño + " and  CenMes=" + CenMes + " order by CenLibro");
            else if (Cual == CualWere.Libro.ToString())
            {
                Sb.Append(" and CenAño=" + CenAño + " and  CenMes=" + CenMes);
                Sb.Append(" and  CenLibro='" + CenLibro + "'");
            }
            return Sb.ToString();
        }

        /// <summary>
        /// Td[4] is the document type and Td[5] is the RUT field of the sales detail row. A receipt
        /// or card-sale line with a RUT above 0 returns true, and in either mode such a line is
        /// skipped. The array must have at least 6 items.
        /// </summary>
        public Boolean SiEsBoletaPorDia(Int64[] Td)
        {
            ClassDocSii DocSii = new ClassDocSii();
            Boolean Ok = false;
            // In the Ventas detail loop Tot[4] and Tot[5] are the detail's DetTipoSii and
            // DetRutPro.
            if ((DocSii.SiBoleta(Td[4].ToString()) || (DocSii.SiTransbank(Td[4].ToString()))) && Td[5] > 0)
                Ok = true;

            return Ok;
        }

        /// <summary>
        /// Builds and saves one voucher of type 3, number NroComp, dated the last day of the month.
        /// Only "Compras" and "Ventas" post anything; the other ledger names fall through and do
        /// nothing. The return value is always false. DelMes and DesdeAlvevik are not used.
        /// </summary>
        public Boolean Centraliza(string Libro, string Mes, string Año, Boolean Detallado, int NroComp,
            Boolean DelMes, Boolean DesdeAlvevik)
        {
            Boolean Ok = false;
            // Convert.ToInt32 throws on non-numeric Mes or Año; Fecha[0] is the year and Fecha[1]
            // the month.
            int[] Fecha = new int[] { Convert.ToInt32(Año), Convert.ToInt32(Mes) };

            Subruti Sr = new Subruti();

            ClassClientes Cm = new ClassClientes();

            // The voucher header is keyed by the client company, the year, type 3 and NroComp
            // before RecuperaDatos runs with that key.
            Comp.cbtEmpresa_ = ClassParametros.RutCliente;
            Comp.cbtAño_ = Fecha[0];
            Comp.cbtTipo_ = 3;
            Comp.cbtNumero_ = NroComp;
            Comp.RecuperaDatos();

            // Lines in Cbt_ are dropped and the removal accepted, so the voucher is rebuilt from
            // nothing; Cmprb gets the same columns with no rows and collects grouped lines in
            // summary mode.
            Comp.Cbt_.Clear();
            Comp.Cbt_.AcceptChanges();
            DataTable Cmprb = Comp.Cbt_.Clone();


            DateTime[] VFec = new DateTime[3];
            // VFec[0] is the posting date of each line, built from Sr.UltimoDia(month, year); the
            // DateTime constructor throws if that day is out of range. VFec[1] and VFec[2] hold
            // each header's issue and due dates and start at the fixed date also given to lines
            // without a due date.
            VFec[0] = new DateTime(Fecha[0], Fecha[1], Sr.UltimoDia(Fecha[1], Fecha[0]));
            VFec[1] = new DateTime(1900, 1, 1);
            VFec[2] = new DateTime(1900, 1, 1);
            Comp.cbtFechaEmi_ = VFec[0];


            DataSet DtsEncabDet = new DataSet();
            ClassEmpresas Em = new ClassEmpresas();
            Em.EmRut_ = ClassParametros.RutCliente;
            // Em supplies the company accounts used for totals and defaults: EmCtProvee_,
            // EmCtClient_, EmCtCliebo_, EmCtVentas_, EmCtIvaCre_, EmCtIvaDeb_, EmCtIvaIla_,
            // EmCtIvaRetC_ and EmCtHonxpa_.
            Em.RecuperaDatos();

            ClassDocSii Ds = new ClassDocSii();

            DataTable DetFac = new DataTable();
            DataTable DtEnc = new DataTable();
            DataRow Row;
            // Tbol collects tax totals across all documents in the ledger. Slot 0 holds main VAT.
            // Slots 1 and 2 are used only for purchases. Slot 3 holds the sum of the additional
            // taxes. In sales, slot 0 keeps the VAT sum; once that is posted, the fee ledger
            // starts it again at 0 for the fee withholdings.
            long[] Tot = new long[12];
            long[] Tdte = new long[8];
            long[] Tbol = new long[8];

            // Built for the purchases ledger before the switch; each case replaces it with its own
            // instance.
            ClassFacturas VarFac = new ClassFacturas(ClassParametros.RutCliente.ToString(), Mes, Año, Libros.Compras.ToString(), false);
            double[] Vf = new double[2];

            ClassClientes Ccl = new ClassClientes();
            // The customer table is loaded once and passed to Llenars, which looks names up by RUT
            // for detail-mode lines.
            Ccl.RecuperaDatos(false, "");
            DataTable Dtcl = Ccl.C_DtClientes;
            switch (Libro)
            {
                case "Compras":
                {
                    VarFac = new ClassFacturas(ClassParametros.RutCliente.ToString(), Mes, Año, Libros.Compras.ToString(), false);
                    // The DataSet holds a Detalle table and an Encabezamiento table; detail rows
                    // are posted first, then one or more lines per Encabezamiento row, then the
                    // tax totals.
                    DtsEncabDet = VarFac.RecupArchivos(Libros.Compras.ToString(), Mes, Año, false);

                    DetFac = DtsEncabDet.Tables[EncabDetalle.Detalle.ToString()];
                    
                    // Tc[0] and Tc[1] carry each header's FacTc and FacTotalUs into cbtValorUf and
                    // cbtHaberUf.
                    double[] Tc = { 0, 0, 0 };
                    Comp.cbtFechaEmi_ = VFec[0];
                    for (int i = 0; i < DetFac.Rows.Count; i++)
                    {
                        // A fresh array for each detail, so slots 7 and 8 used by the summary
                        // set-off start at 0. Slots: 0 DetCuenta, 1 DetCc, 2 DetNet, 3 DetExe, 4
                        // DetTipoSii, 5 DetRutRef, 6 DetDocRef, 10 DetNumero, 11 DetRutPro.
                        Tot = new long[13];
                        Int64.TryParse(DetFac.Rows[i]["DetCuenta"].ToString(), out Tot[0]);
                        Int64.TryParse(DetFac.Rows[i]["DetCc"].ToString(), out Tot[1]);
                        Int64.TryParse(DetFac.Rows[i]["DetNet"].ToString(), out Tot[2]);
                        Int64.TryParse(DetFac.Rows[i]["DetExe"].ToString(), out Tot[3]);
                        Int64.TryParse(DetFac.Rows[i]["DetTipoSii"].ToString(), out Tot[4]);
                        Int64.TryParse(DetFac.Rows[i]["DetRutRef"].ToString(), out Tot[5]);
                        Int64.TryParse(DetFac.Rows[i]["DetDocRef"].ToString(), out Tot[6]);
                        Int64.TryParse(DetFac.Rows[i]["DetNumero"].ToString(), out Tot[10]);
                        Int64.TryParse(DetFac.Rows[i]["DetRutPro"].ToString(), out Tot[11]);

                        // The matching Encabezamiento row is found by type, number and DetRutPro;
                        // Filas may be empty, and the glosa then falls back as below.
                        DataRow[] Filas = DtsEncabDet.Tables[EncabDetalle.Encabezamiento.ToString()].Select("FacTipoSii=" + Tot[4]
                            + " and FacNumero=" + Tot[10] + " and FacRutPro=" + Tot[11]);

                        #region si detallado
                        // Detail mode posts one line per detail row, named from the customer table
                        // by DetRutPro ("No existe" when absent); the glosa is the header's
                        // FacGlosa when not blank, else that name.
                        if (Detallado)
                        {
                            Row = Comp.Cbt_.NewRow();
                            Row["cbtEmpresa"] = Comp.cbtEmpresa_;
                            Row["cbtAño"] = Comp.cbtAño_;
                            Row["cbtTipo"] = Comp.cbtTipo_;
                            Row["cbtNumero"] = Comp.cbtNumero_;
                            Row["cbtNombre"] = Llenars(ref Dtcl, Tot[11].ToString());
                            Row["cbtGlosaGral"] = Comp.cbtGlosaGral_.Trim();
                            Row["cbtGlosa"] = "";
                            if (Filas.Length > 0)
                            {
                                if (Filas[0]["FacGlosa"].ToString().Trim().Length > 0)
                                    Row["cbtGlosa"] = Filas[0]["FacGlosa"].ToString().Trim();
                                else
                                    Row["cbtGlosa"] = Llenars(ref Dtcl, Tot[11].ToString());
                            }
                            else
                            {
                                Row["cbtGlosa"] = Llenars(ref Dtcl, Tot[11].ToString());
                            }
                            Row["cbtCuenta"] = Tot[0];
                            Row["cbtCcosto"] = Tot[1];
                            Row["cbtFechaEmi"] = VFec[0];
                            Row["cbtFechaVen"] = new DateTime(1900, 1, 1);
                            // The amount is DetNet plus DetExe. A credit note puts a positive
                            // amount on credit and a negative one, sign flipped, on debit; an
                            // invoice does the reverse. A note of 1000 gives credit 1000; an
                            // invoice of -200 gives credit 200.
                            if (Ds.SiNotaCred(Tot[4].ToString()))
                            {
                                if ((Tot[2] + Tot[3] > 0))
                                {
                                    Row["cbtDebe"] = 0;
                                    Row["cbtHaber"] = Tot[2] + Tot[3];
                                }
                                else
                                {
                                    Row["cbtDebe"] = (Tot[2] + Tot[3]) * -1;
                                    Row["cbtHaber"] = 0;
                                }
                            }
                            else
                            {
                                if ((Tot[2] + Tot[3]) > 0)
                                {
                                    Row["cbtDebe"] = Tot[2] + Tot[3];
                                    Row["cbtHaber"] = 0;
                                }
                                else
                                {
                                    Row["cbtDebe"] = 0;
                                    Row["cbtHaber"] = (Tot[2] + Tot[3]) * -1;
                                }
                            }
                            Row["cbtLinea"] = Comp.NLinea(Comp.Cbt_);
                            Row["cbtRut"] = Tot[5];
                            // cbtDocum is DetDocRef when positive. Otherwise account 2101007 still
                            // takes DetDocRef (0 or below), and other accounts take the detail's
                            // own DetNumero.
                            if (Tot[6] > 0) Row["cbtDocum"] = Tot[6];
                            else
                            {
                                if (Row["cbtCuenta"].ToString() == "2101007")
                                    Row["cbtDocum"] = Tot[6];
                                else
                                    Row["cbtDocum"] = Tot[10];
                            }
                            Comp.Cbt_.Rows.Add(Row);
                        }
                        #endregion
                        #region no detallado
                        else
                        {

                            // Summary mode keeps one line per account and cost center pair in
                            // Cmprb and folds each detail amount into it.
                            DataRow[] Bsc = Cmprb.Select("cbtCuenta=" + Tot[0] + " and cbtCcosto=" + Tot[1]);
                            if (Bsc.Length > 0)
                            {
                                Int64.TryParse(Bsc[0]["cbtDebe"].ToString(), out Tot[7]);
                                Int64.TryParse(Bsc[0]["cbtHaber"].ToString(), out Tot[8]);
                                // For a credit note, any debit already stored is set off first. If
                                // the amount is larger than the remaining debit, the rest moves to
                                // credit. With debit 500 and a note of 800, the line becomes debit 0
                                // and credit 300. An invoice sets off a stored credit the same way,
                                // so the line always holds its net on one side and 0 on the other.
                                if (Ds.SiNotaCred(Tot[4].ToString()))
                                {
                                    if (Tot[7] > Tot[8])
                                    {
                                        Tot[7] = Tot[7] - Tot[8];
                                        // If the remaining debit equals the note amount, the else
                                        // branch runs and both sides end at 0.
                                        Tot[8] = 0; if (Tot[7] > Tot[2] + Tot[3])
                                        {
                                            Tot[7] = Tot[7] - (Tot[2] + Tot[3]);
                                            Bsc[0]["cbtDebe"] = Tot[7];
                                            Bsc[0]["cbtHaber"] = 0;
                                        }
                                        else
                                        {
                                            Bsc[0]["cbtDebe"] = 0;
                                            Bsc[0]["cbtHaber"] = Tot[2] + Tot[3] - Tot[7];
                                        }
                                    }
                                    else
                                    {
                                        // Stored credit at least as large as debit: the note is
                                        // added to the remaining credit. Debit 200, credit 500 and
                                        // a note of 100 give debit 0, credit 400.
                                        Tot[8] = Tot[8] - Tot[7];
                                        Tot[7] = 0;
                                        Bsc[0]["cbtDebe"] = 0;
                                        Bsc[0]["cbtHaber"] = Tot[8] + Tot[2] + Tot[3];
                                    }
                                }
                                else
                                {
                                    // An invoice adds its amount to the stored net (debit minus
                                    // credit) and puts the result on one side. With credit 300
                                    // stored and an invoice of 1000, the net is 700: debit 700,
                                    // credit 0.
                                    Tot[7] = Tot[7] - Tot[8] + Tot[2] + Tot[3];
                                    Bsc[0]["cbtDebe"] = Math.Max(Tot[7], 0);
                                    Bsc[0]["cbtHaber"] = Math.Max(-Tot[7], 0);
                                }
                            }
                            else
                            {
                                // First detail for this pair: the line takes the voucher's name
                                // instead of a customer lookup, and the glosa of the matching
                                // header, which may be blank.
                                Row = Cmprb.NewRow();
                                Row["cbtEmpresa"] = Comp.cbtEmpresa_;
                                Row["cbtAño"] = Comp.cbtAño_;
                                Row["cbtTipo"] = Comp.cbtTipo_;
                                Row["cbtNumero"] = Comp.cbtNumero_;
                                Row["cbtNombre"] = Comp.cbtNombre_.Trim();
                                Row["cbtGlosaGral"] = Comp.cbtGlosaGral_.Trim();
                                Row["cbtGlosa"] = "";
                                if (Filas.Length > 0)
                                    Row["cbtGlosa"] = Filas[0]["FacGlosa"].ToString().Trim();

                                Row["cbtCuenta"] = Tot[0];
                                Row["cbtCcosto"] = Tot[1];
                                Row["cbtFechaEmi"] = VFec[0];
                                Row["cbtFechaVen"] = new DateTime(1900, 1, 1);
                                if (Ds.SiNotaCred(Tot[4].ToString()))
                                {
                                    Row["cbtDebe"] = 0;
                                    Row["cbtHaber"] = Tot[2] + Tot[3];
                                }
                                else
                                {
                                    Row["cbtDebe"] = Tot[2] + Tot[3];
                                    Row["cbtHaber"] = 0;
                                }
                                // NLinea counts on Cmprb, since that table becomes Cbt_ below.
                                Row["cbtLinea"] = Comp.NLinea(Cmprb);
                                Cmprb.Rows.Add(Row);
                            }
                        }
                        #endregion


                    }
                    // In summary mode Cmprb replaces Cbt_, which was emptied above, so the voucher
                    // holds only the grouped lines before the header lines are appended.
                    if (!Detallado)
                        Comp.Cbt_ = Cmprb;


                    // Each purchase header gets one line for its FacTotal on FacCuenta or, when
                    // that is 0, the company's EmCtProvee_, and its taxes are added into Tbol.
                    DtEnc = DtsEncabDet.Tables[EncabDetalle.Encabezamiento.ToString()];
                    Tot[0] = 0; Tot[1] = 0;

                    for (int i = 0; i < DtEnc.Rows.Count; i++)
                    {
                        // TryParse writes 0 on failure, so each header starts from zero values; a
                        // date that does not parse becomes DateTime.MinValue and prints as "1/1"
                        // in the glosa.
                        Tot[2] = 0; Tot[3] = 0; Tot[4] = 0; Tot[5] = 0; Tot[7] = 0; Tot[10] = 0; Tc[0] = 0; Tc[1] = 0;
                        Tdte[0] = 0; Tdte[1] = 0; Tdte[2] = 0; Tdte[3] = 0; Tdte[4] = 0; Tdte[5] = 0;
                        VFec[1] = new DateTime(1900, 1, 1); VFec[2] = new DateTime(1900, 1, 1);

                        Int64.TryParse(DtEnc.Rows[i]["FacTipoSii"].ToString(), out Tot[0]);
                        Int64.TryParse(DtEnc.Rows[i]["FacNumero"].ToString(), out Tot[1]);
                        Int64.TryParse(DtEnc.Rows[i]["FacTotal"].ToString(), out Tot[2]);
                        Int64.TryParse(DtEnc.Rows[i]["FacRutPro"].ToString(), out Tot[3]);
                        Int64.TryParse(DtEnc.Rows[i]["FacIva"].ToString(), out Tot[4]);
                        Int64.TryParse(DtEnc.Rows[i]["FacPetr"].ToString(), out Tot[5]);
                        Int64.TryParse(DtEnc.Rows[i]["FacHarina"].ToString(), out Tot[6]);
                        Int64.TryParse(DtEnc.Rows[i]["FacIvaRet"].ToString(), out Tot[7]);
                        Int64.TryParse(DtEnc.Rows[i]["FacCuenta"].ToString(), out Tot[10]);

                        Int64.TryParse(DtEnc.Rows[i]["FacIl30"].ToString(), out Tdte[0]);
                        Int64.TryParse(DtEnc.Rows[i]["FacIl25"].ToString(), out Tdte[1]);
                        Int64.TryParse(DtEnc.Rows[i]["FacIl15C"].ToString(), out Tdte[2]);
                        Int64.TryParse(DtEnc.Rows[i]["FacIl13"].ToString(), out Tdte[3]);
                        Int64.TryParse(DtEnc.Rows[i]["FacIl18"].ToString(), out Tdte[4]);

                        DateTime.TryParse(DtEnc.Rows[i]["FacFechaEm"].ToString(), out VFec[1]);
                        DateTime.TryParse(DtEnc.Rows[i]["FacFechaVen"].ToString(), out VFec[2]);

                        Double.TryParse(DtEnc.Rows[i]["FacTc"].ToString(), out Tc[0]);
                        Double.TryParse(DtEnc.Rows[i]["FacTotalUs"].ToString(), out Tc[1]);

                        Row = Comp.Cbt_.NewRow();
                        Row["cbtEmpresa"] = Comp.cbtEmpresa_;
                        Row["cbtAño"] = Comp.cbtAño_;
                        Row["cbtTipo"] = Comp.cbtTipo_;
                        Row["cbtNumero"] = Comp.cbtNumero_;
                        Row["cbtNombre"] = Comp.cbtNombre_.Trim();
                        Row["cbtGlosaGral"] = Comp.cbtGlosaGral_.Trim();
                        // The glosa is FacFolio, a space and the issue day/month, such as "123
                        // 5/3" for day 5 of month 3.
                        Row["cbtGlosa"] = DtEnc.Rows[i]["FacFolio"].ToString().Trim() + " " + VFec[1].Day + "/" + VFec[1].Month;

                        if (Tot[10] == 0)
                            Row["cbtCuenta"] = Em.EmCtProvee_;
                        else
                            Row["cbtCuenta"] = Tot[10];
                        Row["cbtCcosto"] = 0;
                        Row["cbtFechaEmi"] = VFec[0];
                        Row["cbtFechaVen"] = VFec[2];


                        // A credit note debits the header line and lowers the tax totals; an
                        // invoice credits it and raises them. Tbol[0] takes FacIva, Tbol[1]
                        // FacPetr, Tbol[2] FacHarina and Tbol[3] Sr.Totmatriz of the five FacIl*
                        // values.
                        if (Ds.SiNotaCred(Tot[0].ToString()))
                        {
                            Row["cbtDebe"] = Tot[2];
                            Row["cbtHaber"] = 0;
                            Tbol[0] -= Tot[4];
                            Tbol[1] -= Tot[5];
                            Tbol[2] -= Tot[6];
                            Tbol[3] -= Sr.Totmatriz(Tdte);
                        }
                        else
                        {
                            Row["cbtDebe"] = 0;
                            Row["cbtHaber"] = Tot[2];
                            Tbol[0] += Tot[4];
                            Tbol[1] += Tot[5];
                            Tbol[2] += Tot[6];
                            Tbol[3] += Sr.Totmatriz(Tdte);
                        }
                        Row["cbtRut"] = Tot[3];
                        Row["cbtDocum"] = Tot[1];
                        Row["cbtHaberUf"] = Tc[1];
                        Row["cbtValorUf"] = Tc[0];
                        Row["cbtLinea"] = Comp.NLinea(Comp.Cbt_);
                        Comp.Cbt_.Rows.Add(Row);

                        // A non-zero FacIvaRet adds a pair of equal lines: the header's account on
                        // the side opposite its main line and EmCtIvaRetC_ on the other, so the
                        // pair nets to zero. For an invoice with FacIvaRet 190, the header account
                        // is debited 190 and EmCtIvaRetC_ credited 190.
                        if (Tot[7] != 0)
                        {
                            Row = Comp.Cbt_.NewRow();
                            Row["cbtEmpresa"] = Comp.cbtEmpresa_;
                            Row["cbtAño"] = Comp.cbtAño_;
                            Row["cbtTipo"] = Comp.cbtTipo_;
                            Row["cbtNumero"] = Comp.cbtNumero_;
                            Row["cbtNombre"] = Comp.cbtNombre_.Trim();
                            Row["cbtGlosaGral"] = Comp.cbtGlosaGral_.Trim();
                            Row["cbtGlosa"] = DtEnc.Rows[i]["FacFolio"].ToString().Trim() + " iva retenido " + VFec[1].Day + "/" + VFec[1].Month;
                            if (Tot[10] == 0)
                                Row["cbtCuenta"] = Em.EmCtProvee_;
                            else
                                Row["cbtCuenta"] = Tot[10];
                            Row["cbtCcosto"] = 0;
                            Row["cbtFechaEmi"] = VFec[0];
                            Row["cbtFechaVen"] = VFec[2];


                            if (Ds.SiNotaCred(Tot[0].ToString()))
                            {
                                Row["cbtDebe"] = 0;
                                Row["cbtHaber"] = Tot[7];
                            }
                            else
                            {
                                Row["cbtDebe"] = Tot[7];
                                Row["cbtHaber"] = 0;
                            }
                            Row["cbtRut"] = Tot[3];
                            Row["cbtDocum"] = Tot[1];
                            Row["cbtHaberUf"] = Tc[1];
                            Row["cbtValorUf"] = Tc[0];
                            Row["cbtLinea"] = Comp.NLinea(Comp.Cbt_);
                            Comp.Cbt_.Rows.Add(Row);

                            Row = Comp.Cbt_.NewRow();
                            Row["cbtEmpresa"] = Comp.cbtEmpresa_;
                            Row["cbtAño"] = Comp.cbtAño_;
                            Row["cbtTipo"] = Comp.cbtTipo_;
                            Row["cbtNumero"] = Comp.cbtNumero_;
                            Row["cbtNombre"] = Comp.cbtNombre_.Trim();
                            Row["cbtGlosaGral"] = Comp.cbtGlosaGral_.Trim();
                            Row["cbtGlosa"] = DtEnc.Rows[i]["FacFolio"].ToString().Trim() + " iva retenido " + VFec[1].Day + "/" + VFec[1].Month;
                            Row["cbtCuenta"] = Em.EmCtIvaRetC_;
                            Row["cbtCcosto"] = 0;
                            Row["cbtFechaEmi"] = VFec[0];
                            Row["cbtFechaVen"] = VFec[2];
                            if (Ds.SiNotaCred(Tot[0].ToString()))
                            {
                                Row["cbtDebe"] = Tot[7];
                                Row["cbtHaber"] = 0;
                            }
                            else
                            {
                                Row["cbtDebe"] = 0;
                                Row["cbtHaber"] = Tot[7];
                            }
                            Row["cbtRut"] = 0;
                            Row["cbtDocum"] = Tot[1];
                            Row["cbtHaberUf"] = Tc[1];
                            Row["cbtValorUf"] = Tc[0];
                            Row["cbtLinea"] = Comp.NLinea(Comp.Cbt_);
                            Comp.Cbt_.Rows.Add(Row);
                        }
                    }



                    // Each non-zero total becomes one line on EmCtIvaCre_ (slots 0 to 2, told
                    // apart by glosa) or EmCtIvaIla_ (slot 3): positive on debit, negative on
                    // credit. Invoices with 1900 of FacIva and a note with 300 leave Tbol[0] at
                    // 1600, a debit of 1600.
                    if (Tbol[0] != 0)
                    {
                        Row = Comp.Cbt_.NewRow();
                        Row["cbtEmpresa"] = Comp.cbtEmpresa_;
                        Row["cbtAño"] = Comp.cbtAño_;
                        Row["cbtTipo"] = Comp.cbtTipo_;
                        Row["cbtNumero"] = Comp.cbtNumero_;
                        Row["cbtNombre"] = Comp.cbtNombre_.Trim();
                        Row["cbtGlosaGral"] = Comp.cbtGlosaGral_.Trim();
                        Row["cbtGlosa"] = "Centralización iva cred";
                        Row["cbtCuenta"] = Em.EmCtIvaCre_;
                        Row["cbtCcosto"] = 0;
                        Row["cbtFechaEmi"] = VFec[0];
                        Row["cbtFechaVen"] = new DateTime(1900, 1, 1);
                        if (Tbol[0] > 0)
                        {
                            Row["cbtDebe"] = Tbol[0];
                            Row["cbtHaber"] = 0;
                        }
                        else
                        {
                            Row["cbtDebe"] = 0;
                            Row["cbtHaber"] = Tbol[0] * -1;
                        }
                        Row["cbtRut"] = 0;
                        Row["cbtDocum"] = 0;
                        Row["cbtLinea"] = Comp.NLinea(Comp.Cbt_);
                        Comp.Cbt_.Rows.Add(Row);
                    }
                    if (Tbol[1] != 0)
                    {
                        Row = Comp.Cbt_.NewRow();
                        Row["cbtEmpresa"] = Comp.cbtEmpresa_;
                        Row["cbtAño"] = Comp.cbtAño_;
                        Row["cbtTipo"] = Comp.cbtTipo_;
                        Row["cbtNumero"] = Comp.cbtNumero_;
                        Row["cbtNombre"] = Comp.cbtNombre_.Trim();
                        Row["cbtGlosaGral"] = Comp.cbtGlosaGral_.Trim();
                        Row["cbtGlosa"] = "Centralización iva Diesel";
                        Row["cbtCuenta"] = Em.EmCtIvaCre_;
                        Row["cbtCcosto"] = 0;
                        Row["cbtFechaEmi"] = VFec[0];
                        Row["cbtFechaVen"] = new DateTime(1900, 1, 1);
                        if (Tbol[1] > 0)
                        {
                            Row["cbtDebe"] = Tbol[1];
                            Row["cbtHaber"] = 0;
                        }
                        else
                        {
                            Row["cbtDebe"] = 0;
                            Row["cbtHaber"] = Tbol[1] * -1;
                        }
                        Row["cbtRut"] = 0;
                        Row["cbtDocum"] = 0;
                        Row["cbtLinea"] = Comp.NLinea(Comp.Cbt_);
                        Comp.Cbt_.Rows.Add(Row);
                    }
                    if (Tbol[2] != 0)
                    {
                        Row = Comp.Cbt_.NewRow();
                        Row["cbtEmpresa"] = Comp.cbtEmpresa_;
                        Row["cbtAño"] = Comp.cbtAño_;
                        Row["cbtTipo"] = Comp.cbtTipo_;
                        Row["cbtNumero"] = Comp.cbtNumero_;
                        Row["cbtNombre"] = Comp.cbtNombre_.Trim();
                        Row["cbtGlosaGral"] = Comp.cbtGlosaGral_.Trim();
                        Row["cbtGlosa"] = "Centralización iva Harina";
                        Row["cbtCuenta"] = Em.EmCtIvaCre_;
                        Row["cbtCcosto"] = 0;
                        Row["cbtFechaEmi"] = VFec[0];
                        Row["cbtFechaVen"] = new DateTime(1900, 1, 1);
                        if (Tbol[2] > 0)
                        {
                            Row["cbtDebe"] = Tbol[2];
                            Row["cbtHaber"] = 0;
                        }
                        else
                        {
                            Row["cbtDebe"] = 0;
                            Row["cbtHaber"] = Tbol[2] * -1;
                        }
                        Row["cbtRut"] = 0;
                        Row["cbtDocum"] = 0;
                        Row["cbtLinea"] = Comp.NLinea(Comp.Cbt_);
                        Comp.Cbt_.Rows.Add(Row);
                    }
                    if (Tbol[3] != 0)
                    {
                        Row = Comp.Cbt_.NewRow();
                        Row["cbtEmpresa"] = Comp.cbtEmpresa_;
                        Row["cbtAño"] = Comp.cbtAño_;
                        Row["cbtTipo"] = Comp.cbtTipo_;
                        Row["cbtNumero"] = Comp.cbtNumero_;
                        Row["cbtNombre"] = Comp.cbtNombre_.Trim();
                        Row["cbtGlosaGral"] = Comp.cbtGlosaGral_.Trim();
                        Row["cbtGlosa"] = "Centralización ila";
                        Row["cbtCuenta"] = Em.EmCtIvaIla_;
                        Row["cbtCcosto"] = 0;
                        Row["cbtFechaEmi"] = VFec[0];
                        Row["cbtFechaVen"] = new DateTime(1900, 1, 1);
                        if (Tbol[3] > 0)
                        {
                            Row["cbtDebe"] = Tbol[3];
                            Row["cbtHaber"] = 0;
                        }
                        else
                        {
                            Row["cbtDebe"] = 0;
                            Row["cbtHaber"] = Tbol[3] * -1;
                        }
                        Row["cbtRut"] = 0;
                        Row["cbtDocum"] = 0;
                        Row["cbtLinea"] = Comp.NLinea(Comp.Cbt_);
                        Comp.Cbt_.Rows.Add(Row);
                    }

                    // Saves the built voucher through Comp.Graba.
                    Comp.Graba();

                    break;
                }
                case "Ventas":
                {
                    // Same two-pass layout as purchases with the sides reversed: detail lines of
                    // invoices credit their accounts, and header lines of invoices debit the
                    // customer account.
                    VarFac = new ClassFacturas(ClassParametros.RutCliente.ToString(), Mes, Año, Libros.Ventas.ToString(), false);
                    DtsEncabDet = VarFac.RecupArchivos(Libros.Ventas.ToString(), Mes, Año, false);
                    DetFac = DtsEncabDet.Tables[EncabDetalle.Detalle.ToString()];
                    // Replaced by the 11-slot array from Ttbol for each receipt or card-sale
                    // header.
                    long[] Aut = new long[1];
                    for (int i = 0; i < DetFac.Rows.Count; i++)
                    {
                        // Slots: 0 DetCuenta, 1 DetCc, 2 DetNet, 3 DetExe, 4 DetTipoSii, 5
                        // DetRutPro, 6 DetNumero; in summary mode 7 and 8 hold the stored credit
                        // and debit.
                        Tot = new long[10];
                        Int64.TryParse(DetFac.Rows[i]["DetCuenta"].ToString(), out Tot[0]);
                        Int64.TryParse(DetFac.Rows[i]["DetCc"].ToString(), out Tot[1]);
                        Int64.TryParse(DetFac.Rows[i]["DetNet"].ToString(), out Tot[2]);
                        Int64.TryParse(DetFac.Rows[i]["DetExe"].ToString(), out Tot[3]);
                        Int64.TryParse(DetFac.Rows[i]["DetTipoSii"].ToString(), out Tot[4]);
                        Int64.TryParse(DetFac.Rows[i]["DetRutPro"].ToString(), out Tot[5]);
                        Int64.TryParse(DetFac.Rows[i]["DetNumero"].ToString(), out Tot[6]);

                        DataRow[] Filas = DtsEncabDet.Tables[EncabDetalle.Encabezamiento.ToString()].Select("FacTipoSii=" + Tot[4]
                            + " and FacNumero=" + Tot[6] + " and FacRutPro=" + Tot[5]);

                        // Receipt and card-sale detail is left out in both modes when it has a
                        // RUT, because the header loop posts those documents as one gross line
                        // and one net line.
                        if (Detallado)
                        {
                            if (SiEsBoletaPorDia(Tot) == false)
                            {
                                Row = Comp.Cbt_.NewRow();
                                Row["cbtEmpresa"] = Comp.cbtEmpresa_;
                                Row["cbtAño"] = Comp.cbtAño_;
                                Row["cbtTipo"] = Comp.cbtTipo_;
                                Row["cbtNumero"] = Comp.cbtNumero_;
                                Row["cbtNombre"] = Llenars(ref Dtcl, Tot[5].ToString());
                                Row["cbtGlosaGral"] = Comp.cbtGlosaGral_.Trim();

                                Row["cbtGlosa"] = "";
                                if (Filas.Length > 0)
                                    Row["cbtGlosa"] = Filas[0]["FacGlosa"].ToString().Trim();

                                Row["cbtCuenta"] = Tot[0];
                                Row["cbtCcosto"] = Tot[1];
                                Row["cbtFechaEmi"] = VFec[0];
                                Row["cbtFechaVen"] = new DateTime(1900, 1, 1);
                                // A credit note debits DetNet plus DetExe and an invoice credits
                                // it, with no sign test, so a negative amount stays negative on
                                // its side.
                                if (Ds.SiNotaCred(Tot[4].ToString()))
                                {
                                    Row["cbtDebe"] = Tot[2] + Tot[3];
                                    Row["cbtHaber"] = 0;
                                }
                                else
                                {
                                    Row["cbtDebe"] = 0;
                                    Row["cbtHaber"] = Tot[2] + Tot[3];
                                }
                                Row["cbtDocum"] = Tot[6];
                                Row["cbtLinea"] = Comp.NLinea(Comp.Cbt_);
                                Comp.Cbt_.Rows.Add(Row);
                            }
                        }
                        else if (SiEsBoletaPorDia(Tot) == false)
                        {
                            // Unlike purchases, debit and credit are summed apart here and netted
                            // after the loop.
                            DataRow[] Bsc = Cmprb.Select("cbtCuenta=" + Tot[0] + " and cbtCcosto=" + Tot[1]);
                            if (Bsc.Length > 0)
                            {
                                Int64.TryParse(Bsc[0]["cbtDebe"].ToString(), out Tot[8]);
                                Int64.TryParse(Bsc[0]["cbtHaber"].ToString(), out Tot[7]);
                                // A note adds to cbtDebe, an invoice to cbtHaber.
                                if (Ds.SiNotaCred(Tot[4].ToString()))
                                    Bsc[0]["cbtDebe"] = Tot[8] + Tot[2] + Tot[3];
                                else
                                    Bsc[0]["cbtHaber"] = Tot[7] + Tot[2] + Tot[3];
                            }
                            else
                            {
                                Row = Cmprb.NewRow();
                                Row["cbtEmpresa"] = Comp.cbtEmpresa_;
                                Row["cbtAño"] = Comp.cbtAño_;
                                Row["cbtTipo"] = Comp.cbtTipo_;
                                Row["cbtNumero"] = Comp.cbtNumero_;
                                Row["cbtNombre"] = Comp.cbtNombre_.Trim();
                                Row["cbtGlosaGral"] = Comp.cbtGlosaGral_.Trim();

                                Row["cbtGlosa"] = "";
                                if (Filas.Length > 0)
                                    Row["cbtGlosa"] = Filas[0]["FacGlosa"].ToString().Trim();

                                Row["cbtCuenta"] = Tot[0];
                                Row["cbtCcosto"] = Tot[1];
                                Row["cbtFechaEmi"] = VFec[0];
                                Row["cbtFechaVen"] = new DateTime(1900, 1, 1);
                                if (Ds.SiNotaCred(Tot[4].ToString()))
                                {
                                    Row["cbtDebe"] = Tot[2] + Tot[3];
                                    Row["cbtHaber"] = 0;
                                }
                                else
                                {
                                    Row["cbtDebe"] = 0;
                                    Row["cbtHaber"] = Tot[2] + Tot[3];
                                }
                                Row["cbtLinea"] = Comp.NLinea(Cmprb);
                                Cmprb.Rows.Add(Row);
                            }
                        }
                    }
                    // Nets each grouped line to one side: debit 300 and credit 1000 become debit
                    // 0, credit 700; equal sides become 0 and 0.
                    if (!Detallado)
                    {
                        for (int i = 0; i < Cmprb.Rows.Count; i++)
                        {
                            Tot[7] = 0; Tot[8] = 0;
                            Int64.TryParse(Cmprb.Rows[i]["cbtDebe"].ToString(), out Tot[8]);
                            Int64.TryParse(Cmprb.Rows[i]["cbtHaber"].ToString(), out Tot[7]);
                            if (Tot[8] > Tot[7])
                            {
                                Cmprb.Rows[i]["cbtDebe"] = Tot[8] - Tot[7];
                                Cmprb.Rows[i]["cbtHaber"] = 0;
                            }
                            else
                            {
                                Cmprb.Rows[i]["cbtDebe"] = 0;
                                Cmprb.Rows[i]["cbtHaber"] = Tot[7] - Tot[8];
                            }
                        }
                        // From here Cbt_ and Cmprb are the same table, so lines added to Cbt_
                        // below are also seen by the Cmprb.Select of the fee ledger.
                        Comp.Cbt_ = Cmprb;
                    }

                    // Header slots: 0 FacTipoSii, 1 FacNumero, 2 FacTotal, 3 FacRutPro, 4 FacIva,
                    // 5 FacExento, 6 FacCc, 7 FacHarina, 8 FacIvaRet, 9 FacCuenta.
                    DtEnc = DtsEncabDet.Tables[EncabDetalle.Encabezamiento.ToString()];
                    Tot[0] = 0; Tot[1] = 0;

                    for (int i = 0; i < DtEnc.Rows.Count; i++)
                    {
                        Tot[2] = 0; Tot[3] = 0; Tot[4] = 0; Tot[5] = 0; Tot[6] = 0; Tot[7] = 0; Tot[8] = 0;
                        Tdte[0] = 0; Tdte[1] = 0; Tdte[2] = 0; Tdte[3] = 0; Tdte[4] = 0; Tdte[5] = 0;
                        VFec[1] = new DateTime(1900, 1, 1); VFec[2] = new DateTime(1900, 1, 1);

                        Int64.TryParse(DtEnc.Rows[i]["FacTipoSii"].ToString(), out Tot[0]);
                        Int64.TryParse(DtEnc.Rows[i]["FacNumero"].ToString(), out Tot[1]);
                        Int64.TryParse(DtEnc.Rows[i]["FacTotal"].ToString(), out Tot[2]);
                        Int64.TryParse(DtEnc.Rows[i]["FacRutPro"].ToString(), out Tot[3]);
                        Int64.TryParse(DtEnc.Rows[i]["FacIva"].ToString(), out Tot[4]);
                        Int64.TryParse(DtEnc.Rows[i]["FacExento"].ToString(), out Tot[5]);
                        Int64.TryParse(DtEnc.Rows[i]["FacCc"].ToString(), out Tot[6]);
                        Int64.TryParse(DtEnc.Rows[i]["FacHarina"].ToString(), out Tot[7]);
                        Int64.TryParse(DtEnc.Rows[i]["FacIvaRet"].ToString(), out Tot[8]);
                        Int64.TryParse(DtEnc.Rows[i]["FacCuenta"].ToString(), out Tot[9]);

                        Int64.TryParse(DtEnc.Rows[i]["FacIl30"].ToString(), out Tdte[0]);
                        Int64.TryParse(DtEnc.Rows[i]["FacIl25"].ToString(), out Tdte[1]);
                        Int64.TryParse(DtEnc.Rows[i]["FacIl15C"].ToString(), out Tdte[2]);
                        Int64.TryParse(DtEnc.Rows[i]["FacIl13"].ToString(), out Tdte[3]);
                        Int64.TryParse(DtEnc.Rows[i]["FacIl18"].ToString(), out Tdte[4]);

                        DateTime.TryParse(DtEnc.Rows[i]["FacFechaEm"].ToString(), out VFec[1]);
                        DateTime.TryParse(DtEnc.Rows[i]["FacFechaVen"].ToString(), out VFec[2]);
                        // The test is on type alone: receipts and card sales, with or without a
                        // RUT, take the else branch, and other documents get a customer line.
                        if ((Ds.SiBoleta(Tot[0].ToString()) || (Ds.SiTransbank(Tot[0].ToString()))) == false)
                        {
                            // A FacCuenta of 0 falls back to the company's EmCtClient_.
                            if (Tot[9]==0)
                                Tot[9] = Em.EmCtClient_;
                            Row = Comp.Cbt_.NewRow();
                            Row["cbtEmpresa"] = Comp.cbtEmpresa_;
                            Row["cbtAño"] = Comp.cbtAño_;
                            Row["cbtTipo"] = Comp.cbtTipo_;
                            Row["cbtNumero"] = Comp.cbtNumero_;
                            Row["cbtNombre"] = Comp.cbtNombre_.Trim();
                            Row["cbtGlosaGral"] = Comp.cbtGlosaGral_.Trim();
                            // For ClienteAlvevik "228" the header description is used. For
                            // everyone else it is the folio followed by the day and month, with no
                            // space between them.
                            if (ClassParametros.ClienteAlvevik == "228")
                                Row["cbtGlosa"] = DtEnc.Rows[i]["FacGlosa"].ToString().Trim();
                            else                            
                                Row["cbtGlosa"] = DtEnc.Rows[i]["FacFolio"].ToString().Trim() + VFec[1].Day + "/" + VFec[1].Month;

                            Row["cbtCuenta"] = Tot[9];
                            Row["cbtCcosto"] = 0;
                            Row["cbtFechaEmi"] = VFec[0];
                            Row["cbtFechaVen"] = VFec[2];
                            // A credit note credits FacTotal and subtracts FacIva and Sr.Totmatriz
                            // of the FacIl* values from Tbol; an invoice debits it and adds them.
                            if (Ds.SiNotaCred(Tot[0].ToString()))
                            {

                                Row["cbtDebe"] = 0; Row["cbtHaber"] = Tot[2];
                                Tbol[0] -= Tot[4];
                                Tbol[3] -= Sr.Totmatriz(Tdte);
                            }
                            else
                            {
                                Row["cbtDebe"] = Tot[2]; Row["cbtHaber"] = 0;
                                Tbol[0] += Tot[4];
                                Tbol[3] += Sr.Totmatriz(Tdte);
                            }
                            Row["cbtRut"] = Tot[3];
                            Row["cbtDocum"] = Tot[1];
                            Row["cbtLinea"] = Comp.NLinea(Comp.Cbt_);
                            Comp.Cbt_.Rows.Add(Row);

                            // A positive FacIvaRet adds two equal lines: the customer account
                            // opposite its main line and EmCtIvaDeb_ on the other side. For an
                            // invoice with 190, the customer account is credited 190 and
                            // EmCtIvaDeb_ debited 190.
                            if (Tot[8] > 0)
                            {
                                Row = Comp.Cbt_.NewRow();
                                Row["cbtEmpresa"] = Comp.cbtEmpresa_;
                                Row["cbtAño"] = Comp.cbtAño_;
                                Row["cbtTipo"] = Comp.cbtTipo_;
                                Row["cbtNumero"] = Comp.cbtNumero_;
                                Row["cbtNombre"] = Comp.cbtNombre_.Trim();
                                Row["cbtGlosaGral"] = Comp.cbtGlosaGral_.Trim();
                                Row["cbtGlosa"] = "Iva Retenido";
                                Row["cbtCuenta"] = Tot[9];
                                Row["cbtCcosto"] = 0;
                                Row["cbtFechaEmi"] = VFec[0];
                                Row["cbtFechaVen"] = VFec[2];
                                if (Ds.SiNotaCred(Tot[0].ToString()))
                                {
                                    Row["cbtDebe"] = Tot[8];
                                    Row["cbtHaber"] = 0;
                                }
                                else
                                {
                                    Row["cbtDebe"] = 0;
                                    Row["cbtHaber"] = Tot[8];
                                }
                                Row["cbtRut"] = Tot[3];
                                Row["cbtDocum"] = Tot[1];
                                Row["cbtLinea"] = Comp.NLinea(Comp.Cbt_);
                                Comp.Cbt_.Rows.Add(Row);

                                Row = Comp.Cbt_.NewRow();
                                Row["cbtEmpresa"] = Comp.cbtEmpresa_;
                                Row["cbtAño"] = Comp.cbtAño_;
                                Row["cbtTipo"] = Comp.cbtTipo_;
                                Row["cbtNumero"] = Comp.cbtNumero_;
                                Row["cbtNombre"] = Comp.cbtNombre_.Trim();
                                Row["cbtGlosaGral"] = Comp.cbtGlosaGral_.Trim();
                                Row["cbtGlosa"] = "Iva Retenido doc " + Tot[1];
                                Row["cbtCuenta"] = Em.EmCtIvaDeb_;
                                Row["cbtCcosto"] = 0;
                                Row["cbtFechaEmi"] = VFec[0];
                                Row["cbtFechaVen"] = VFec[2];
                                if (Ds.SiNotaCred(Tot[0].ToString()))
                                {
                                    Row["cbtDebe"] = 0;
                                    Row["cbtHaber"] = Tot[8];
                                }
                                else
                                {
                                    Row["cbtDebe"] = Tot[8];
                                    Row["cbtHaber"] = 0;
                                }
                                Row["cbtRut"] = Tot[3];
                                Row["cbtDocum"] = Tot[1];
                                Row["cbtLinea"] = Comp.NLinea(Comp.Cbt_);
                                Comp.Cbt_.Rows.Add(Row);
                            }
                        }
                        else
                        {
                            

                            // A receipt or card-sale header debits its gross FacTotal on
                            // EmCtCliebo_ with FacCc as cost center, then credits the rest on
                            // EmCtVentas_, while the split-off part goes to Tbol[0].
                            Row = Comp.Cbt_.NewRow();
                            Row["cbtEmpresa"] = Comp.cbtEmpresa_;
                            Row["cbtAño"] = Comp.cbtAño_;
                            Row["cbtTipo"] = Comp.cbtTipo_;
                            Row["cbtNumero"] = Comp.cbtNumero_;
                            Row["cbtNombre"] = Comp.cbtNombre_.Trim();
                            Row["cbtGlosaGral"] = Comp.cbtGlosaGral_.Trim();
                            Row["cbtGlosa"] = "Bol." + VFec[1].Day + "/" + VFec[1].Month;
                            Row["cbtCuenta"] = Em.EmCtCliebo_;
                            Row["cbtCcosto"] = Tot[6];
                            Row["cbtFechaEmi"] = VFec[0];
                            Row["cbtFechaVen"] = VFec[2];
                            Row["cbtDebe"] = Tot[2];
                            Row["cbtHaber"] = 0;
                            // A receipt with a customer RUT posts to that header's own account
                            // instead of the receipt customer account, which stays when FacCuenta
                            // is 0.
                            if (Tot[3] > 0)
                            {
                                Row["cbtRut"] = Tot[3];
                                Row["cbtDocum"] = Tot[1];
                                if (Tot[9] > 0)
                                    Row["cbtCuenta"] = Tot[9];
                            }
                            else
                            {
                                // Without a customer RUT, cbtRut takes the FacCc value and
                                // cbtDocum is the Sr.mesp text of the issue month followed by that
                                // of the day, converted to Int32.
                                Row["cbtRut"] = Tot[6];
                                Row["cbtDocum"] = Convert.ToInt32(Sr.mesp(VFec[1].Month) + Sr.mesp(VFec[1].Day));
                            }
                            Row["cbtLinea"] = Comp.NLinea(Comp.Cbt_);
                            Comp.Cbt_.Rows.Add(Row);


                            // Ttbol splits FacTotal minus FacExento into a part divided by Vf[1]
                            // and the rest. With FacTotal 13500, FacExento 1000 and Vf[1] 1.25,
                            // the 12500 gives 10000 and 2500, so Aut[2] is 2500, Aut[3] 1000 and
                            // Aut[10] 12500.
                            Vf = Sr.Piva(VFec[1]);
                            Aut = Ttbol(Tot[2] - Tot[5], 0, 0, Tot[5], 0, Vf, "");

                            Tbol[0] += Aut[2];


                            Row = Comp.Cbt_.NewRow();
                            Row["cbtEmpresa"] = Comp.cbtEmpresa_;
                            Row["cbtAño"] = Comp.cbtAño_;
                            Row["cbtTipo"] = Comp.cbtTipo_;
                            Row["cbtNumero"] = Comp.cbtNumero_;
                            Row["cbtNombre"] = Comp.cbtNombre_.Trim();
                            Row["cbtGlosaGral"] = Comp.cbtGlosaGral_.Trim();
                            Row["cbtGlosa"] = "Bol." + VFec[1].Day + "/" + VFec[1].Month; ;
                            Row["cbtCuenta"] = Em.EmCtVentas_;
                            Row["cbtCcosto"] = Tot[6];
                            Row["cbtFechaEmi"] = VFec[0];
                            Row["cbtFechaVen"] = VFec[2];
                            Row["cbtDebe"] = 0;
                            // The credit is FacExento plus the split amount minus Aut[2], that is
                            // FacTotal minus Aut[2]: 1000 + 12500 - 2500 = 11000. With the 2500
                            // added to Tbol[0], the 13500 debit is matched once the total is
                            // posted.
                            Row["cbtHaber"] = Aut[3] + Aut[10] - Aut[2];
                            Row["cbtRut"] = 0;
                            Row["cbtDocum"] = 0;
                            Row["cbtLinea"] = Comp.NLinea(Comp.Cbt_);
                            Comp.Cbt_.Rows.Add(Row);
                        }                        
                    }



                    // Sales totals post on the side opposite to purchases: a positive Tbol[0] is a
                    // credit on EmCtIvaDeb_, a negative one a debit. Receipt headers add to
                    // Tbol[0] but not to Tbol[3].
                    if (Tbol[0] != 0)
                    {
                        Row = Comp.Cbt_.NewRow();
                        Row["cbtEmpresa"] = Comp.cbtEmpresa_;
                        Row["cbtAño"] = Comp.cbtAño_;
                        Row["cbtTipo"] = Comp.cbtTipo_;
                        Row["cbtNumero"] = Comp.cbtNumero_;
                        Row["cbtNombre"] = Comp.cbtNombre_.Trim();
                        Row["cbtGlosaGral"] = Comp.cbtGlosaGral_.Trim();
                        Row["cbtGlosa"] = "Centralización iva Debito";
                        Row["cbtCuenta"] = Em.EmCtIvaDeb_;
                        Row["cbtCcosto"] = 0;
                        Row["cbtFechaEmi"] = VFec[0];
                        Row["cbtFechaVen"] = new DateTime(1900, 1, 1);
                        if (Tbol[0] > 0)
                        {
                            Row["cbtDebe"] = 0;
                            Row["cbtHaber"] = Tbol[0];
                        }
                        else
                        {
                            Row["cbtDebe"] = Tbol[0] * -1;
                            Row["cbtHaber"] = 0;
                        }
                        Row["cbtRut"] = 0;
                        Row["cbtDocum"] = 0;
                        Row["cbtLinea"] = Comp.NLinea(Comp.Cbt_);
                        Comp.Cbt_.Rows.Add(Row);
                    }
                    // Tbol[3] from invoices and notes posts to EmCtIvaIla_, credit when positive
                    // and debit when negative.
                    if (Tbol[3] != 0)
                    {
                        Row = Comp.Cbt_.NewRow();
                        Row["cbtEmpresa"] = Comp.cbtEmpresa_;
                        Row["cbtAño"] = Comp.cbtAño_;
                        Row["cbtTipo"] = Comp.cbtTipo_;
                        Row["cbtNumero"] = Comp.cbtNumero_;
                        Row["cbtNombre"] = Comp.cbtNombre_.Trim();
                        Row["cbtGlosaGral"] = Comp.cbtGlosaGral_.Trim();
                        Row["cbtGlosa"] = "Centralización ila";
                        Row["cbtCuenta"] = Em.EmCtIvaIla_;
                        Row["cbtCcosto"] = 0;
                        Row["cbtFechaEmi"] = VFec[0];
                        Row["cbtFechaVen"] = new DateTime(1900, 1, 1);
                        if (Tbol[3] > 0)
                        {
                            Row["cbtDebe"] = 0;
                            Row["cbtHaber"] = Tbol[3];
                        }
                        else
                        {
                            Row["cbtDebe"] = Tbol[3] * -1;
                            Row["cbtHaber"] = 0;
                        }
                        Row["cbtRut"] = 0;
                        Row["cbtDocum"] = 0;
                        Row["cbtLinea"] = Comp.NLinea(Comp.Cbt_);
                        Comp.Cbt_.Rows.Add(Row);
                    }

                    // The fee ledger of the same month and year is posted into this sales voucher
                    // before it is saved.
                    ClassIngHonorarios VarFach = new ClassIngHonorarios(ClassParametros.RutCliente.ToString(), Mes, Año, false);
                    DtsEncabDet = VarFach.RecupArchivos(Libros.Honorarios.ToString(), Mes, Año, false);

                    DataTable DetHon = DtsEncabDet.Tables[EncabDetalle.Detalle.ToString()];
                    // Tbol[0] starts again here, because the VAT total was posted above; it now
                    // adds up the fee withholdings only.
                    Tbol[0] = 0;
                    // If the fee detail table is empty, the fee header loop and its withholding
                    // line are skipped too, even when headers exist.
                    Tot = new long[10];
                    if (DetHon.Rows.Count > 0)
                    {
                        for (int i = 0; i < DetHon.Rows.Count; i++)
                        {
                            // Slots: 0 DetCuenta, 1 DetCc, 2 DetNet, 3 DetTot, 4 DetTipoSii, 5
                            // DetRutPro, 6 and 9 DetNumero, 7 DetTipoDoc, 8 DetAfec; the header is
                            // matched on all five key columns.
                            Tot = new long[10];
                            Int64.TryParse(DetHon.Rows[i]["DetCuenta"].ToString(), out Tot[0]);
                            Int64.TryParse(DetHon.Rows[i]["DetCc"].ToString(), out Tot[1]);
                            Int64.TryParse(DetHon.Rows[i]["DetNet"].ToString(), out Tot[2]);
                            Int64.TryParse(DetHon.Rows[i]["DetTot"].ToString(), out Tot[3]);
                            Int64.TryParse(DetHon.Rows[i]["DetTipoSii"].ToString(), out Tot[4]);
                            Int64.TryParse(DetHon.Rows[i]["DetRutPro"].ToString(), out Tot[5]);
                            Int64.TryParse(DetHon.Rows[i]["DetNumero"].ToString(), out Tot[6]);
                            Int64.TryParse(DetHon.Rows[i]["DetTipoDoc"].ToString(), out Tot[7]);
                            Int64.TryParse(DetHon.Rows[i]["DetAfec"].ToString(), out Tot[8]);
                            Int64.TryParse(DetHon.Rows[i]["DetNumero"].ToString(), out Tot[9]);

                            DataRow[] Filas = DtsEncabDet.Tables[EncabDetalle.Encabezamiento.ToString()].Select("FacTipoSii=" + Tot[4]
                                + " and FacTipoDoc=" + Tot[7] + " and FacAfe=" + Tot[8] + " and FacNumero=" + Tot[6] + " and FacRutPro=" + Tot[5]);

                            if (Detallado)
                            {
                                // Detail mode credits DetNet plus DetTot on the detail's account;
                                // with a matching header the glosa is Cm.DevRs for DetRutPro
                                // shaped by Sr.RtLargo to 17, a space and FacGlosa, shaped again
                                // to 49.
                                Row = Comp.Cbt_.NewRow();
                                Row["cbtEmpresa"] = Comp.cbtEmpresa_;
                                Row["cbtAño"] = Comp.cbtAño_;
                                Row["cbtTipo"] = Comp.cbtTipo_;
                                Row["cbtNumero"] = Comp.cbtNumero_;
                                Row["cbtNombre"] = Comp.cbtNombre_.Trim();
                                Row["cbtGlosaGral"] = Comp.cbtGlosaGral_.Trim();
                                Row["cbtGlosa"] = "";
                                if (Filas.Length > 0)
                                {
                                    Cm.C_CRut = (int)Tot[5];
                                    Cm.RecuperaDatos();
                                    Row["cbtGlosa"] = Sr.RtLargo(Sr.RtLargo(Cm.DevRs(true), 17) + " " + Filas[0]["FacGlosa"].ToString().Trim(), 49);
                                }
                                Row["cbtCuenta"] = Tot[0];
                                Row["cbtCcosto"] = Tot[1];
                                Row["cbtFechaEmi"] = VFec[0];
                                Row["cbtFechaVen"] = new DateTime(1900, 1, 1);
                                Row["cbtHaber"] = Tot[2] + Tot[3];
                                Row["cbtDebe"] = 0;
                                Row["cbtDocum"] = Tot[9];
                                Row["cbtLinea"] = Comp.NLinea(Comp.Cbt_);
                                Comp.Cbt_.Rows.Add(Row);
                            }
                            else
                            {
                                // In summary mode Cmprb is Cbt_ here, so a fee line whose account
                                // and cost center equal any line already there, sales or tax, is
                                // added to that line's cbtHaber.
                                DataRow[] Bsc = Cmprb.Select("cbtCuenta=" + Tot[0] + " and cbtCcosto=" + Tot[1]);
                                if (Bsc.Length > 0)
                                {
                                    Int64.TryParse(Bsc[0]["cbtHaber"].ToString(), out Tot[7]);
                                    Bsc[0]["cbtHaber"] = Tot[7] + Tot[2] + Tot[3];
                                }
                                else
                                {
                                    Row = Cmprb.NewRow();
                                    Row["cbtEmpresa"] = Comp.cbtEmpresa_;
                                    Row["cbtAño"] = Comp.cbtAño_;
                                    Row["cbtTipo"] = Comp.cbtTipo_;
                                    Row["cbtNumero"] = Comp.cbtNumero_;
                                    Row["cbtNombre"] = Comp.cbtNombre_.Trim();
                                    Row["cbtGlosaGral"] = Comp.cbtGlosaGral_.Trim();
                                    Row["cbtGlosa"] = "";
                                    if (Filas.Length > 0)
                                    {
                                        Row["cbtGlosa"] = Filas[0]["FacGlosa"].ToString().Trim();
                                    }
                                    Row["cbtCuenta"] = Tot[0];
                                    Row["cbtCcosto"] = Tot[1];
                                    Row["cbtFechaEmi"] = VFec[0];
                                    Row["cbtFechaVen"] = new DateTime(1900, 1, 1);
                                    Row["cbtHaber"] = Tot[2] + Tot[3];
                                    Row["cbtLinea"] = Comp.NLinea(Cmprb);
                                    Cmprb.Rows.Add(Row);
                                }
                            }
                        }
                        // In summary mode this is the table Cbt_ already refers to, so the voucher
                        // keeps its sales lines.
                        if (!Detallado)
                            Comp.Cbt_ = Cmprb;


                        DtEnc = DtsEncabDet.Tables[EncabDetalle.Encabezamiento.ToString()];
                        Tot[0] = 0; Tot[1] = 0;
                        // Each fee header debits FacAPago on EmCtHonxpa_ and adds FacRetenc plus
                        // FacRetpres to Tbol[0].
                        for (int i = 0; i < DtEnc.Rows.Count; i++)
                        {
                            Tot[2] = 0; Tot[3] = 0; Tot[4] = 0; Tot[5] = 0; Tot[6] = 0;
                            VFec[1] = new DateTime(1900, 1, 1); VFec[2] = new DateTime(1900, 1, 1);

                            Int64.TryParse(DtEnc.Rows[i]["FacTipoSii"].ToString(), out Tot[0]);
                            Int64.TryParse(DtEnc.Rows[i]["FacNumero"].ToString(), out Tot[1]);
                            Int64.TryParse(DtEnc.Rows[i]["FacTotal"].ToString(), out Tot[2]);
                            Int64.TryParse(DtEnc.Rows[i]["FacRutPro"].ToString(), out Tot[3]);
                            Int64.TryParse(DtEnc.Rows[i]["FacRetenc"].ToString(), out Tot[4]);
                            Int64.TryParse(DtEnc.Rows[i]["FacRetpres"].ToString(), out Tot[6]);
                            Int64.TryParse(DtEnc.Rows[i]["FacAPago"].ToString(), out Tot[5]);
                            DateTime.TryParse(DtEnc.Rows[i]["FacFechaEm"].ToString(), out VFec[1]);
                            DateTime.TryParse(DtEnc.Rows[i]["FacFechaVen"].ToString(), out VFec[2]);

                            Row = Comp.Cbt_.NewRow();
                            Row["cbtEmpresa"] = Comp.cbtEmpresa_;
                            Row["cbtAño"] = Comp.cbtAño_;
                            Row["cbtTipo"] = Comp.cbtTipo_;
                            Row["cbtNumero"] = Comp.cbtNumero_;
                            Row["cbtNombre"] = Comp.cbtNombre_.Trim();
                            Row["cbtGlosaGral"] = Comp.cbtGlosaGral_.Trim();
                            Row["cbtGlosa"] = DtEnc.Rows[i]["FacFolio"].ToString().Trim() + " " + VFec[1].Day + "/" + VFec[1].Month;
                            Row["cbtCuenta"] = Em.EmCtHonxpa_;
                            Row["cbtCcosto"] = 0;
                            Row["cbtFechaEmi"] = VFec[0];
                            Row["cbtFechaVen"] = VFec[2];
                            Row["cbtHaber"] = 0;
                            Row["cbtDebe"] = Tot[5];
                            Tbol[0] += Tot[4] + Tot[6];
                            Row["cbtRut"] = Tot[3];
                            Row["cbtDocum"] = Tot[1];
                            Row["cbtLinea"] = Comp.NLinea(Comp.Cbt_);
                            Comp.Cbt_.Rows.Add(Row);
                        }

                        // The withholding total is a debit on EmCtIvaCre_ with no sign test. A
                        // header with FacAPago 870 and FacRetenc 130 gives debits of 870 and 130.
                        if (Tbol[0] != 0)
                        {
                            Row = Comp.Cbt_.NewRow();
                            Row["cbtEmpresa"] = Comp.cbtEmpresa_;
                            Row["cbtAño"] = Comp.cbtAño_;
                            Row["cbtTipo"] = Comp.cbtTipo_;
                            Row["cbtNumero"] = Comp.cbtNumero_;
                            Row["cbtNombre"] = Comp.cbtNombre_.Trim();
                            Row["cbtGlosaGral"] = Comp.cbtGlosaGral_.Trim();
                            Row["cbtGlosa"] = "Centralización retenc";
                            Row["cbtCuenta"] = Em.EmCtIvaCre_;
                            Row["cbtCcosto"] = 0;
                            Row["cbtFechaEmi"] = VFec[0];
                            Row["cbtFechaVen"] = new DateTime(1900, 1, 1);
                            Row["cbtHaber"] = 0;
                            Row["cbtDebe"] = Tbol[0];
                            Row["cbtRut"] = 0;
                            Row["cbtDocum"] = 0;
                            Row["cbtLinea"] = Comp.NLinea(Comp.Cbt_);
                            Comp.Cbt_.Rows.Add(Row);
                        }
                    }
                    // Saves sales, tax and fee lines together as one voucher.
                    Comp.Graba();
                    break;
                }
                case "Honorarios":
                {
                    break;
                }
                case "Pago Clientes":
                case "Pago Proveedores":
                case "Pago Sueldos":
                case "Pago Honorarios":
                {
                    
                    break;
                }

                case "Pago imposiciones":
                {
                    break;
                }
                case "Pago Iva":
                {                    
                    break;
                }

            }

            return Ok;
        }
        /// <summary>
        /// Loads one line into Comp's line fields and appends it with AgregaLinea(true). Gl[0] is
        /// the name, Gl[1] the general glosa and Gl[2] the line glosa, so Gl needs at least three
        /// items; Cue and Cc go through Convert.ToInt32 and throw on non-numeric text. The line
        /// number is NLinea of Cbt_ before the append.
        /// </summary>
        private void AgrLin(DateTime Fec, string[] Gl, string Cue, string Cc, long Debe, long Haber, int Rut, int Doc)
        {
            Comp.cbtFechaEmi_ = Fec;
            Comp.cbtGlosaGral_ = Gl[1];
            Comp.cbtGlosa_ = Gl[2];
            Comp.cbtNombre_ = Gl[0];
            Comp.cbtCuenta_ = Convert.ToInt32(Cue);
            Comp.cbtCcosto_ = Convert.ToInt32(Cc);
            Comp.cbtDebe_ = Debe;
            Comp.cbtHaber_ = Haber;
            Comp.cbtRut_ = Rut;
            Comp.cbtDocum_ = Doc;
            Comp.cbtLinea_ = Comp.NLinea(Comp.Cbt_);
            Comp.AgregaLinea(true);
        }
        /// <summary>
        /// Adds HdMonto1 of the first row for this RUT with HdCodigo 1500 and of the first with
        /// HdCodigo 1499. A missing code or unparsable value adds 0, and further rows with the same
        /// code are ignored. DtOtrosHd needs Rut, HdCodigo and HdMonto1 columns.
        /// </summary>
        long Sueldocovid(DataTable DtOtrosHd, int rut)
        {
            long TotBon = 0, Bon = 0;
            DataRow[] Filas = DtOtrosHd.Select("Rut="+rut.ToString()+" and HdCodigo=1500");
            if (Filas.Length > 0)
            {
                Int64.TryParse(Filas[0]["HdMonto1"].ToString(), out Bon);
                TotBon += Bon;

            }
            Filas = DtOtrosHd.Select("Rut=" + rut.ToString() + " and HdCodigo=1499");
            Bon = 0;
            if (Filas.Length > 0)
            {
                Int64.TryParse(Filas[0]["HdMonto1"].ToString(), out Bon);
                TotBon += Bon;
            }
            return TotBon;
        }

        /// <summary>
        /// Splits BOL plus INFMIN, and TBK, each by dividing by PIV[1] and rounding with
        /// Convert.ToInt64, which rounds to nearest with ties to even. Slots 4 and 7 hold the
        /// divided parts, 5 and 8 the remainders, 1 and 2 their sums; 6 and 9 copy EXBOL and EXTBK
        /// with 3 their sum; 10 is BOL + INFMIN + TBK. Slot 0 stays 0.
        /// </summary>
        long[] Ttbol(long BOL, long INFMIN, long TBK, long EXBOL, long EXTBK, double[] PIV, string Cual)
        {
            long[] Ttb = new long[11];

            // With BOL 12500, INFMIN 0 and PIV[1] 1.25, slot 4 is 10000 and slot 5 is 2500. A
            // PIV[1] of 0 gives infinity or NaN, and Convert.ToInt64 throws OverflowException.
            Ttb[4] = Convert.ToInt64((BOL + INFMIN) / PIV[1]);
            Ttb[7] = Convert.ToInt64(TBK / PIV[1]);
            Ttb[5] = BOL + INFMIN - Ttb[4];
            Ttb[8] = TBK - Ttb[7];
            Ttb[1] = Ttb[4] + Ttb[7];
            Ttb[2] = Ttb[5] + Ttb[8];
            Ttb[6] = EXBOL;
            Ttb[9] = EXTBK;
            Ttb[3] = Ttb[6] + Ttb[9];
            Ttb[10] = BOL + INFMIN + TBK;


            return Ttb;
        }
        /// <summary>
        /// Returns the number stored for CenRutEmpresa and CenAño in the month 1 "Apertura" row, or
        /// 10000 when there is no row or its number is 0 or less. bd.LlenaCeroNulo runs on
        /// CenComprob before the text is converted.
        /// </summary>
        public int Apertura()
        {
            int Num = 10000;
            StringBuilder sb = new StringBuilder("SELECT CenComprob from " + Tabla + " where");
            sb.Append(" CenRutEmpresa=" + CenRutEmpresa + " and CenAño=" + CenAño + " and  CenMes=1");
            sb.Append(" and  CenLibro='Apertura'");

            ClassBaseDatos bd = new ClassBaseDatos();
            DataTable Dt = bd.TablaConFiltro(Tabla, sb.ToString());

            bd.LlenaCeroNulo( new string[] { "CenComprob" }, 0, ref Dt, true);
            if (Dt.Rows.Count > 0)
            {
                if (Convert.ToInt32(Dt.Rows[0]["CenComprob"].ToString()) > 0)
                    Num = Convert.ToInt32(Dt.Rows[0]["CenComprob"].ToString());

            }
            return Num;
        }

        /// <summary>
        /// For each row of Dt with a positive Monto, saves one type-3 voucher dated the last day of
        /// that row's Mes in CenAño and numbered by Comp.BuscaFolio. Its two lines are Cuentas[1]
        /// with RUT Cuentas[2] and Cuentas[0] with RUT 0; Ingreso credits Cuentas[1] and debits
        /// Cuentas[0], otherwise the sides swap. Returns true.
        /// </summary>
        public Boolean GrabaPagos(DataTable Dt, Boolean Ingreso, int[] Cuentas, string[] Glosas)
        {
            Subruti Sub = new Subruti();
            Boolean Ok = true;
            // The year's centralization numbers are made first, so BuscaFolio numbers each payment
            // after those of its month, as Comprobantes() does.
            CrearRegistros();

            // The header is loaded with number 9999999 and a first line built from the glosas.
            // Cbt_ is cleared again at the start of each positive row and Graba runs only inside
            // the loop, so with no positive rows nothing is saved.
            Comp.cbtEmpresa_ = CenRutEmpresa;
            Comp.cbtAño_ = CenAño;
            Comp.cbtDebe_ = 0;
            Comp.cbtHaber_ = 0;
            Comp.cbtNumero_ = 9999999;
            Comp.RecuperaDatos();

            Comp.Cbt_.Clear();
            Comp.Cbt_.AcceptChanges();
            Comp.cbtTipo_ = 3;
            Comp.cbtNombre_ = Glosas[0];
            Comp.cbtGlosaGral_ = Glosas[1];
            Comp.cbtGlosa_ = Glosas[1];
            Comp.AgregaLinea(true);
            for (int i = 0; i < Dt.Rows.Count; i++)
            {
                // Convert.ToInt64 throws if Monto is not whole-number text; zero and negative
                // amounts are skipped.
                if (Convert.ToInt64(Dt.Rows[i]["Monto"].ToString()) > 0)
                {
                    Comp.Cbt_.Rows.Clear();
                    Comp.Cbt_.AcceptChanges();

                    Comp.cbtNombre_ = Glosas[0];
                    Comp.cbtGlosaGral_ = Glosas[1];
                    Comp.cbtGlosa_ = Glosas[1];

                    Comp.Mes_ = Convert.ToInt32(Dt.Rows[i]["Mes"].ToString());
                    // With Ingreso true, Mes 4 and Monto 5000, the voucher is dated the last day
                    // of month 4, with Cuentas[1] credited 5000 (RUT Cuentas[2]) and Cuentas[0]
                    // debited 5000.
                    Comp.cbtFechaEmi_ = new DateTime(Comp.cbtAño_, Comp.Mes_, Sub.UltimoDia(Comp.Mes_, Comp.cbtAño_));

                    Comp.cbtNumero_ = Comp.BuscaFolio(Comp.Mes_.ToString(), "3");
                    Comp.cbtDebe_ = 0;
                    Comp.cbtHaber_ = 0;
                    Comp.cbtCuenta_ = Cuentas[1];
                    if (Ingreso)
                        Comp.cbtHaber_ = Convert.ToInt64(Dt.Rows[i]["Monto"].ToString());
                    else
                        Comp.cbtDebe_ = Convert.ToInt64(Dt.Rows[i]["Monto"].ToString());

                    Comp.cbtRut_ = Cuentas[2];
                    Comp.AgregaLinea(true);

                    // Both amounts are reset before the second line so it carries only the
                    // opposite side.
                    Comp.cbtDebe_ = 0;
                    Comp.cbtHaber_ = 0;
                    Comp.cbtCuenta_ = Cuentas[0];

                    if (Ingreso)
                        Comp.cbtDebe_ = Convert.ToInt64(Dt.Rows[i]["Monto"].ToString());
                    else
                        Comp.cbtHaber_ = Convert.ToInt64(Dt.Rows[i]["Monto"].ToString());


                    Comp.cbtRut_ = 0;
                    Comp.AgregaLinea(true);
                    Comp.Graba();
                }

            }
            return Ok;
        }

        /// <summary>
        /// Builds a name from the first customer row whose CRut equals Rut: CNombreRs, then
        /// CApPaterno and CApMaterno each with a leading space when not blank. Parts "A", "B" and
        /// an empty third give "A B"; no match gives "No existe". Rut goes into the filter as is,
        /// so it must be numeric text.
        /// </summary>
        private string Llenars(ref DataTable Dt, string Rut)
        {
            StringBuilder sb = new StringBuilder();
            DataRow[] Filas = Dt.Select("CRut=" + Rut);
            if (Filas.Length > 0)
            {
                sb.Append(Filas[0]["CNombreRs"].ToString().Trim());
                if (Filas[0]["CApPaterno"].ToString().Trim().Length > 0)
                    sb.Append(" " + Filas[0]["CApPaterno"].ToString().Trim());

                if (Filas[0]["CApMaterno"].ToString().Trim().Length > 0)
                    sb.Append(" " + Filas[0]["CApMaterno"].ToString().Trim());
            }
            else
            {
                sb.Append("No existe");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Filter kinds for Were, passed as their ToString text and compared the same way.
        /// </summary>
        enum CualWere
        {
            Año,
            Mes,
            Libro,
        }
    }
}
