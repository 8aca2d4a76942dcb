/*
 * Keeps one ProdTram row, keyed by ProdCodigo, in private fields and loads, saves and deletes it
 * through ClassBaseDatos, and also bulk-loads products from a spreadsheet. Werep turns the current
 * code into the shared Were clause used by Recupera, ExisteRegistro and Elimina. Graba runs
 * ExisteRegistro to choose INSERT or UPDATE and then passes ISqlStr's column array to SqlGraba.
 * GrabaDeExcel repeats load, overwrite and save for each sheet row.
 */
using System;
using System.Text;
using System.Data;

namespace Indices_Selbero
{
    class ClassProdTram
    {
        public int ProdEmpresa_
        {
            get { return ProdEmpresa; }
            set { ProdEmpresa = value; }
        }

        public string ProdCodigo_
        {
            get { return ProdCodigo; }
            set { ProdCodigo = value; }
        }
        public string ProdFamilia_
        {
            get { return ProdFamilia; }
            set { ProdFamilia = value; }
        }
        public string ProdDescrip_
        {
            get { return ProdDescrip; }
            set { ProdDescrip = value; }
        }
        public double ProdPrecio_
        {
            get { return ProdPrecio; }
            set { ProdPrecio = value; }
        }
        public double ProdCosto_
        {
            get { return ProdCosto; }
            set { ProdCosto = value; }
        }
        public long ProdStock_
        {
            get { return ProdStock; }
            set { ProdStock = value; }
        }

        /// <summary>
        /// Read-only view of the list that Recuperatabla fills; it is an empty table until that
        /// runs.
        /// </summary>
        public DataTable DtProds_
        {
            get { return DtProds; }
        }

        private int ProdEmpresa = (int)ValoresEnteros.cero;
        private string ProdCodigo = "";
        private string ProdFamilia = "";
        private string ProdDescrip = "";
        private double ProdPrecio = (int)ValoresEnteros.cero;
        private double ProdCosto = (int)ValoresEnteros.cero;
        private long ProdStock = (int)ValoresEnteros.cero;
        /// <summary>
        /// Table name taken from the name of the Tablas enum member.
        /// </summary>
        private string Tabla = Tablas.ProdTram.ToString();
        private string InsUpd = "";
        private string Were = "";
        private DataTable DtProd = new DataTable();
        private DataTable DtProds = new DataTable();
        private DataSet DsEstad = new DataSet();

        /// <summary>
        /// Each construction calls ValidaBd with the table name before any query can run.
        /// </summary>
        public ClassProdTram()
        {
            ClassBaseDatos Clase = new ClassBaseDatos();
            Clase.ValidaBd(Tabla);

        }
        /// <summary>
        /// Deletes the rows that match the current ProdCodigo and returns what EliminaRegistro
        /// reports.
        /// </summary>
        public Boolean Elimina()
        {
            Boolean Resultado = true;
            InsUpd = TipoGrabacion.DELETE.ToString();
            Werep();
            ClassBaseDatos Clase = new ClassBaseDatos();
            Resultado = Clase.EliminaRegistro(Tabla, Were);
            return Resultado;
        }




