/*
 * Keeps, for one company and one client id held in UltEmpresa and UltCliente, the account numbers
 * last used in each book plus the matching payable or receivable accounts, stored as one row of
 * table UltimaCta. Reads and writes go through ClassBaseDatos, and most of them build their WHERE
 * clause with were(false) from those two key fields, so the keys must be set before calling
 * Recupera, Graba, Elimina or UltimasCtas(). The Were and InsUpd fields carry state from
 * ExisteRegistro into Graba. RescataUltimo fills the table by scanning twelve months of purchase,
 * sales and fee books, and UltimaCtaDr answers lookups from a per-company table cached by
 * RecuperaEmpresa.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;

namespace Indices_Selbero
{
    class ClassUltimaCta
    {
        /// <summary>
        /// The underscore-suffixed properties below expose the private fields of the same name
        /// without checks, so callers set the key and account values directly.
        /// </summary>
        public int UltEmpresa_
        {
            get { return UltEmpresa; }
            set { UltEmpresa = value; }
        }

        public int UltCliente_
        {
            get { return UltCliente; }
            set { UltCliente = value; }
        }


        public int UltCompra_
        {
            get { return UltCompra; }
            set { UltCompra = value; }
        }

        public int UltVenta_
        {
            get { return UltVenta; }
            set { UltVenta = value; }
        }

        public int UltHonorarios_
        {
            get { return UltHonorarios; }
            set { UltHonorarios = value; }
        }

        public int UltProveedor_
        {
            get { return UltProveedor; }
            set { UltProveedor = value; }
        }

        public int UltClieCobrar_
        {
            get { return UltClieCobrar; }
            set { UltClieCobrar = value; }
        }

        public int UltHonorXpagar_
        {
            get { return UltHonorXpagar; }
            set { UltHonorXpagar = value; }
        }

        public int UltIngresos_
        {
            get { return UltIngresos; }
            set { UltIngresos = value; }
        }


        /// <summary>
        /// Account numbers per book for the current key pair; 0 stands for no account, and
        /// RescataUltimo relies on that to decide whether a stored value may be replaced.
        /// </summary>
        private int UltEmpresa = 0;
        private int UltCliente=0;
        private int UltCompra = 0;
        private int UltVenta = 0;
        private int UltHonorarios = 0;
        private int UltProveedor = 0;
        private int UltClieCobrar = 0;
        private int UltHonorXpagar = 0;
        private int UltIngresos = 0;
        /// <summary>
        /// WHERE clause shared between methods: were() writes it, ExisteRegistro clears it before
        /// an insert, and Graba passes whatever it holds to SqlGraba.
        /// </summary>
        private string Were;
        private string Tabla = "UltimaCta";
        /// <summary>
        /// Name of the TipoGrabacion member chosen by ExisteRegistro; Graba reads it right after,
        /// so it is only current when ExisteRegistro has just run.
        /// </summary>
        private string InsUpd;
        /// <summary>
        /// When true, book rows are read with the DCORUT and DCOCTA column names and the flag is
        /// passed on to the book readers; otherwise DetRutPro and DetCuenta are used.
        /// </summary>
        public bool DBF_
        {
            get { return DBF; }
            set { DBF = value; }
        }
        private bool DBF = false;
        /// <summary>
        /// DtUl holds the last result of Recupera for LlenaClase; DtEmpresa holds the current
        /// company's rows from RecuperaEmpresa for UltimaCtaDr.
        /// </summary>
        DataTable DtUl = new DataTable();
        DataTable DtEmpresa = new DataTable();
        /// <summary>
        /// Asks ClassBaseDatos to validate the UltimaCta table each time an instance is created,
        /// before any read or write.
        /// </summary>
        public ClassUltimaCta()
        {
            ClassBaseDatos Lee = new ClassBaseDatos();
            Lee.ValidaBd("UltimaCta");  
        }

        /// <summary>
        /// Counts rows matching the current key and records how Graba must write: UPDATE when a row
        /// exists, otherwise INSERT with Were emptied so no WHERE clause reaches the insert
        /// statement.
        /// </summary>
        private bool ExisteRegistro()
        {
            ClassBaseDatos Lee = new ClassBaseDatos();
            bool Existe= Lee.ExisteRegistro("SELECT COUNT(*) FROM "+Tabla+were(false));
            if (Existe)
            {
                InsUpd = TipoGrabacion.UPDATE.ToString();
            }
            else
            {
                InsUpd = TipoGrabacion.INSERT.ToString();
                Were = "";
            }
            return Existe;

        }

        /// <summary>
        /// Saves all nine fields as one row. ExisteRegistro must run first because it sets InsUpd
        /// and Were, which SqlGraba then combines with the column list from ISqlStr; the result of
        /// cbd.Graba is returned as is.
        /// </summary>
        public bool Graba()
        {
            bool Resultado = true;
            ExisteRegistro();
            ClassBaseDatos cbd = new ClassBaseDatos();
            Resultado= cbd.Graba(cbd.SqlGraba(Tabla, ISqlStr(Tabla), InsUpd, Were, true));
            return Resultado;
        }

        /// <summary>
        /// Builds a 9-by-3 array, one row per stored column: column name, the field's current value
        /// as text, and the type code Sb.CampoTipo gives for the type name, which is System.Int32
        /// for every row here.
        /// </summary>
        private string[,] ISqlStr(string Cual)
        {
            string[,] Sqlgra = new string[1, 0];
            Subruti Sb = new Subruti();
            string[,] Sqlstr = new string[9, 3]
            {
                 {"UltEmpresa",UltEmpresa.ToString(),Sb.CampoTipo(UltEmpresa.GetType().ToString())},
                 {"UltCliente",UltCliente.ToString(),Sb.CampoTipo(UltCliente.GetType().ToString())}, 
                 {"UltCompra",UltCompra.ToString(),Sb.CampoTipo(UltCompra.GetType().ToString())}, 
                 {"UltVenta",UltVenta.ToString(),Sb.CampoTipo(UltVenta.GetType().ToString())},
                 {"UltHonorarios",UltHonorarios.ToString(),Sb.CampoTipo(UltHonorarios.GetType().ToString())},	
                 {"UltProveedor",UltProveedor.ToString(),Sb.CampoTipo(UltProveedor.GetType().ToString())},	
                 {"UltClieCobrar",UltClieCobrar.ToString(),Sb.CampoTipo(UltClieCobrar.GetType().ToString())},	
                 {"UltHonorXpagar",UltHonorXpagar.ToString(),Sb.CampoTipo(UltHonorXpagar.GetType().ToString())},	
		         {"UltIngresos",UltIngresos.ToString(),Sb.CampoTipo(UltIngresos.GetType().ToString()) }	
            };
            // The empty 1-by-0 array is discarded; the caller receives Sqlstr itself.
            Sqlgra = Sqlstr;
            return Sqlgra;
        }

        /// <summary>
        /// With Limpio true the clause is empty; otherwise it filters on both key fields, e.g.
        /// UltEmpresa 5 and UltCliente 123 give " WHERE UltEmpresa=5 and UltCliente=123", with a
        /// leading space so it can follow the table name directly.
        /// </summary>
        private string were(bool Limpio)
        {
            if (Limpio) Were = "";
            else Were = " WHERE UltEmpresa="+UltEmpresa.ToString()+" and UltCliente="+UltCliente;
            return Were;
        }

        /// <summary>
        /// Deletes the row for the current key pair, leaves a message in the shared
        /// ClassParametros.Mensaje and returns false only when EliminaRegistro reports failure.
        /// </summary>
        public bool Elimina()
        {
            bool Resultado = true;
            were(false);
            ClassBaseDatos Lee = new ClassBaseDatos();
            if (Lee.EliminaRegistro(Tabla, Were))
            {
                ClassParametros.Mensaje = "Eliminación exitosa";
            }
            else
            {
                ClassParametros.Mensaje = "no se pudo eliminar";
                Resultado = false;
            }
            return Resultado;
        }


        /// <summary>
        /// Loads the row for the current key into DtUl and copies it into the fields through
        /// LlenaClase; with no matching row the account fields end at 0.
        /// </summary>
        public void Recupera()
        {
            // The text of an int always has at least one character, so this test passes for every
            // value, zero included.
            if (UltCliente.ToString().Trim().Length > 0)
            {
                ClassBaseDatos Lee = new ClassBaseDatos();
                DataTable Dt = Lee.TablaConFiltro(Tabla, "SELECT * FROM " + Tabla + were(false));
                DtUl = Dt;
                LlenaClase();
            }
        }
        /// <summary>
        /// Reads every row of the current company, keeps them in DtEmpresa for later UltimaCtaDr
        /// calls and also returns them.
        /// </summary>
        public DataTable RecuperaEmpresa()
        {
            ClassBaseDatos Lee = new ClassBaseDatos();
            DataTable Dt = Lee.TablaConFiltro(Tabla, "SELECT * FROM " + Tabla + " where UltEmpresa=" + UltEmpresa.ToString());
            DtEmpresa = Dt;
            return Dt;
        }
        /// <summary>
        /// Learns the accounts used per client from the purchase, sales and fee books of the twelve
        /// months ending at month Dmes of year Daño, and saves an account for a book only where
        /// none is stored yet. Nothing happens when DesdeLibros is false; Dmes and Daño must parse
        /// as integers forming a valid date.
        /// </summary>
        public void RescataUltimo(bool DesdeLibros, string Dmes, string Daño)
        {
            // Each book's position is the index Cual used below: 0 purchases and 1 sales, both
            // read through ClassFacturas, and 2 fees, read through ClassHonorarios.
            string[] NomLibros = {Libros.Compras.ToString(), Libros.Ventas.ToString(),Libros.Honorarios.ToString()};
            DataSet Ds = new DataSet();
            DataTable Dt = new DataTable();
            int[] PropiaCta = new int[3];
            bool Grabar = true;
            if (DesdeLibros)
            {
                ClassFacturas cf = new ClassFacturas(UltEmpresa.ToString(), "1", "2018", Libros.Compras.ToString(), true);
                ClassHonorarios Hono = new ClassHonorarios(UltEmpresa.ToString(), "1", "2018", true);
                
                DateTime[] Fechas = new DateTime[] { new DateTime(Convert.ToInt32(Daño), Convert.ToInt32(Dmes), 1), DateTime.Now };
                // The loop stops once Fecha reaches the date one year before the start, so it
                // visits twelve months, newest first: starting at month 3 it covers months 3, 2,
                // 1, then 12 down to 4 of the previous year.
                Fechas[1] = Fechas[0].AddYears(-1);
                for (DateTime Fecha = Fechas[0]; Fecha > Fechas[1]; Fecha = Fecha.AddMonths(-1))
                {
                    for (int Cual = 0; Cual < NomLibros.Length; Cual++)
                    {
                        if (Cual <= 1)
                        {
                            cf.DBF_ = DBF;
                            cf.F_FacMes = Fecha.Month;
                            cf.F_FacAno = Fecha.Year;
                            // Only the Detalle table of the returned DataSet is scanned; the fee
                            // branch below does the same.
                            Ds = cf.RecupArchivos(NomLibros[Cual], Fecha.Month.ToString(), Fecha.Year.ToString(),DBF);
                            Dt = Ds.Tables[EncabDetalle.Detalle.ToString()];
                        }
                        else
                        {
                            Hono.FacMes_ = Fecha.Month;
                            Hono.FacAno_ = Fecha.Year;
                            Ds = Hono.RecupArchivos(NomLibros[Cual], Fecha.Month.ToString(), Fecha.Year.ToString(),DBF);
                            Dt = Ds.Tables[EncabDetalle.Detalle.ToString()];
                        }
                        for (int g = 0; g < Dt.Rows.Count; g++)
                        {
                            // Reset before parsing so a row whose id does not parse leaves 0 and
                            // is skipped by the test below.
                            UltCliente = 0;
                            if (DBF)
                            {
                                int.TryParse(Dt.Rows[g]["DCORUT"].ToString(), out UltCliente);
                            }
                            else
                            {
                                int.TryParse(Dt.Rows[g]["DetRutPro"].ToString(), out UltCliente);
                            }
                            if (UltCliente > 0)
                            {
                                // UltimasCtas() loads all seven stored accounts for this company
                                // and client into the fields, so the Graba call below writes them
                                // back unchanged except for the one book taken from the row.
                                PropiaCta = UltimasCtas();
                                UltCompra = PropiaCta[0];
                                UltVenta = PropiaCta[1];
                                UltHonorarios = PropiaCta[2];
                                // Grabar turns true again only when the stored account for this
                                // book was 0. Because months run newest first, the first row found
                                // with an account for a client wins, and older rows for that
                                // client and book are ignored once it is saved; a row whose
                                // account parses to 0 keeps the slot open.
                                Grabar = false;
                                switch (Cual)
                                {
                                    case 0:
                                        if (DBF)
                                        {
                                            int.TryParse(Dt.Rows[g]["DCOCTA"].ToString(), out UltCompra);
                                        }
                                        else
                                        {
                                            int.TryParse(Dt.Rows[g]["DetCuenta"].ToString(), out UltCompra);
                                        }
                                        if (PropiaCta[0] == 0) Grabar = true;
                                        break;
                                    case 1:
                                        if (DBF)
                                        {
                                            int.TryParse(Dt.Rows[g]["DCOCTA"].ToString(), out UltVenta);
                                        }
                                        else
                                        {
                                            int.TryParse(Dt.Rows[g]["DetCuenta"].ToString(), out UltVenta);
                                        }
                                        if (PropiaCta[1] == 0) Grabar = true;
                                        break;
                                    case 2:
                                        if (DBF)
                                        {
                                            int.TryParse(Dt.Rows[g]["DCOCTA"].ToString(), out UltHonorarios);
                                        }
                                        else
                                        {
                                            int.TryParse(Dt.Rows[g]["DetCuenta"].ToString(), out UltHonorarios);
                                        }
                                        if (PropiaCta[2] == 0) Grabar = true;
                                        break;
                                }
                                if (Grabar)
                                {
                                    Graba();
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Reads the stored row for the current key and returns its seven accounts in the order of
        /// the select list. The same values are copied into the fields, so with no row every
        /// account field becomes 0, and Were is left holding the key filter.
        /// </summary>
        public int[] UltimasCtas()
        {
            int[] Ultimas = new int[7];
            ClassBaseDatos cb = new ClassBaseDatos();
            StringBuilder sb = new StringBuilder("select UltCompra,UltVenta,UltHonorarios,UltProveedor,UltClieCobrar,UltHonorXpagar,UltIngresos from " + Tabla);
            sb.Append(were(false));
            DataTable Dt = cb.TablaConFiltro(sb, "");
            // Only the first matching row is read; each value that fails to parse stays 0.
            if (Dt.Rows.Count > 0)
            {
               int.TryParse(Dt.Rows[0]["UltCompra"].ToString(), out Ultimas[0]);
               int.TryParse(Dt.Rows[0]["UltVenta"].ToString(), out Ultimas[1]);
               int.TryParse(Dt.Rows[0]["UltHonorarios"].ToString(), out Ultimas[2]);
               int.TryParse(Dt.Rows[0]["UltProveedor"].ToString(), out Ultimas[3]);
               int.TryParse(Dt.Rows[0]["UltClieCobrar"].ToString(), out Ultimas[4]);
               int.TryParse(Dt.Rows[0]["UltHonorXpagar"].ToString(), out Ultimas[5]);
               int.TryParse(Dt.Rows[0]["UltIngresos"].ToString(), out Ultimas[6]);

            }
            UltCompra = Ultimas[0];
            UltVenta = Ultimas[1];
            UltHonorarios = Ultimas[2];
            UltProveedor = Ultimas[3];
            UltClieCobrar = Ultimas[4];
            UltHonorXpagar = Ultimas[5];
            UltIngresos = Ultimas[6];
            return Ultimas;
        }


        /// <summary>
        /// Resolves an account for the current UltCliente, using the caller's table Dt when it has
        /// rows and reading the database when it is empty. Detalle true picks the book's own
        /// account, false the counterpart account; an unknown Libro returns 0.
        /// </summary>
        public int UltimasCtas(string Libro, bool Detalle, ref DataTable Dt)
        {
            int Retorno = 0;
            DataRow[] Rw;
            if (Dt.Rows.Count > 0)
            {
                // The filter uses only UltCliente; the company key is not checked against the rows
                // of Dt.
                Rw = Dt.Select("UltCliente=" + UltCliente.ToString());
                // Fields are zeroed first so a client missing from Dt yields 0 instead of values
                // left from an earlier client.
                UltCompra = 0; 
                UltVenta = 0; 
                UltHonorarios = 0; 
                UltProveedor = 0; 
                UltClieCobrar = 0; 
                UltHonorXpagar = 0; 
                UltIngresos = 0;
                if (Rw.Length > 0)
                {
                    int.TryParse(Rw[0]["UltCompra"].ToString(), out UltCompra);
                    int.TryParse(Rw[0]["UltVenta"].ToString(), out UltVenta);
                    int.TryParse(Rw[0]["UltHonorarios"].ToString(), out UltHonorarios);
                    int.TryParse(Rw[0]["UltProveedor"].ToString(), out UltProveedor);
                    int.TryParse(Rw[0]["UltClieCobrar"].ToString(), out UltClieCobrar);
                    int.TryParse(Rw[0]["UltHonorXpagar"].ToString(), out UltHonorXpagar);
                    int.TryParse(Rw[0]["UltIngresos"].ToString(), out UltIngresos);
                }
            }
            else
            {
                // The returned array is not needed; UltimasCtas() has already set the fields the
                // switches below read.
                int[] Ultimas = UltimasCtas();
            }
            if (Detalle)
            {
                switch (Libro)
                {
                    case "Compras":
                        Retorno = UltCompra;
                        break;
                    case "Ventas":
                        Retorno = UltVenta;
                        break;
                    case "Honorarios":
                        Retorno = UltHonorarios;
                        break;
                    case "Ingresos":
                        Retorno = UltIngresos;
                        break;
                }
            }
            else
            {
                // Counterpart accounts: Ventas and Ingresos both map to UltClieCobrar, so they
                // return the same value.
                switch (Libro)
                {
                    case "Compras":
                        Retorno = UltProveedor;
                        break;
                    case "Ventas":
                    case "Ingresos":

                        Retorno = UltClieCobrar;
                        break;
                    case "Honorarios":
                        Retorno = UltHonorXpagar;
                        break;
                }
            }
            return Retorno;
        }

        /// <summary>
        /// Same mapping as the overload above, but it always reads the stored row through
        /// UltimasCtas(), which also overwrites all seven account fields.
        /// </summary>
        public int UltimasCtas(string Libro, bool Detalle)
        {
           int Retorno = 0;
           int[] Ultimas = UltimasCtas();
           if (Detalle)
            {
                switch (Libro)
                {
                    case "Compras":
                        Retorno = UltCompra;
                        break;
                    case "Ventas":
                        Retorno = UltVenta;
                        break;
                    case "Honorarios":
                        Retorno = UltHonorarios;
                        break;
                    case "Ingresos":
                        Retorno = UltIngresos;
                        break;
                }
            }
            else
            {
                switch (Libro)
                {
                    case "Compras":
                        Retorno = UltProveedor;
                        break;
                    case "Ventas":
                    case "Ingresos":
                        Retorno = UltClieCobrar;
                        break;
                    case "Honorarios":
                        Retorno = UltHonorXpagar;
                        break;
                }
            }
            return Retorno;
        }

        /// <summary>
        /// Copies the first row of DtUl into the seven account fields, zeroing them first so an
        /// empty result or an unparsable value gives 0; the key fields are left as they are.
        /// </summary>
        public void LlenaClase()
        {
            DataTable Dt = DtUl;
            UltHonorarios = 0;
            UltCompra = 0;
            UltVenta = 0;
            UltProveedor = 0;
            UltClieCobrar = 0;
            UltHonorXpagar = 0;
            UltIngresos = 0;
            if (DtUl.Rows.Count > 0)
            {
                int.TryParse(Dt.Rows[0]["UltCompra"].ToString(), out UltCompra);
                int.TryParse(Dt.Rows[0]["UltVenta"].ToString(), out UltVenta);
                int.TryParse(Dt.Rows[0]["UltHonorarios"].ToString(), out UltHonorarios);
                int.TryParse(Dt.Rows[0]["UltProveedor"].ToString(), out UltProveedor);
                int.TryParse(Dt.Rows[0]["UltClieCobrar"].ToString(), out UltClieCobrar);
                int.TryParse(Dt.Rows[0]["UltHonorXpagar"].ToString(), out UltHonorXpagar);
                int.TryParse(Dt.Rows[0]["UltIngresos"].ToString(), out UltIngresos);
            }
        }

        /// <summary>
        /// Looks up client rutcli of the current company in DtEmpresa and returns the account for
        /// Libro, or Sugerida when no row matches or Libro is not a handled name. RecuperaEmpresa
        /// must have run first so DtEmpresa has the columns the filter names. Unlike UltimasCtas it
        /// changes no fields; ux uses the same seven-slot order as UltimasCtas().
        /// </summary>
        public int UltimaCtaDr(string Libro, bool Detalle, int rutcli,int Sugerida)
        {
            int Retorno=Sugerida;
            DataRow[] Rw = DtEmpresa.Select("UltEmpresa=" + UltEmpresa +" and UltCliente="+rutcli);
           if (Rw.Length>0)
            {
                int[] ux = new int[7];
                int.TryParse(Rw[0]["UltCompra"].ToString(), out ux[0]);
                int.TryParse(Rw[0]["UltVenta"].ToString(), out ux[1]);
                int.TryParse(Rw[0]["UltHonorarios"].ToString(), out ux[2]);
                int.TryParse(Rw[0]["UltProveedor"].ToString(), out ux[3]);
                int.TryParse(Rw[0]["UltClieCobrar"].ToString(), out ux[4]);
                int.TryParse(Rw[0]["UltHonorXpagar"].ToString(), out ux[5]);
                int.TryParse(Rw[0]["UltIngresos"].ToString(), out ux[6]);
              
                if (Detalle)
                {
                    switch (Libro)
                    {
                        case "Compras":
                            Retorno = ux[0];
                            break;
                        case "Ventas":
                            Retorno =ux[1];
                            break;
                        case "Honorarios":
                            Retorno = ux[2];
                            break;
                        case "Ingresos":
                            Retorno = ux[6];
                            break;
                    }
                }
                else
                {
                    // Same counterpart mapping as UltimasCtas: Ventas and Ingresos both return
                    // ux[4], and Honorarios returns ux[5].
                    switch (Libro)
                    {
                        case "Compras":
                            Retorno = ux[3];
                            break;
                        case "Ventas":
                        case "Ingresos":

                            Retorno = ux[4];
                            break;
                        case "Honorarios":
                            Retorno = ux[5];
                            break;
                    }
                }
            }
            return Retorno;
        }
    }

}
