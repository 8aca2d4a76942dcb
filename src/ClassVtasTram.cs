/*
 * Loads sales rows from a spreadsheet into the VtasProductosTram table, reads them back one at a
 * time or by filter, and builds monthly report DataSets from them. The private fields hold one
 * sale at a time. Werep turns the key fields into a where clause that ExisteRegistro, Elimina and
 * Recupera share through the Were field, and Graba inserts only when that key matches no row.
 * GrabaVentas walks the sheet, refilling the fields for each row and calling Graba. DsEstad and
 * DsIndices run their own queries and return per-product month totals and seven monthly
 * indicators.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Globalization;

namespace Indices_Selbero
{
    class ClassVtasTram
    {
        /// <summary>
        /// Each property reads and writes the matching private field. Setting VtEmpresa_ changes
        /// the value inserted and the company filter in DsEstad, but not the key built by Werep.
        /// </summary>
        public int VtEmpresa_ { get { return VtEmpresa; } set { VtEmpresa = value; } }
        public int VtCc_ { get { return VtCc; } set { VtCc = value; } }
        public DateTime VtFecha_ { get { return VtFecha; } set { VtFecha = value; } }
        public string VtTipoVta_ { get { return VtTipoVta; } set { VtTipoVta = value; } }
        public string VtTipoDoc_ { get { return VtTipoDoc; } set { VtTipoDoc = value; } }
        public int VtTipoDocSii_ { get { return VtTipoDocSii; } set { VtTipoDocSii = value; } }
        public long VtNroDoc_ { get { return VtNroDoc; } set { VtNroDoc = value; } }
        public string VtCodigo_ { get { return VtCodigo; } set { VtCodigo = value; } }
        public long VtCantidad_ { get { return VtCantidad; } set { VtCantidad = value; } }
        public double Vtprecio_ { get { return Vtprecio; } set { Vtprecio = value; } }
        public long VtTotal_ { get { return VtTotal; } set { VtTotal = value; } }
         
        
       
        /// <summary>
        /// One sale record. VtCc, VtTipoVta, VtTipoDoc, VtNroDoc and VtCodigo form the lookup key.
        /// VtFecha defaults to 1900-01-01, which DsEstad treats as no date.
        /// </summary>
        private int VtEmpresa = 0;
        private int VtCc = 0;
        private DateTime VtFecha = new DateTime(1900,1,1);
        private string VtTipoVta = "";
        private string VtTipoDoc = "";
        private int VtTipoDocSii = 0;
        private long VtNroDoc = 0;
        private string VtCodigo = "";
        private long VtCantidad = 0;
        private double Vtprecio = 0;
        private long VtTotal = 0;

        /// <summary>
        /// The table name is the enum member's name, so renaming that member changes every query in
        /// this class.
        /// </summary>
        private string Tabla = Tablas.VtasProductosTram .ToString(); 
        /// <summary>
        /// Holds the TipoGrabacion name chosen by ExisteRegistro or Elimina. Graba reads it to
        /// decide whether to write.
        /// </summary>
        private string InsUpd = "";
        /// <summary>
        /// Last where clause built by Werep. ExisteRegistro clears it on the insert path, so Graba
        /// passes an empty clause to SqlGraba for inserts.
        /// </summary>
        private string Were = "";

        /// <summary>
        /// Filled by the key-based Recupera and read by LlenaClase. Only its first row is used.
        /// </summary>
        private DataTable DtVta = new DataTable();
        private DataTable DtVtas = new DataTable();
        /// <summary>
        /// Passes the table name to ClassBaseDatos.ValidaBd on every construction, before any read
        /// or write.
        /// </summary>
        public ClassVtasTram()
        {
            ClassBaseDatos BD = new ClassBaseDatos();
            BD.ValidaBd(Tabla);
        }
        /// <summary>
        /// Returns true without writing when a row with the same key already exists. Only the
        /// insert path calls BD.Graba and returns its result. Two sheet rows with the same key
        /// therefore produce one stored row.
        /// </summary>
        public bool Graba()
        {
            bool Resp = true;
            // Must run first: it sets InsUpd and Were from the current field values.
            ExisteRegistro();
            ClassBaseDatos BD = new ClassBaseDatos();
            
            if (InsUpd == TipoGrabacion.INSERT.ToString())
            {
                StringBuilder SQLSt = new StringBuilder(BD.SqlGraba(Tabla, ISqlStr(Tabla),InsUpd,Were,false));
                Resp = BD.Graba(SQLSt.ToString());
            }
          
            return Resp;

        }
        /// <summary>
        /// Deletes by the key fields currently set. Werep also refreshes Were, which
        /// EliminaRegistro receives as the filter.
        /// </summary>
        public bool Elimina()
        {
            bool Resp = true;

            InsUpd = TipoGrabacion.DELETE.ToString();
            Werep();
            ClassBaseDatos BD = new ClassBaseDatos();
            Resp = BD.EliminaRegistro(Tabla,Were);
            return Resp;

        }
        /// <summary>
        /// Counts the rows matching the current key. No match sets INSERT and clears Were; any
        /// match sets UPDATE. The chosen mode is also returned.
        /// </summary>
        private string ExisteRegistro()
        {
            bool ExisteReg = false;
            ClassBaseDatos BD = new ClassBaseDatos();
            StringBuilder strsql = new StringBuilder("SELECT COUNT(*) FROM " + Tabla.ToString() + Werep() );
            ExisteReg = BD.ExisteRegistro(strsql.ToString());
            if (!ExisteReg)
            {
                InsUpd = TipoGrabacion.INSERT.ToString();
                Were = "";
            }
            else
            {
                InsUpd = TipoGrabacion.UPDATE.ToString();
            }
            return InsUpd;
        }
        /// <summary>
        /// The company comes from ClassParametros.RutCliente, not from the VtEmpresa field.
        /// VtFecha, VtTipoDocSii, quantity, price and total are not part of the key. Text parts go
        /// through SqlTexto; numbers are appended as they are.
        /// </summary>
        private string  Werep()
        {
            StringBuilder Wer = new StringBuilder(" where VtEmpresa=" + ClassParametros.RutCliente .ToString ());
            Wer.Append(" and VtCc=" + VtCc);
            Wer.Append(" and VtTipoVta='" + SqlTexto(VtTipoVta) + "'");
            Wer.Append(" and VtTipoDoc='" + SqlTexto(VtTipoDoc) + "'");
            Wer.Append(" and VtNroDoc=" + VtNroDoc);
            Wer.Append(" and VtCodigo='" + SqlTexto(VtCodigo) + "'");
           

            Were = Wer.ToString();
            return Were;

        }
        /// <summary>
        /// Builds an 11-by-3 array of column name, value text and a type tag. The tag comes from
        /// Sub.CampoTipo given the CLR type name, such as System.Int64. The order matches the field
        /// declarations. Values use each type's default ToString, so VtFecha and Vtprecio follow
        /// the current culture.
        /// </summary>
        private string[,] ISqlStr(string Cual)
        {
            string[,] Swhe = new string[1, 0];
            Subruti Sub = new Subruti();

            string[,] Sis = new string[11, 3] {
           {"VtEmpresa",VtEmpresa.ToString(),Sub.CampoTipo (VtEmpresa.GetType().ToString())},
           {"VtCc", VtCc.ToString(),Sub.CampoTipo (VtCc.GetType().ToString())},
           {"VtFecha", VtFecha.ToString(),Sub.CampoTipo (VtFecha.GetType().ToString())},
           {"VtTipoVta", VtTipoVta.ToString(),Sub.CampoTipo (VtTipoVta.GetType().ToString())},
           {"VtTipoDoc",VtTipoDoc.ToString(),Sub.CampoTipo (VtTipoDoc.GetType().ToString())},
           {"VtTipoDocSii",VtTipoDocSii.ToString(),Sub.CampoTipo (VtTipoDocSii.GetType().ToString())},
           {"VtNroDoc", VtNroDoc.ToString(),Sub.CampoTipo (VtNroDoc.GetType().ToString())},
           {"VtCodigo", VtCodigo.ToString(),Sub.CampoTipo (VtCodigo.GetType().ToString())},
           {"VtCantidad", VtCantidad.ToString(),Sub.CampoTipo (VtCantidad.GetType().ToString())},
           {"Vtprecio", Vtprecio.ToString(),Sub.CampoTipo (Vtprecio.GetType().ToString())},
           {"VtTotal",VtTotal.ToString(),Sub.CampoTipo (VtTotal.GetType().ToString())}
            
           };



            Swhe = Sis;

            return Swhe;

        }
        /// <summary>
        /// Zeroes the three amounts first, so an empty DtVta leaves them at 0 instead of keeping a
        /// previous record's values.
        /// </summary>
        private void LlenaClase()
        {
            VtCantidad = 0;
            Vtprecio = 0;
            VtTotal = 0;
   
            DataTable Dt = DtVta;

            if (Dt.Rows.Count > 0)
            {
                // Failed parses leave 0, because TryParse writes the default value on failure.
                long .TryParse(Dt.Rows[0]["VtCantidad"].ToString(), out VtCantidad);
                double .TryParse(Dt.Rows[0]["Vtprecio"].ToString(), out Vtprecio);
                long .TryParse(Dt.Rows[0]["VtTotal"].ToString(), out VtTotal);

            }




        }

        /// <summary>
        /// The key fields must be set before the call. The matching row's quantity, price and total
        /// then replace the current ones.
        /// </summary>
        public void Recupera()
        {
            ClassBaseDatos cDatos = new ClassBaseDatos();

            StringBuilder consulta = new StringBuilder(" Select * from " + Tabla + Werep());

            DtVta = new DataTable();
            DtVta = cDatos.TablaConFiltro(consulta, "");

            LlenaClase();

        }
        /// <summary>
        /// Filtro positions: 0 sale type (optional), 1 cost centre (used only when CcTodos is
        /// false), 2 product code (always), 3 year (always), 4 month (optional). Empty means the
        /// position is blank after Trim.
        /// </summary>
        public DataTable  Recupera(bool CcTodos, string[] Filtro)
        {
            ClassBaseDatos cDatos = new ClassBaseDatos();

            StringBuilder consulta = new StringBuilder(" Select * from " + Tabla + " where");


            // A year that is not an integer becomes "= NULL", which matches no row under SQL
            // comparison rules. The result is then an empty table.
            consulta.Append(" year(VtFecha) =" + SqlNumero(Filtro[3]));
            if (Filtro[4].Trim().Length > 0)
            {
                consulta.Append(" and month(VtFecha) =" + SqlNumero(Filtro[4]));
            }
            if (CcTodos == false)
            {
                consulta.Append(" and VtCc=" + SqlNumero(Filtro[1]));
            }
            if (Filtro[0].Trim().Length > 0)
            {
                consulta.Append(" and VtTipoVta='" + SqlTexto(Filtro[0]) + "'");
            }
            consulta.Append(" and VtCodigo='" + SqlTexto(Filtro[2]) + "'");

            // Rows come back in date order. No company filter is applied here.
            consulta.Append(" ORDER BY VtFecha ASC");


            return cDatos.TablaConFiltro(consulta, "");

        }
        /// <summary>
        /// Reads the first sheet named in the workbook structure, so the file needs at least one
        /// sheet. The columns FECHA, PRODUCTO, TOTAL, CANTIDAD, TIPO, TIPODOC, NRODOC and PRECIO
        /// must exist. Only the last row's Graba result is returned; an empty sheet returns true.
        /// </summary>
        public bool GrabaVentas(string Archivo, string Cc,bool Limpia)
        {

            
            bool Resu = true;
            Subruti Funciones = new Subruti();
            FileInfo thisFileInfo = new FileInfo(Archivo);
            DataTable StruExcel = Funciones.RecuperaEstruExcel(Archivo);
            DataTable DtHoja = Funciones.RecuperaHojaExcel(Archivo, StruExcel.Rows[0]["TABLE_NAME"].ToString());
            
            // VtEmpresa and VtCc stay fixed for every row of the file. Convert.ToInt32 throws if
            // Cc is not an integer.
            VtEmpresa = ClassParametros.RutCliente;
            VtCc = Convert.ToInt32(Cc);
            // Clearing removes every stored row of this client's cost centre, whatever its date,
            // before the new rows are inserted.
            if (Limpia)
            {
                ClassBaseDatos cDatos = new ClassBaseDatos();
                cDatos.Graba("delete from " + Tabla + " where VtEmpresa=" + VtEmpresa + " and VtCc=" + VtCc);
                

            }
            // Each pass overwrites all record fields before Graba. VtTipoDocSii is not read from
            // the sheet and keeps its previous value.
            for (int i = 0; i < DtHoja.Rows.Count; i++)
            {
                VtFecha = new System.DateTime(1900, 1, 1);
                DateTime.TryParse(DtHoja.Rows[i]["FECHA"].ToString(), out VtFecha);
                VtCodigo = DtHoja.Rows[i]["PRODUCTO"].ToString();
                long.TryParse(DtHoja.Rows[i]["TOTAL"].ToString(), out VtTotal);
                long.TryParse(DtHoja.Rows[i]["CANTIDAD"].ToString(), out VtCantidad);
                // TIPO is trimmed because DsEstad compares it against exact words.
                VtTipoVta = DtHoja.Rows[i]["TIPO"].ToString().Trim();
                VtTipoDoc = DtHoja.Rows[i]["TIPODOC"].ToString();
                long.TryParse(DtHoja.Rows[i]["NRODOC"].ToString(), out VtNroDoc);
                double.TryParse(DtHoja.Rows[i]["PRECIO"].ToString(), out Vtprecio);
                // For that document type with no number, the number is built by concatenating
                // Funciones.mesp of the year, month and day and converting the text to a long. The
                // key then varies by date.
                if (VtTipoDoc =="ACERTO DEL DEPOSITO"  && VtNroDoc==0)
                {
                    VtNroDoc = Convert.ToInt64 ( Funciones.mesp(VtFecha.Year) + Funciones.mesp(VtFecha.Month) + Funciones.mesp(VtFecha.Day));
                }
                Resu = Graba();
             
            }




            return Resu;
        }
       /// <summary>
       /// Filters on the VtEmpresa field, not on ClassParametros.RutCliente, so that field must be
       /// set first. Returns four tables: VentasPorMes, VentasPorDoc, Productos and Ajustes.
       /// </summary>
       public DataSet  DsEstad(bool TodoCc,string Cc,string Año)
        {
            Subruti Funciones = new Subruti();
            DataSet DsTramoDatos = new DataSet();
            ClassBaseDatos cDatos = new ClassBaseDatos();
          

            // Layout: Codigo, Desc, twelve amount columns named Mes plus mesp(i), Total, twelve
            // quantity columns MesC plus mesp(i), Totalc.
            DataTable DtMatPosicionMeses = new DataTable ();

            DtMatPosicionMeses.Columns.Add("Codigo", typeof(long));
            DtMatPosicionMeses.Columns.Add("Desc", typeof(String));
            for (int i = 1; i <=12; i++)
            {
                DtMatPosicionMeses.Columns.Add("Mes" + Funciones.mesp(i), typeof(long));
            }
            DtMatPosicionMeses.Columns.Add("Total", typeof(long));
            for (int i = 1; i <= 12; i++)
            {
                DtMatPosicionMeses.Columns.Add("MesC" + Funciones.mesp(i), typeof(long));
            }
            DtMatPosicionMeses.Columns.Add("Totalc", typeof(long));


            // Clone copies only the columns, giving the adjustments table the same layout with no
            // rows.
            DataTable DtMatPosicionMesesAj = DtMatPosicionMeses.Clone();
            DateTime FechaVta = new DateTime(1900, 01, 1);
            DataRow dr;
            DataRow[] drp;
            // Both arrays have 13 slots so a month number 1 to 12 indexes them directly; slot 0
            // stays zero.
            long[] MesMatriz = new long[13];
            long[] MesMatrizc = new long[13];



            StringBuilder consulta = new StringBuilder(" select * from " + Tabla + " where VtEmpresa=" + VtEmpresa);
            consulta.Append(" and year(VtFecha)=" + SqlNumero(Año));
                if (TodoCc == false)
            {
                consulta.Append(" and VtCc=" + SqlNumero(Cc));
            }
            // One fixed product code is left out of the statistics.
            consulta.Append(" and VtCodigo<>'35999900'");

            DataTable DtMatPosicion = cDatos.TablaConFiltro(consulta, "");
            for (int r = 0; r < DtMatPosicion.Rows.Count; r++)
            {
                FechaVta = new System.DateTime(1900, 1, 1);
                DateTime.TryParse(DtMatPosicion.Rows[r]["VtFecha"].ToString(), out FechaVta);
                // Rows whose parsed date falls in year 1900 are skipped.
                if (FechaVta.Year != 1900)
                {
                    // Fresh arrays per row: MesMatrizc carries this row's total into the add
                    // below.
                    MesMatriz = new long[13];
                    MesMatrizc = new long[13];
                    long.TryParse(DtMatPosicion.Rows[r]["VtTotal"].ToString(), out MesMatrizc[FechaVta.Month]);
                    

                    // Only VENDAS and AJUSTES rows are counted, each into its own table. Any other
                    // type is ignored.
                    switch (DtMatPosicion.Rows[r]["VtTipoVta"].ToString().Trim()  )
                    {
                        case "VENDAS":
                            // Venta
                            drp = DtMatPosicionMeses.Select("Codigo=" + DtMatPosicion.Rows[r]["VtCodigo"].ToString());
                            if (drp.Length > 0)
                            {

                                // An empty month cell gives "" and so 0, so the first sale in a
                                // month starts from zero. Example: March totals 500 then 300 give
                                // 800 in the March amount column. Quantities 2 then 1 give 3 in
                                // the March quantity column.
                                long.TryParse(drp[0]["Mes" + Funciones.mesp(FechaVta.Month)].ToString(), out MesMatriz[FechaVta.Month]);
                                drp[0]["Mes" + Funciones.mesp(FechaVta.Month)] = MesMatriz[FechaVta.Month] + MesMatrizc[FechaVta.Month];
                                // Both slots are reset so the same slots can hold the quantity sum
                                // next.
                                MesMatriz[FechaVta.Month] = 0;
                                MesMatrizc[FechaVta.Month] = 0;
                                long.TryParse(DtMatPosicion.Rows[r]["VtCantidad"].ToString(), out MesMatrizc[FechaVta.Month]);
                                long.TryParse(drp[0]["MesC" + Funciones.mesp(FechaVta.Month)].ToString(), out MesMatriz[FechaVta.Month]);
                                drp[0]["MesC" + Funciones.mesp(FechaVta.Month)] = MesMatriz[FechaVta.Month] + MesMatrizc[FechaVta.Month];
                            }
                            else
                            {
                                // No Existe producto en base de meses
                                dr = DtMatPosicionMeses.NewRow();
                                dr["Codigo"] = Convert.ToInt64(DtMatPosicion.Rows[r]["VtCodigo"].ToString ());
                                // A new row fills only this month. Other month cells stay empty
                                // until a later row adds to them.
                                dr["Mes" + Funciones.mesp(FechaVta.Month)] = MesMatrizc[FechaVta.Month];
                                MesMatrizc[FechaVta.Month] = 0;
                                long.TryParse(DtMatPosicion.Rows[r]["VtCantidad"].ToString(), out MesMatrizc[FechaVta.Month]);
                                dr["MesC" + Funciones.mesp(FechaVta.Month)] = MesMatrizc[FechaVta.Month];
                                DtMatPosicionMeses.Rows.Add(dr);

                            }
                            break;

                          case "AJUSTES" :
                            // Ajuste

                            drp = DtMatPosicionMesesAj.Select("Codigo=" + DtMatPosicion.Rows[r]["VtCodigo"].ToString());
                            if (drp.Length > 0)
                            {

                                long.TryParse(drp[0]["Mes" + Funciones.mesp(FechaVta.Month)].ToString(), out MesMatriz[FechaVta.Month]);
                                drp[0]["Mes" + Funciones.mesp(FechaVta.Month)] = MesMatriz[FechaVta.Month] + MesMatrizc[FechaVta.Month];
                                MesMatriz[FechaVta.Month] = 0;
                                MesMatrizc[FechaVta.Month] = 0;
                                long.TryParse(DtMatPosicion.Rows[r]["VtCantidad"].ToString(), out MesMatrizc[FechaVta.Month]);
                                long.TryParse(drp[0]["MesC" + Funciones.mesp(FechaVta.Month)].ToString(), out MesMatriz[FechaVta.Month]);
                                drp[0]["MesC" + Funciones.mesp(FechaVta.Month)] = MesMatriz[FechaVta.Month] + MesMatrizc[FechaVta.Month];
                            }
                            else
                            {
                                // No Existe producto en base de meses
                                dr = DtMatPosicionMesesAj.NewRow();
                                dr["Codigo"] = Convert.ToInt64(DtMatPosicion.Rows[r]["VtCodigo"].ToString());
                                dr["Mes" + Funciones.mesp(FechaVta.Month)] = MesMatrizc[FechaVta.Month];
                                MesMatrizc[FechaVta.Month] = 0;
                                long.TryParse(DtMatPosicion.Rows[r]["VtCantidad"].ToString(), out MesMatrizc[FechaVta.Month]);
                                dr["MesC" + Funciones.mesp(FechaVta.Month)] = MesMatrizc[FechaVta.Month];
                                DtMatPosicionMesesAj.Rows.Add(dr);

                            }
                           
                            break;

                       
                    }


                }
            }
               // Loads the product list once and looks up each product description by code as
               // text.
               ClassProdTram   cProd = new ClassProdTram ();
               cProd.Recuperatabla();
               for (int r = 0; r < DtMatPosicionMeses.Rows.Count; r++)
            {
                drp = cProd.DtProds_.Select("ProdCodigo='" + DtMatPosicionMeses.Rows[r]["Codigo"].ToString().Trim() + "'");
                if (drp.Length > 0)
                {
                    DtMatPosicionMeses.Rows[r]["Desc"] = drp[0]["ProdDescrip"].ToString().Trim();

                }
              

                // Rebuilds the arrays from the row's cells; empty cells parse as 0. Total and
                // Totalc then come from Funciones.Totmatriz over the amount and quantity arrays.
                MesMatriz = new long[13];
                MesMatrizc = new long[13];

                for (int z = 1; z <= 12; z++)
                {
                    long.TryParse(DtMatPosicionMeses.Rows[r]["Mes" + Funciones.mesp(z)].ToString(), out MesMatriz[z]);
                    long.TryParse(DtMatPosicionMeses.Rows[r]["MesC" + Funciones.mesp(z)].ToString(), out MesMatrizc[z]);


                }

                DtMatPosicionMeses.Rows[r]["Total"] = Funciones .Totmatriz(MesMatriz);
                DtMatPosicionMeses.Rows[r]["Totalc"] = Funciones.Totmatriz(MesMatrizc);


            }
            for (int r = 0; r < DtMatPosicionMesesAj.Rows.Count; r++)
            {
                drp = cProd.DtProds_.Select("ProdCodigo='" + DtMatPosicionMesesAj.Rows[r]["Codigo"].ToString().Trim() + "'");
                if (drp.Length > 0)
                {
                    DtMatPosicionMesesAj.Rows[r]["Desc"] = drp[0]["ProdDescrip"].ToString().Trim();

                }
                

                MesMatriz = new long[13];
                MesMatrizc = new long[13];

                for (int z = 1; z <= 12; z++)
                {
                    long.TryParse(DtMatPosicionMesesAj.Rows[r]["Mes" + Funciones.mesp(z)].ToString(), out MesMatriz[z]);
                    long.TryParse(DtMatPosicionMesesAj.Rows[r]["MesC" + Funciones.mesp(z)].ToString(), out MesMatrizc[z]);


                }

                DtMatPosicionMesesAj.Rows[r]["Total"] = Funciones.Totmatriz(MesMatriz);
                DtMatPosicionMesesAj.Rows[r]["Totalc"] = Funciones.Totmatriz(MesMatrizc);


            }
            // Copied because a DataTable can belong to only one DataSet, and cProd's table stays
            // attached to cProd.
            DataTable DtPro = cProd.DtProds_.Copy();


            DtMatPosicionMeses.TableName = "VentasPorMes";
            DtMatPosicion.TableName = "VentasPorDoc";
            DtPro.TableName = "Productos";
            DsTramoDatos.Tables.Add(DtMatPosicionMeses);
            DsTramoDatos.Tables.Add(DtMatPosicion);
            DsTramoDatos.Tables.Add(DtPro);

            DtMatPosicionMesesAj.TableName = "Ajustes";
            DsTramoDatos.Tables.Add(DtMatPosicionMesesAj);


            return DsTramoDatos;


        }
 /// <summary>
 /// Filtro uses the same positions as Recupera. The month position is not read here: all twelve
 /// months are always computed, one pass each. Seven indicator rows are identified by cor 1 to 7.
 /// </summary>
 public DataSet  DsIndices(bool CcTodos, string[] Filtro)
        {
            ClassBaseDatos cDatos = new ClassBaseDatos();
            

             DataTable DtIndice  = new DataTable ();

            Subruti Funciones = new Subruti();



            double[] Valores = new double[5];
            DataSet DsTramosI = new DataSet();

            // Month columns hold doubles so the averages can keep decimals.
            DataTable DtIndi = new DataTable();
            DtIndi.Columns.Add("cor", typeof(int));
            DtIndi.Columns.Add("Des", typeof(string));
            for (int i = 1; i <= 12; i++)
            {
                DtIndi.Columns.Add("Mes" + Funciones.mesp(i), typeof(double));
            }
            DtIndi.Columns.Add("Total", typeof(long));
            for (int i = 1; i <= 12; i++)
            {
                DtIndi.Columns.Add("MesC" + Funciones.mesp(i), typeof(string));
            }


            DataRow dr;
            dr = DtIndi.NewRow();
            dr["cor"] = 1;
            dr["Des"] = "Ventas";
            DtIndi.Rows.Add(dr);
            dr = DtIndi.NewRow();
            dr["cor"] = 2;
            dr["Des"] = "Cantidad documentos";
            DtIndi.Rows.Add(dr);
            dr = DtIndi.NewRow();
            dr["cor"] = 3;
            dr["Des"] = "Valor promedio por documento";
            DtIndi.Rows.Add(dr);
            dr = DtIndi.NewRow();
            dr["cor"] = 4;
            dr["Des"] = "Mayor venta Por articulo";
            DtIndi.Rows.Add(dr);
            dr = DtIndi.NewRow();
            dr["cor"] = 5;
            dr["Des"] = "Menor venta por articulo";
            DtIndi.Rows.Add(dr);
            dr = DtIndi.NewRow();
            dr["cor"] = 6;
            dr["Des"] = "Cantidad articulos";
            DtIndi.Rows.Add(dr);
            dr = DtIndi.NewRow();
            dr["cor"] = 7;
            dr["Des"] = "precio promedio articulos";
            DtIndi.Rows.Add(dr);
            StringBuilder SelCli = new StringBuilder();
            StringBuilder Wher;


            Wher = new StringBuilder(" where");
            Wher.Append(" year(VtFecha) =" + SqlNumero(Filtro[3]));
            
           
            if (Filtro[4].Trim().Length > 0)
            {
                Wher.Append(" and month(VtFecha) =" + SqlNumero(Filtro[4]));
            }
            if (CcTodos == false)
            {
                Wher.Append(" and VtCc=" + SqlNumero(Filtro[1]));
            }
            if (Filtro[0].Trim().Length > 0)
            {
                Wher.Append(" and VtTipoVta='" + SqlTexto(Filtro[0]) + "'");
            }
            Wher.Append(" and VtCodigo<>'35999900'");

            // Each month rebuilds its where clause with month(VtFecha) fixed to i, replacing the
            // clause built above.
            for (int i = 1; i <= 12; i++)
            {

                Wher = new StringBuilder(" where");
                Wher.Append(" year(VtFecha) =" + SqlNumero(Filtro[3]));
                
              
                Wher.Append(" and month(VtFecha) =" + i);
               

                if (CcTodos == false)
                {
                    Wher.Append(" and VtCc=" + SqlNumero(Filtro[1]));
                }
                if (Filtro[0].Trim().Length > 0)
                {
                    Wher.Append(" and VtTipoVta='" + SqlTexto(Filtro[0]) + "'");
                }
                Wher.Append(" and VtCodigo<>'35999900'");


                SelCli = new StringBuilder(" Select sum(VtTotal) as  Venta from " + Tabla.ToString() +Wher.ToString());





                // A sum aggregate without group by always returns one row. An empty month gives a
                // null sum, which parses as 0.
                DtIndice = cDatos.TablaConFiltro(SelCli, "");
                if (DtIndi.Rows.Count > 0)
                {
                    Valores[0] = 0;
                    double .TryParse(DtIndice.Rows[0]["Venta"].ToString(), out Valores[0]);
                    DtIndi.Rows[0]["Mes" + Funciones.mesp(i)] = Valores[0];

                }

                // One query supplies sales (cor 1), quantity (cor 6), largest row total (cor 4)
                // and smallest row total (cor 5).
                SelCli = new StringBuilder(" Select sum(VtTotal) as  Venta,min(VtTotal) as Minimo,max(VtTotal) as Maximo,avg(VtTotal) as Promedio,");
                SelCli.Append(" sum(VtCantidad) as Cantidad from " + Tabla.ToString() +Wher.ToString());

                DtIndice = cDatos.TablaConFiltro(SelCli, "");
                if (DtIndi.Rows.Count > 0)
                {
                    Valores[0] = 0;
                    double.TryParse(DtIndice.Rows[0]["Venta"].ToString(), out Valores[0]);
                    DataRow[] dr1 = DtIndi.Select("cor=1");
                    if (dr1.Length > 0)
                    {
                        dr1[0]["Mes" + Funciones.mesp(i)] = Valores[0];
                    }

                    // cor 1 is the first row added, so this writes the same cell as the Select
                    // above.
                    DtIndi.Rows[0]["Mes" + Funciones.mesp(i)] = Valores[0];
                    Valores[0] = 0;
                    double.TryParse(DtIndice.Rows[0]["Cantidad"].ToString(), out Valores[0]);
                    DataRow[] dr2 = DtIndi.Select("cor=6");
                    if (dr2.Length > 0)
                    {
                        dr2[0]["Mes" + Funciones.mesp(i)] = Valores[0];
                    }
                    Valores[0] = 0;
                    double.TryParse(DtIndice.Rows[0]["Maximo"].ToString(), out Valores[0]);
                    DataRow[] dr3 = DtIndi.Select("cor=4");
                    if (dr3.Length > 0)
                    {
                        dr3[0]["Mes" + Funciones.mesp(i)] = Valores[0];
                    }
                    Valores[0] = 0;
                    double.TryParse(DtIndice.Rows[0]["Minimo"].ToString(), out Valores[0]);
                    DataRow[] dr4 = DtIndi.Select("cor=5");
                    if (dr4.Length > 0)
                    {
                        dr4[0]["Mes" + Funciones.mesp(i)] = Valores[0];
                    }

                    Valores[0] = 0;
                    Valores[2] = 0;
                    double.TryParse(DtIndice.Rows[0]["Cantidad"].ToString(), out Valores[0]);
                    double.TryParse(DtIndice.Rows[0]["Venta"].ToString(), out Valores[1]);
                    // Average price per unit is sales divided by quantity, rounded to two places.
                    // Example: 1500 over 4 units gives 375. It stays 0 when either value is 0.
                    if (Valores[0] > 0 && Valores[1] > 0)
                    {
                        Valores[2] = Math.Round(Valores[1] / Valores[0], 2);

                    }

                    DataRow[] dr7 = DtIndi.Select("cor=7");
                    if (dr7.Length > 0)
                    {
                        dr7[0]["Mes" + Funciones.mesp(i)] = Valores[2];
                    }




                }
                  // Grouping by document number returns one row per distinct number, so the row
                  // count is the document count for cor 2.
                  SelCli = new StringBuilder(" Select sum(VtTotal) as  Venta from " + Tabla.ToString() + Wher.ToString () + " group by VtNroDoc");
                  DtIndice = cDatos.TablaConFiltro(SelCli, "");
                  Valores[0] = 0;
                  Valores[1] = 0;
                  double.TryParse(DtIndice.Rows.Count.ToString(), out Valores[0]);

                  DataRow[] dr5 = DtIndi.Select("cor=2");
                  if (dr5.Length > 0)
                  {
                      dr5[0]["Mes" + Funciones.mesp(i)] = Valores[0];
                  }



                  // Average per document is the month's sales from row 0 divided by the document
                  // count. Example: 1500 over 3 documents gives 500. When either value is 0, cor 3
                  // is left empty rather than set to 0.
                  double.TryParse(DtIndi.Rows[0]["Mes" + Funciones.mesp(i)].ToString(), out Valores[1]);
                  if (Valores[0] > 0 && Valores[1] > 0)
                  {
                      Valores[2] = Math.Round(Valores[1] / Valores[0], 2);
                      DataRow[] dr6 = DtIndi.Select("cor=3");
                      if (dr6.Length > 0)
                      {
                          dr6[0]["Mes" + Funciones.mesp(i)] = Valores[2];
                      }
                  }

                



            }

            DtIndi.TableName = "Indices";
            DsTramosI.Tables.Add(DtIndi);
            return DsTramosI;
          
           
        }
        /// <summary>
        /// Doubles each single quote so the value stays inside its SQL string literal. For example,
        /// D'X becomes D''X. Null becomes empty text.
        /// </summary>
        private static string SqlTexto(string Valor)
        {
            return Valor == null ? "" : Valor.Replace("'", "''");
        }
        /// <summary>
        /// Accepts only an integer under invariant culture; surrounding spaces and a sign are
        /// allowed. Example: " 12 " gives "12", and "1a" gives the literal NULL.
        /// </summary>
        private static string SqlNumero(string Valor)
        {
            long Numero;
            return long.TryParse(Valor, NumberStyles.Integer, CultureInfo.InvariantCulture, out Numero)
                ? Numero.ToString(CultureInfo.InvariantCulture)
                : "NULL";
        }
    
    }
}
