/*
 * Holds one row of the table named by Tablas.StockTram in private fields and moves it to and from
 * the database through ClassBaseDatos. The row's key is ProdEmpresa, ProdCodigo, ProdCc, ProdMes
 * and ProdAño. Werep builds the where clause from those fields and stores it in the shared Were
 * field. ExisteRegistro then sets the shared InsUpd to INSERT or UPDATE, and Graba passes both on
 * to SqlGraba. GrabaDeExcel loops over a spreadsheet's rows. For each one it loads the stored row,
 * overlays the sheet's stock, cost and description, and saves it.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace Indices_Selbero
{
    /// <summary>
    /// Callers set the key through the properties before calling Recupera, Graba or Elimina,
    /// because every statement is built from the current field values.
    /// </summary>
    class ClassStockTram
    {
        #region Propiedades

        /// <summary>
        /// ProdEmpresa, ProdCc, ProdMes and ProdAño appear in every where clause Werep builds;
        /// ProdCodigo is added only when Werep's argument is true.
        /// </summary>
        private int ProdEmpresa = 0;
        private int ProdCc = 0;
        private string ProdCodigo = "";
        private string ProdDescrip = "";
        private int ProdMes = 0;
        private int ProdAño = 0;
        /// <summary>
        /// These three are the only fields LlenaClase loads; the key fields and ProdDescrip keep
        /// whatever the caller set.
        /// </summary>
        private Double ProdPrecioVta = 0;
        private Double ProdPrecioCosto = 0;
        private Int64 ProdStock = 0;

        string Tabla = Tablas.StockTram.ToString();
        /// <summary>
        /// InsUpd and Were carry state between calls: Werep writes Were, ExisteRegistro writes
        /// InsUpd and may clear Were, and Graba reads both.
        /// </summary>
        string InsUpd = "";
        string Were = "";

        /// <summary>
        /// DtProd receives Recupera's full-key query; DtProds receives Recuperatabla's list without
        /// the code filter.
        /// </summary>
        private DataTable DtProd = new DataTable();
        private DataTable DtProds = new DataTable();

        DataSet DsEstad = new DataSet();
        #endregion

        #region Constructor
        public ClassStockTram()
        {
            ClassBaseDatos oClaseBd = new ClassBaseDatos();

            // Every new instance passes the table name to ClassBaseDatos.ValidaBd before any other
            // method can run.
            oClaseBd.ValidaBd(Tabla);
        }
        #endregion

        #region Metodos

        #region Elimina
        public bool Elimina()
        {
            bool IsResult = true;
            InsUpd = TipoGrabacion.DELETE.ToString();
            // Refreshes Were with the full key, code included, so only rows matching all five key
            // fields are targeted.
            Werep(true);
            ClassBaseDatos oClaseBaseDatos = new ClassBaseDatos();
            IsResult = oClaseBaseDatos.EliminaRegistro(Tabla, Were);

            return IsResult;
        }
        #endregion

        #region ExisteRegistro(Que se modifica...)

        string ExisteRegistro()
        {
            bool IsResult = false;
            ClassBaseDatos Rs = new ClassBaseDatos();

            // Werep(true) runs while the text is built, so Were holds the full key afterwards.
            StringBuilder Sql = new StringBuilder("SELECT COUNT(*) FROM " + Tabla.ToString() + Werep(true));
            IsResult = Rs.ExisteRegistro(Sql.ToString());
            if (!IsResult)
            {
                InsUpd = TipoGrabacion.INSERT.ToString();
                // For INSERT, Were is cleared so SqlGraba gets an empty condition; for UPDATE it
                // keeps the key built above.
                Were = "";
            }
            else
            {
                InsUpd = TipoGrabacion.UPDATE.ToString();
            }
            return InsUpd;
        }
        #endregion

        #region Werep(ProdEmpresa,ProdCodigo)
        string Werep(bool Codigo)
        {
            // With ProdEmpresa=1, ProdCodigo A'B, ProdCc=2, ProdMes=3, ProdAño=7 this yields "
            // where ProdEmpresa=1 and ProdCodigo='A''B' and ProdCc=2 and ProdMes=3 and ProdAño=7";
            // with false the code clause is left out.
            StringBuilder WereEmpresa = new StringBuilder(" where ProdEmpresa=" + ProdEmpresa);
            if (Codigo)
            {
                WereEmpresa.Append(" and ProdCodigo='" + (ProdCodigo ?? "").Replace("'", "''") + "'");
            }
            WereEmpresa.Append(" and ProdCc=" + ProdCc + " and ProdMes=" + ProdMes + " and ProdAño=" + ProdAño);
            return Were = WereEmpresa.ToString();
        }
        #endregion

        #region Graba()
        public bool Graba()
        {
            bool IsResult = true;

            // The return value is ignored: SqlGraba below relies on the InsUpd and Were fields
            // this call leaves behind, so it must run first.
            ExisteRegistro();

            ClassBaseDatos oClaseBaseDatos = new ClassBaseDatos();
            StringBuilder Sql = new StringBuilder(oClaseBaseDatos.SqlGraba(Tabla, ISqlStr(Tabla), InsUpd, Were, false));
            IsResult = oClaseBaseDatos.Graba(Sql.ToString());
            return IsResult;
        }
        #endregion

        private string[,] ISqlStr(string Cual)
        {
            string[,] SqlStr = new string[1, 0];
            Subruti oSub = new Subruti();

            // Each row is column name, value as text, and CampoTipo's tag for the field's type
            // name. ProdCodigo uses typeof(string) so its type is found even when the code is
            // null.
            SqlStr = new string[9, 3] {
           {"ProdEmpresa", ""+ProdEmpresa ,oSub.CampoTipo(ProdEmpresa.GetType().ToString() )},
           {"ProdCc", ""+ProdCc,oSub.CampoTipo(ProdCc.GetType().ToString() )},
           {"ProdCodigo", ""+ProdCodigo,oSub.CampoTipo(typeof(string).ToString() )},
           {"ProdDescrip", ""+ProdDescrip,oSub.CampoTipo(ProdDescrip.GetType().ToString() )},
           {"ProdMes", ""+ProdMes,oSub.CampoTipo(ProdMes.GetType().ToString() )},
           {"ProdAño", ""+ProdAño,oSub.CampoTipo(ProdAño.GetType().ToString() )},
           {"ProdPrecioVta", ""+ProdPrecioVta,oSub.CampoTipo(ProdPrecioVta.GetType().ToString() )},
           {"ProdPrecioCosto", ""+ProdPrecioCosto,oSub.CampoTipo(ProdPrecioCosto.GetType().ToString() )},
           {"ProdStock", ""+ProdStock,oSub.CampoTipo(ProdStock.GetType().ToString() )}
        };

            return SqlStr;
        }

        #region LlenaClase
        private void LlenaClase()
        {
            // Zeroing first means a missing row leaves 0 rather than the previous product's
            // values.
            ProdPrecioVta = 0;
            ProdPrecioCosto = 0;
            ProdStock = 0;
            DataTable Dt = DtProd;
            if (Dt.Rows.Count > 0)
            {
                // Only the first row is read; TryParse stores 0 when the cell's text is not a
                // number.
                Double.TryParse(Dt.Rows[0]["ProdPrecioVta"].ToString(), out ProdPrecioVta);
                Double.TryParse(Dt.Rows[0]["ProdPrecioCosto"].ToString(), out ProdPrecioCosto);
                Int64.TryParse(Dt.Rows[0]["ProdStock"].ToString() , out ProdStock);
            }
        }
        #endregion

        #region Recupera()
        public void Recupera()
        {
            ClassBaseDatos oClaseBaseDatos = new ClassBaseDatos();

            // The full key is used, and LlenaClase then reads the first row of whatever comes
            // back.
            StringBuilder SqlSt0 = new StringBuilder(" Select * from " + Tabla + Werep(true));
            DtProd = new DataTable();
            DtProd = oClaseBaseDatos.TablaConFiltro(SqlSt0, "");
            LlenaClase();

        }
        #endregion

        #region Recuperatabla()
        public void Recuperatabla()
        {
            ClassBaseDatos oClaseBaseDatos = new ClassBaseDatos();

            // Werep(false) drops ProdCodigo, so every code for the current ProdEmpresa, ProdCc,
            // ProdMes and ProdAño is returned, sorted by code; Were is left holding this shorter
            // clause.
            StringBuilder SqlSt0 = new StringBuilder(" Select * from " + Tabla + Werep(false) + " order by ProdCodigo");
            DtProds = new DataTable();
            DtProds = oClaseBaseDatos.TablaConFiltro(SqlSt0, "");

        }
        #endregion

        #region GrabaDeExcel(Productos)

        /// <summary>
        /// Productos is handed to Subruti to read the workbook. ProdEmpresa, ProdCc, ProdMes and
        /// ProdAño must be set beforehand, because every sheet row is saved under them.
        /// </summary>
        public bool GrabaDeExcel(String  Productos)
        {
            bool IsResult = true; ;
            double[] Valores = new double[2];
            long[] IsNros = new Int64[3];
            Subruti oSub = new Subruti();
         
            DataTable DtEstruc = new DataTable();
            DtEstruc = oSub.RecuperaEstruExcel(Productos);

            DataTable Dts = new DataTable();
            // The sheet read is the TABLE_NAME of the first structure row; if the structure table
            // is empty, Rows[0] throws.
            Dts = oSub.RecuperaHojaExcel(Productos, DtEstruc.Rows[0]["TABLE_NAME"].ToString());

           
            for (int i = 0; i < Dts.Rows.Count; i++)
            {
                // The two trimmed cells are joined, e.g. PRODUC "AB " and PRODU " 12" give the
                // code "AB12".
                ProdCodigo = Dts.Rows[i]["PRODUC"].ToString().Trim()+ Dts.Rows[i]["PRODU"].ToString().Trim();
                // The sheet has no sale price: that of a stored row is kept.
                Recupera();

                Valores[0] = 0;
                IsNros[0] = 0;
                // A STOCK or Precio Costo cell that does not parse is saved as 0.
                Int64.TryParse(Dts.Rows[i]["STOCK"].ToString(), out IsNros[0]);
                Double.TryParse(Dts.Rows[i]["Precio Costo"].ToString(), out Valores[0]);
                ProdStock = IsNros[0];
                ProdPrecioCosto = Valores[0];

               
                ProdDescrip = Dts.Rows[i]["DESCRIPCION"].ToString();
               
                // A failure on any row makes the result false; an empty sheet returns true.
                IsResult &= Graba();
            }


            return IsResult;
        }
        #endregion

        #endregion

        #region Get Set
        public int ProdEmpresa_
        {
            get
            {
                return ProdEmpresa;
            }

            set
            {
                ProdEmpresa = value;
            }
        }

        public int ProdCc_
        {
            get
            {
                return ProdCc;
            }

            set
            {
                ProdCc = value;
            }
        }

        /// <summary>
        /// A null code is accepted: Werep compares it as '' and ISqlStr writes it as empty text.
        /// </summary>
        public string ProdCodigo_
        {
            get
            {
                return ProdCodigo;
            }

            set
            {
                ProdCodigo = value;
            }
        }

        public string ProdDescrip_
        {
            get
            {
                return ProdDescrip;
            }

            set
            {
                ProdDescrip = value;
            }
        }

        public int ProdMes_
        {
            get
            {
                return ProdMes;
            }

            set
            {
                ProdMes = value;
            }
        }

        public int ProdAño_
        {
            get
            {
                return ProdAño;
            }

            set
            {
                ProdAño = value;
            }
        }

        /// <summary>
        /// Apart from this setter, ProdPrecioVta changes only when LlenaClase loads it from a
        /// stored row.
        /// </summary>
        public double ProdPrecioVta_
        {
            get
            {
                return ProdPrecioVta;
            }

            set
            {
                ProdPrecioVta = value;
            }
        }

        public double ProdPrecioCosto_
        {
            get
            {
                return ProdPrecioCosto;
            }

            set
            {
                ProdPrecioCosto = value;
            }
        }

        public long ProdStock_
        {
            get
            {
                return ProdStock;
            }

            set
            {
                ProdStock = value;
            }
        }
        #endregion
    }
}