        /// <summary>
        /// Counts rows for the current code, with Werep refreshing Were on the way. INSERT empties
        /// Were, while UPDATE keeps the clause Werep just set, and Graba passes that clause on.
        /// </summary>
        private string ExisteRegistro()
        {
            Boolean Existe = false;
            ClassBaseDatos Clase = new ClassBaseDatos();
            StringBuilder SqlString = new StringBuilder("SELECT COUNT(*) FROM " + Tabla.ToString() + Werep());
            Existe = Clase.ExisteRegistro(SqlString.ToString());
            if (!Existe)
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
        /// Maps a null code to empty and doubles single quotes, so the code AB'12 gives " where
        /// ProdCodigo='AB''12'".
        /// </summary>
        private string Werep()
        {
            StringBuilder SqlString = new StringBuilder(" where ProdCodigo='" + (ProdCodigo ?? "").Replace("'", "''") + "'");
            Were = SqlString.ToString();
            return Were;
        }

        public Boolean Graba()
        {
            Boolean Ret = true;
            ExisteRegistro();
            ClassBaseDatos Clase = new ClassBaseDatos();
            StringBuilder SqlString = new StringBuilder(Clase.SqlGraba(Tabla, ISqlStr(Tabla), this.InsUpd, Were, false));
            Ret = Clase.Graba(SqlString.ToString());
            return Ret;
        }
        /// <summary>
        /// Seven rows, each holding a column name, the value as text and a CampoTipo code.
        /// ProdCodigo uses concatenation and typeof(string), so a null code gives an empty value
        /// instead of throwing on GetType.
        /// </summary>
        private string[,] ISqlStr(string Cual)
        {
            String[,] Valor = new String[1, 0];
            Subruti Rutina = new Subruti();
            string[,] Instr = new string[7, 3];
            Instr[0, 0] = "ProdEmpresa";
            Instr[0, 1] = ProdEmpresa.ToString();
            Instr[0, 2] = Rutina.CampoTipo(ProdEmpresa.GetType().ToString());
            Instr[1, 0] = "ProdCodigo";
            Instr[1, 1] = "" + ProdCodigo;
            Instr[1, 2] = Rutina.CampoTipo(typeof(string).ToString());
            Instr[2, 0] = "ProdFamilia";
            Instr[2, 1] = ProdFamilia.ToString();
            Instr[2, 2] = Rutina.CampoTipo(ProdFamilia.GetType().ToString());
            Instr[3, 0] = "ProdDescrip";
            Instr[3, 1] = ProdDescrip.ToString();
            Instr[3, 2] = Rutina.CampoTipo(ProdDescrip.GetType().ToString());
            Instr[4, 0] = "ProdPrecio";
            Instr[4, 1] = ProdPrecio.ToString();
            Instr[4, 2] = Rutina.CampoTipo(ProdPrecio.GetType().ToString());
            Instr[5, 0] = "ProdCosto";
            Instr[5, 1] = ProdCosto.ToString();
            Instr[5, 2] = Rutina.CampoTipo(ProdCosto.GetType().ToString());
            Instr[6, 0] = "ProdStock";
            Instr[6, 1] = ProdStock.ToString();
            Instr[6, 2] = Rutina.CampoTipo(ProdStock.GetType().ToString());
            Valor = Instr;
            return Valor;
        }

        /// <summary>
        /// Clears family, description, price, cost and stock first, so a code with no row leaves
        /// them blank, while ProdEmpresa and ProdCodigo are untouched. A value that does not parse
        /// stays 0, because TryParse sets its out argument to 0 on failure. The local Tabla here is
        /// DtProd, not the table name.
        /// </summary>
        private void LlenaClase()
        {
            ProdFamilia = "";
            ProdDescrip = "";
            ProdPrecio = 0;
            ProdCosto = 0;
            ProdStock = 0;
            System.Data.DataTable Tabla = DtProd;
            if (Tabla.Rows.Count > 0)
            {
                ProdFamilia = Tabla.Rows[0]["ProdFamilia"].ToString();
                ProdDescrip = Tabla.Rows[0]["ProdDescrip"].ToString();
                double.TryParse(Tabla.Rows[0]["ProdPrecio"].ToString(), out this.ProdPrecio);
                double.TryParse(Tabla.Rows[0]["ProdCosto"].ToString(), out this.ProdCosto);
                long.TryParse(Tabla.Rows[0]["ProdStock"].ToString(), out this.ProdStock);
            }

        }
        /// <summary>
        /// Loads the row for the current ProdCodigo into DtProd and fills the fields from it. The
        /// Werep call also refreshes Were.
        /// </summary>
        public void Recupera()
        {
            ClassBaseDatos BaseDatos = new ClassBaseDatos();
            StringBuilder SqlString = new StringBuilder(" Select * from " + Tabla + Werep());
            DtProd = new System.Data.DataTable();
            DtProd = (BaseDatos.TablaConFiltro(SqlString, ""));
            LlenaClase();
        }
        /// <summary>
        /// Loads every row, ordered by ProdCodigo, into DtProds for DtProds_.
        /// </summary>
        public void Recuperatabla()
        {
            ClassBaseDatos BaseDatos = new ClassBaseDatos();
            StringBuilder SqlString = new StringBuilder(" Select * from " + Tabla + " order by ProdCodigo");
            DtProds = new System.Data.DataTable();
            DtProds = (BaseDatos.TablaConFiltro(SqlString, ""));
        }

        /// <summary>
        /// Reads the workbook's sheet list, then the rows of the first sheet whose PCOSTO is above
        /// zero, so the list must have at least one row. Each row sets code, description, cost and
        /// family, and ProdEmpresa stays as the caller set it. Valor &amp;= keeps the loop going
        /// after a failed save, but the method returns false if any save failed.
        /// </summary>
        public Boolean GrabaDeExcel(string Productos)
        {
            Boolean Valor = true;
            Subruti Class = new Subruti();
            DataTable Dt1 = Class.RecuperaEstruExcel(Productos);
            DataTable Dt2 = Class.RecuperaHojaExcel(Productos, Dt1.Rows[0]["TABLE_NAME"].ToString(), " WHERE PCOSTO>0");
            double Numerico = (int)ValoresEnteros.cero;
            for (int i = (int)ValoresEnteros.cero; i < Dt2.Rows.Count; i++)
            {
                Numerico = (int)ValoresEnteros.cero;
                double.TryParse(Dt2.Rows[i]["PCOSTO"].ToString(), out Numerico);
                ProdCodigo = Dt2.Rows[i]["PRODUCTO"].ToString();
                // The sheet has no price or stock: those of a stored product are kept.
                Recupera();
                ProdDescrip = Dt2.Rows[i]["DESCRIPCION"].ToString();
                ProdCosto = Numerico;
                ProdFamilia = Dt2.Rows[i]["MUNDO"].ToString();
                Valor &= Graba();
            }

            // A workbook of one sheet has no second sheet to read.
            if (Dt1.Rows.Count > 1)
            {
                // Only the first two sheets are read; any further sheet is not loaded.
                Dt2 = Class.RecuperaHojaExcel(Productos, Dt1.Rows[1]["TABLE_NAME"].ToString(), " WHERE PCOSTO>0");
                for (int i = (int)ValoresEnteros.cero; i < Dt2.Rows.Count; i++)
                {
                    Numerico = (int)ValoresEnteros.cero;
                    double.TryParse(Dt2.Rows[i]["PCOSTO"].ToString(), out Numerico);
                    ProdCodigo = Dt2.Rows[i]["PRODUCTO"].ToString();
                    Recupera();
                    ProdDescrip = Dt2.Rows[i]["DESCRIPCION"].ToString();
                    ProdCosto = Numerico;
                    ProdFamilia = Dt2.Rows[i]["MUNDO"].ToString();
                    Valor &= Graba();
                }
            }
            return Valor;

        }
    }
}
