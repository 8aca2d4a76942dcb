/*
 * Query helpers for the rest of the class. They read the highest document number of a book or
 * order table, turn a code into its stored name, zero-fill nulls in a DataTable, map short
 * uppercase column names to longer ones per table, and run a scalar query whose answer comes back
 * as a double or Int64. Each method that queries picks SQL Server or Access by comparing
 * ClassParametros.BaseDatosDefecto with the TipoBd member names. It opens its own connection for
 * one command and closes it before returning, so no connection is kept between calls. If
 * BaseDatosDefecto matches neither name, no query runs and 0 is returned.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Indices_Selbero
{
    partial class ClassBaseDatos
    {
        /// <summary>
        /// Returns the largest folio or order number in Tabla, limited by WereF. It returns 0 when
        /// the table is empty, when the query fails, or when no provider matches.
        /// </summary>
        public int Folio(string Tabla, string WereF)
        {
            int Fol = 0;
            // The statement is built in pieces: the MAX column depends on the table, then the FROM
            // part is added after it.
            StringBuilder sb = new StringBuilder("SELECT MAX(");
            // The four purchase, fees, sales and income books number their rows in FacFolio, while
            // OC uses FacNumero. The comparison is exact and case-sensitive against the enum
            // member names.
            if ((Tabla == Tablas.LIBROCOMPRAS.ToString()) || (Tabla == Tablas.LibroHonorarios.ToString()) || (Tabla == Tablas.LIBROVENTAS.ToString()) || (Tabla == Tablas.LibroIngresos.ToString()))
            {
                sb.Append("FacFolio)");
            }
            else if (Tabla == Tablas.OC.ToString())
            {
                sb.Append("FacNumero)");
            }

            // WereF is pasted in as written, so the caller must include the WHERE keyword itself
            // or pass an empty string. Example: Tabla "LIBROVENTAS" with WereF "" gives "SELECT
            // MAX(FacFolio) FROM LIBROVENTAS ".
            sb.Append(" FROM " + Tabla + " " + WereF);

            if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
            {
                SqlConnection cnn = new SqlConnection(ClassParametros.ConexionDefecto);
                SqlCommand cmd = new SqlCommand(sb.ToString(), cnn);
                // Open sits outside the try, so a failure to connect is not caught here and
                // reaches the caller.
                cnn.Open();
                try
                {
                    // MAX over no matching rows yields DBNull, and Convert.ToInt32 of DBNull
                    // throws. The catch below then leaves Fol at 0, so an empty table reads as
                    // folio 0.
                    Fol = Convert.ToInt32(cmd.ExecuteScalar());
                }
                catch (Exception Ex)
                {
                    // Errors are not rethrown. The message is left in ClassParametros.Mensaje for
                    // the caller to inspect, and the method still returns 0.
                    ClassParametros.Mensaje = Ex.Message;
                }
                // Close runs after the catch, so the connection is released whether or not the
                // query succeeded.
                cnn.Close();
            }
            else if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
            {
                // The Access branch reads ConexionDefecto, the same setting as the SQL Server
                // branch above.
                OleDbConnection cnn = new OleDbConnection(ClassParametros.ConexionDefecto);
                OleDbCommand cmd = new OleDbCommand(sb.ToString(), cnn);
                cnn.Open();
                try
                {
                    Fol = Convert.ToInt32(cmd.ExecuteScalar());
                }
                catch (Exception Ex)
                {
                    ClassParametros.Mensaje = Ex.Message;
                }
                cnn.Close();
            }
            return Fol;
        }

        /// <summary>
        /// Looks up the display name for the code in Busqueda within the named table. Blank input
        /// or an unknown table name returns an empty string.
        /// </summary>
        public string Nombres(string Tabla, string Busqueda)
        {
            string Nom = "";
            // Whitespace-only input counts as empty, so no lookup object is created for it.
            if (Busqueda.Trim().Length > 0)
            {
                // Table names are matched exactly, including case, so "clientes" falls through and
                // yields "".
                switch (Tabla)
                {
                    case "Clientes":
                        ClassClientes cli = new ClassClientes();
                        // Clientes, Empresas and PLCUENT need a numeric code. Non-digit text makes
                        // Convert.ToInt32 throw FormatException, which this method does not catch.
                        cli.C_CRut = Convert.ToInt32(Busqueda);
                        // The key must be set before RecuperaDatos is called, because the name is
                        // read from the same object afterwards.
                        cli.RecuperaDatos();
                        Nom = cli.Rs_;
                        break;
                    case "Empresas":
                        ClassEmpresas emp = new ClassEmpresas();
                        emp.EmRut_ = Convert.ToInt32(Busqueda);
                        emp.RecuperaDatos();
                        Nom = emp.EmRs_;
                        break;
                    case "PLCUENT":
                        ClassPlanCuentas pcu = new ClassPlanCuentas(false);
                        pcu.c_PCTCODI = Convert.ToInt32(Busqueda);
                        pcu.Recupera();
                        // Plan-of-accounts and city or commune names are trimmed, but client and
                        // company names are returned as the object holds them.
                        Nom = pcu.c_PCTNOMB.Trim();
                        break;
                    case "Ciudad":
                    // Ciudad and Comuna share one ClassCiudades instance type. C_Tabla tells
                    // Recupera which table to read, and each branch sets its own code field and
                    // reads its own name field.
                    case "Comuna":
                        ClassCiudades ciu = new ClassCiudades();
                        if (Tabla == "Ciudad")
                        {
                            ciu.C_CiuCiuCodigo = Busqueda;
                            ciu.C_Tabla = Tablas.Ciudad.ToString();
                            ciu.Recupera();
                            Nom = ciu.C_CiuCiuNombre.Trim();
                        }
                        else
                        {
                            ciu.C_CiuComCodigo = Busqueda;
                            ciu.C_Tabla = Tablas.Comuna.ToString();
                            ciu.Recupera();
                            Nom = ciu.C_CiuComNombre.Trim();
                        }
                        break;
                }
            }
            return Nom;
        }
      
        public void LlenaCeroNulo(string[] Campos, int Fila, ref DataTable Tabla, Boolean Todos)
        {
            if (Todos)
            {
                // Fila is overwritten here but never read in this branch, since the loop index f
                // picks the rows.
                Fila = 0;
                for (int f = 0; f < Tabla.Rows.Count; f++)
                {
                    for (int col = 0; col < Campos.Length; col++)
                    {
                        if (Tabla.Rows[f][Campos[col]] == System.DBNull.Value)
                        {
                            // Only null cells change, so values already present, including
                            // existing zeros, are kept.
                            Tabla.Rows[f][Campos[col]] = 0;
                        }
                    }
                }
            }
            else
            {
                for (int col = 0; col < Campos.Length; col++)
                {
                    // Fila must be a valid row index and every name in Campos must exist in the
                    // table. Otherwise the DataTable indexers throw.
                    if (Tabla.Rows[Fila][Campos[col]] == System.DBNull.Value)
                    {
                        Tabla.Rows[Fila][Campos[col]] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a map for the given table from short uppercase column names (the keys) to longer
        /// column names (the values). An unrecognised table name yields an empty dictionary. Dbf
        /// has no effect on the result.
        /// </summary>
        public Dictionary<string, string> CamposEquiv(Boolean Dbf, string Tabla)
        {
            // A new dictionary is built on every call. Keys therefore only need to be unique
            // within one case, but a key repeated inside a case would make Add throw
            // ArgumentException.
            Dictionary<string, string> CmpEnDic = new Dictionary<string, string>();
            switch (Tabla)
            {
                case "ActivoFijo":
                    CmpEnDic.Add("AFCODIG", "AfCopdigo");
                    CmpEnDic.Add("AFCUENT", "AfCuenta");
                    CmpEnDic.Add("AFCCOST", "AfCcosto");
                    CmpEnDic.Add("AFDESCR", "AfDescripción");
                    CmpEnDic.Add("AFFEADQ", "AfFechaCompra");
                    CmpEnDic.Add("AFDOCUM", "AfDocCompra");   CmpEnDic.Add("AFVALCO", "AfValorCompra");
                    CmpEnDic.Add("AFCOMSU", "AfTrVidaCons");      CmpEnDic.Add("AFUTITR", "AfTrVidaUtil");  CmpEnDic.Add("AFACTTR", "AfTrValoInicialAct");
                    CmpEnDic.Add("AFDACTR", "AfTrDepAcInicial"); CmpEnDic.Add("AFFACTO", "AfFactor");
                    CmpEnDic.Add("AFCMOTR", "AfTrCorrMonAct"); CmpEnDic.Add("AFCMDTR", "AfTrCorrMonDep");
                    CmpEnDic.Add("AFDEPTR", "AfTrDepEjercicio"); CmpEnDic.Add("AFUTIFI", "AfFiVidaUtil");
                    CmpEnDic.Add("AFACTFI", "AfFiValoInicialAct"); CmpEnDic.Add("AFCMOFI", "AfFiCorrMonAct");
                    CmpEnDic.Add("AFDACFI", "AfFiDepAcInicial"); CmpEnDic.Add("AFCMDFI", "AfFiCorrMonDep");
                    CmpEnDic.Add("AFDEPFI", "AfFiDepEjercicio"); CmpEnDic.Add("AFVENTA", "AfFechaVenta");
                    CmpEnDic.Add("AFCVETR", "AfTrCostoVenta"); CmpEnDic.Add("AFCVEFI", "AfFiCostoVenta");
                    CmpEnDic.Add("AFVACTR", "AfTrValorFinal"); CmpEnDic.Add("AFVACFI", "AfFiValorFinal");
                    break;
                case "Cargos":
                    CmpEnDic.Add("CARCODI", "CarCodigo"); CmpEnDic.Add("CARDESC", "CarDescripcion");
                    CmpEnDic.Add("CARCUEN", "CarIne");  
                    break;
                case "HaberesyDesc":
                    CmpEnDic.Add("HDCODIG", "HdCodigo"); CmpEnDic.Add("HDDESCRI", "HdDescripcion"); CmpEnDic.Add("HDTIPO", "HdTipo");
                    CmpEnDic.Add("HDVALOR", "HdCtaContable"); CmpEnDic.Add("HDCCAF", "HdCcaf"); CmpEnDic.Add("HDTRIBU", "HdTributable");
                    CmpEnDic.Add("HDSEMCOR", "HdSemCorr"); CmpEnDic.Add("HDTIEMPO", "HdPropDs"); CmpEnDic.Add("HDINE", "HdIne");
                    break;
                case "MovPersonal":
                    // Values may repeat across tables. For example, MOVRUT, HARUT, MRUT and DARUT
                    // all map to "Rut", so the map cannot be safely inverted across tables.
                    CmpEnDic.Add("MOVRUT", "Rut"); CmpEnDic.Add("MOVTIP", "Movtipo"); CmpEnDic.Add("MOVDES", "Movdesde");
                    CmpEnDic.Add("MOVHAS", "Movhasta"); CmpEnDic.Add("MOVSUB", "MovSubsi");
                    break;
                case "Afp":
                    CmpEnDic.Add("AFCODIGO", "AfCodigo"); CmpEnDic.Add("AFNOMBRE", "AfNombre"); CmpEnDic.Add("AFPENSIO", "AfFondoPension");
                    CmpEnDic.Add("AFINVALI", "AfSeguroInvalidez"); CmpEnDic.Add("AFCOMISI", "AfComision"); CmpEnDic.Add("AFRUT", "AfPrevired");
                    CmpEnDic.Add("AFTIPO", "AfRecauda");
                    break;
                case "Isapre":
                    CmpEnDic.Add("ISCODIGO", "IsCodigo"); CmpEnDic.Add("ISNOMBRE", "IsNombre"); CmpEnDic.Add("ISRUT", "IsPrevired");
                    break;
                case "HaberesyDescVar":
                    // HDTIPO also appears under HaberesyDesc. This causes no conflict because each
                    // call fills only one case.
                    CmpEnDic.Add("HARUT", "Rut"); CmpEnDic.Add("HDCODIGO", "HdCodigo"); CmpEnDic.Add("HDTIEMPO", "HdTiempo");
                    CmpEnDic.Add("HDTIPO", "HdTipo"); CmpEnDic.Add("HDMONEDA", "HdMoneda"); CmpEnDic.Add("HDMONTO1", "HdMonto1");
                    CmpEnDic.Add("HDMONTO", "HdMonto"); CmpEnDic.Add("HDDESDE", "HdDesde"); CmpEnDic.Add("HDHASTA", "HdHasta");
                    CmpEnDic.Add("HDBASE", "HdBase");
                    break;
                case "Comprobantes":
                    CmpEnDic.Add("CODETIP", "cbtTipo"); CmpEnDic.Add("CODENUM", "cbtNumero"); CmpEnDic.Add("CODEFEC", "cbtFechaEmi");
                    CmpEnDic.Add("CODECUE", "cbtCuenta"); CmpEnDic.Add("CODECEN", "cbtCcosto"); CmpEnDic.Add("CODENOM", "cbtNombre");
                    CmpEnDic.Add("CODEGLO", "cbtGlosa"); CmpEnDic.Add("CODEANA", "cbtRut"); CmpEnDic.Add("CODENUE", "cbtDocum");
                    CmpEnDic.Add("CODEFVE", "cbtFechaVen"); CmpEnDic.Add("CODEDEB", "cbtDebe"); CmpEnDic.Add("CODEHAB", "cbtHaber");
                    CmpEnDic.Add("CODEDUF", "cbtDebeUf"); CmpEnDic.Add("CODEHUF", "cbtHaberUf"); CmpEnDic.Add("CODEGLGR", "cbtGlosaGral");
                    CmpEnDic.Add("CODELIN", "cbtLinea");
                    break;
                case "Personal":
                    CmpEnDic.Add("MRUT", "Rut");  CmpEnDic.Add("MDIG", "Dv");  CmpEnDic.Add("MAPPAT", "ApPat");
                    CmpEnDic.Add("MAPMAT", "ApMat");  CmpEnDic.Add("MNOMBR", "Nombres");  CmpEnDic.Add("MESCIV", "EstadoCivilCodigo");
                    CmpEnDic.Add("MDIREC", "Direcion");  CmpEnDic.Add("MCARGO", "CargoCodigo");  CmpEnDic.Add("MCENCO", "CcCodigo");
                    CmpEnDic.Add("MTICON", "ContratoCodigo");  CmpEnDic.Add("MTIPSU", "TipoSueldo");
                    CmpEnDic.Add("MVALSU", "Sueldo");
                    CmpEnDic.Add("MGRATI", "GratiTipo");               CmpEnDic.Add("MCARGA", "CfNormal"); 
                    CmpEnDic.Add("MCARGA1", "CfInvalida");
                    CmpEnDic.Add("MCARGA2", "CfMaternal");       CmpEnDic.Add("MBONO", "GratiValor"); 
                    CmpEnDic.Add("MFINIC", "FInicio");
                    CmpEnDic.Add("MFTERM", "FTermino");   CmpEnDic.Add("MFNACI", "FNacim"); 
                    CmpEnDic.Add("MCODAF", "AfpCod");             CmpEnDic.Add("MAHORR", "AfpAhorro"); 
                    CmpEnDic.Add("MCODIS", "IsaCodigo");
                    CmpEnDic.Add("MTICOT", "PactadoCodigo");
                    CmpEnDic.Add("MPACTA", "PactadoVAlor");           CmpEnDic.Add("MSEXO", "Sexo"); 
                    CmpEnDic.Add("MMOVIL", "Movilizacion");
                    CmpEnDic.Add("MCOLAC", "Colacion");           CmpEnDic.Add("MSUFAM", "CfSueldo"); 
                    CmpEnDic.Add("MFPAGO", "FomaPago");
                    CmpEnDic.Add("MNUMCT", "CtaBancaria");           CmpEnDic.Add("MBANCO", "Banco"); 
                    CmpEnDic.Add("MFONO", "Fono");
                    CmpEnDic.Add("MGRZON", "GratZona");          CmpEnDic.Add("MAHOTIP", "ApvTipo");
                    CmpEnDic.Add("MAHOINS", "ApvInstituc"); CmpEnDic.Add("MAHOMON", "ApvValor"); CmpEnDic.Add("MSEGCES", "SegCesantia");
                    CmpEnDic.Add("MSEGINS", "SegCesantiaCod"); CmpEnDic.Add("MNACION", "Nacionalidad"); CmpEnDic.Add("MJUBILA", "Jubilado");
                    CmpEnDic.Add("MSUEEMP", "SueEmpre"); CmpEnDic.Add("MSC11", "SegCes11Años"); CmpEnDic.Add("MDEPCOM", "DepConvenido");
                    CmpEnDic.Add("MREGLAB", "RegionCodTr"); CmpEnDic.Add("MCOMLAB", "ComunaCodTr"); CmpEnDic.Add("MJORNAD", "JornadaCod");
                    CmpEnDic.Add("MINVALID", "PensInvali")                       ;             CmpEnDic.Add("MVEJEZ", "PensiVejez");
                    CmpEnDic.Add("MCOMTRA", "ComunaCod");
                    break;
                case "PerVariable":
                    CmpEnDic.Add("DARUT", "Rut");                                CmpEnDic.Add("DADSTRAT", "DiasTrab");
                    CmpEnDic.Add("DAHRSEXT", "Horasextra");                      CmpEnDic.Add("DAHRSEX1", "hora100");
                    CmpEnDic.Add("DAHRSEX2", "HorasAtr");                        CmpEnDic.Add("DAHRSEX3", "HorasDgo");
                    CmpEnDic.Add("DAHRSEX4", "HorasExDgo");                      CmpEnDic.Add("DSUELDO", "Sueldo");
                    CmpEnDic.Add("DHORASE", "HEnormal");                         CmpEnDic.Add("DABONO1", "HE100"); 
                    CmpEnDic.Add("DAOTRO2", "HrsDgo");                           CmpEnDic.Add("DAOTRO3", "HrsExDgo"); 
                    CmpEnDic.Add("DGRATIF", "Gratif");                           CmpEnDic.Add("DABONOT", "Bonos");                            
                    CmpEnDic.Add("DAOTROT", "OtrosI");                           CmpEnDic.Add("DAOTRO5", "OtHdImp");
                    CmpEnDic.Add("DTOTBAS", "TotImpon");                         CmpEnDic.Add("DCOLACI", "Colacion");
                    CmpEnDic.Add("DFAMILI", "AsigFam");                          CmpEnDic.Add("DMOVILI", "Movilizacion"); 
                    CmpEnDic.Add("DAVACAC", "Vacaciones");                       CmpEnDic.Add("DAINDEM", "Indemn"); 
                    CmpEnDic.Add("DAOTRO4", "OtrosNoImp");                       CmpEnDic.Add("DTOTGAN", "TotalGan"); 
                    CmpEnDic.Add("DAFP", "Afp");                                 CmpEnDic.Add("DBONOS", "AfpAhorro");
                    CmpEnDic.Add("DAANTI5", "Apv");                              CmpEnDic.Add("DAOTROD2", "ScApTrab");
                    CmpEnDic.Add("DISAPRE", "Isapre");                           CmpEnDic.Add("DIMPTO", "ImptoUnico");
                    CmpEnDic.Add("DITRIBU", "GratiZona");                        CmpEnDic.Add("DAPREST", "Prestamos");
                    CmpEnDic.Add("DAMERCT", "Mercaderia");                       CmpEnDic.Add("DAOTROD5", "OtDescHd");
                    CmpEnDic.Add("DAOTROD4", "Hatraso");                         CmpEnDic.Add("DAANTIT", "Anticipos");
                    CmpEnDic.Add("DAPRES2", "TotDesc");                          CmpEnDic.Add("DOTNOIM", "Apago");
                    CmpEnDic.Add("DAMERC3", "ScApEmpl");                         CmpEnDic.Add("DAPRES1", "DepConv");
                    CmpEnDic.Add("DINVALI", "Sinvalidez");                       CmpEnDic.Add("DAMERC2", "Pactado");
                    CmpEnDic.Add("DAOTROD3", "ImponSc");                         CmpEnDic.Add("DTOTIMP", "TotTribu");
                    CmpEnDic.Add("DIMPINI", "ImponAfp");                         CmpEnDic.Add("DABONO4", "ImponLeySana");
                    CmpEnDic.Add("DFAMRET", "FamRet");                           CmpEnDic.Add("DADSTRA4", "DiasScHab");
                    CmpEnDic.Add("DADSTRA5", "DiasScDgo");  CmpEnDic.Add("DAOTRO1", "Desahucio");
                    break;
                case "DETALLECOMPRAS":
                    
                    CmpEnDic.Add("DCOTIP", "DetTipoSii");
                    CmpEnDic.Add("DCORUT", "DetRutPro");
                    CmpEnDic.Add("DCONUM", "DetNumero");
                    CmpEnDic.Add("DCOCTA", "DetCuenta");
                    CmpEnDic.Add("DCOCCO", "DetCc");
                    CmpEnDic.Add("DCONET", "DetNet");
                    CmpEnDic.Add("DCOEXE", "DetExe");
                    CmpEnDic.Add("DCOTOT", "DetTot");
                    CmpEnDic.Add("DCORUA", "DetRutRef");
                    CmpEnDic.Add("DCODOA", "DetDocRef");
                    CmpEnDic.Add("DCOFEC", "DetFechaEm");
                    break;
                case "CentroCosto":
                    CmpEnDic.Add("COSNOMB", "CcNombre");
                    CmpEnDic.Add("COSENCA", "CcEncargado");
                    CmpEnDic.Add("COSMAIL", "CcCorreo");
                    CmpEnDic.Add("COSCODI", "CcCodigo");
                    CmpEnDic.Add("COSDEBE", "CcFamCodigo");
                    break;
                case "Vacaciones":
                    CmpEnDic.Add("VCRUT", "VacRut");
                    CmpEnDic.Add("VCDESDE", "VacDesdeTr");
                    CmpEnDic.Add("VCDEVHAS", "VacHastaTr");
                    CmpEnDic.Add("VCDES01", "VacDesde");
                    CmpEnDic.Add("VCHAS01", "VacHasta");
                    CmpEnDic.Add("VCTOMAD", "VacDsHabiles");
                    CmpEnDic.Add("VCDSANT", "VacDsInhabiles");
                    break;
            }
            // Callers should expect an empty dictionary rather than null when Tabla is not listed.
            return CmpEnDic;
        }

        /// <summary>
        /// Runs the scalar query in Sb and returns its value as a double, or 0 when the result is
        /// null, empty or not numeric.
        /// </summary>
        public double DevTotDouble(StringBuilder Sb)
        {
            double Devuelve = 0;
            string Conv = "";
            if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
            {
               
                // The SQL Server branch opens ClassParametros.ConexionSqlServer, while the Access
                // branch below uses ConexionDefecto, so the two settings are read independently.
                SqlConnection cnn = new SqlConnection(ClassParametros.ConexionSqlServer);
                SqlCommand cmd = new SqlCommand(Sb.ToString(), cnn);
                cnn.Open();
                try
                {
                    // Going through a string lets DBNull and null become "", which TryParse then
                    // turns into 0 instead of throwing.
                    Conv = Convert.ToString(cmd.ExecuteScalar());
                }
                finally
                {
                    cnn.Close();
                }
            }
            else if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
            {
                OleDbConnection cnn = new OleDbConnection(ClassParametros.ConexionDefecto);
                OleDbCommand cmd = new OleDbCommand(Sb.ToString(), cnn);
                cnn.Open();
                try
                {
                    Conv = Convert.ToString(cmd.ExecuteScalar());
                }
                finally
                {
                    cnn.Close();
                }
            }
            // Both Convert.ToString and double.TryParse use the current culture, so the decimal
            // separator round-trips. Example: a SUM of 1234.5 becomes "1234.5" and parses back to
            // 1234.5, while an empty result stays 0.
            double.TryParse(Conv, out Devuelve);
            return Devuelve;
        }

        /// <summary>
        /// Same flow as DevTotDouble, returning a 64-bit integer. It also uses ConexionSqlServer
        /// for SQL Server and ConexionDefecto for Access, and lets query errors propagate.
        /// </summary>
        public Int64 DevTotInt64(StringBuilder Sb)
        {
            Int64 Devuelve = 0;
            string Conv = "";
            if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
            {
                SqlConnection cnn = new SqlConnection(ClassParametros.ConexionSqlServer);
                SqlCommand cmd = new SqlCommand(Sb.ToString(), cnn);
                cnn.Open();
                try
                {
                    Conv = Convert.ToString(cmd.ExecuteScalar());
                }
                finally
                {
                    cnn.Close();
                }
            }
            else if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
            {
                
                OleDbConnection cnn = new OleDbConnection(ClassParametros.ConexionDefecto);
                OleDbCommand cmd = new OleDbCommand(Sb.ToString(), cnn);
                cnn.Open();
                try
                {
                    Conv = Convert.ToString(cmd.ExecuteScalar());
                }
                finally
                {
                    cnn.Close();
                }
            }
            // The scalar's text must be a plain integer. A decimal result such as "100.00", or one
            // beyond the Int64 range, fails to parse and leaves Devuelve at 0.
            Int64.TryParse(Conv, out Devuelve);
            return Devuelve;
        }
    }
}
