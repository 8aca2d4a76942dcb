/*
 * Holds one row of the table Fut in fields and saves it through ClassBaseDatos. The row has a key
 * of PctEmpresa, PctAño, PCTCODI and PCTCCOS, plus PctCliente and three groups of twelve Int64
 * columns. LlenaClase copies a DataTable row into the fields, or callers set them one by one
 * through the properties. Graba first calls ExisteRegistro, which counts rows matching Were() and
 * sets the shared InsUpd to INSERT or UPDATE. It then hands ISqlStr's 41 column triples, with that
 * choice and the key clause, to SqlGraba.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace Indices_Selbero
{
    /// <summary>
    /// None of the properties validates its value, so any int or Int64 is accepted and later
    /// written as plain digits into the SQL text.
    /// </summary>
    class ClassSumaSaldo
    {
        #region Get Set
        /// <summary>
        /// PctCliente is written by ISqlStr and loaded by LlenaClase, but is not part of the key.
        /// </summary>
        int PctCliente;
        /// <summary>
        /// Because PctCliente is outside Were(), two rows that differ only in this value are seen
        /// as the same record, and Graba updates the stored one instead of inserting.
        /// </summary>
        public int PctCliente_
        {
            get
            {
                return PctCliente;
            }
            set
            {
                PctCliente = value;
            }
        }
        /// <summary>
        /// First key column: Were() starts with it, so changing it before Graba makes
        /// ExisteRegistro test, and Graba write, a different row.
        /// </summary>
        int PctEmpresa;
        public int PctEmpresa_
        {
            get
            {
                return PctEmpresa;
            }
            set
            {
                PctEmpresa = value;
            }
        }
        /// <summary>
        /// Second key column, written as a bare number, e.g. 7 gives PctAño=7 in the where clause.
        /// </summary>
        int PctAño;
        public int PctAño_
        {
            get
            {
                return PctAño;
            }
            set
            {
                PctAño = value;
            }
        }
        /// <summary>
        /// Third key column, compared numerically in Were() with no quoting.
        /// </summary>
        int PCTCODI;
        public int PCTCODI_
        {
            get
            {
                return PCTCODI;
            }
            set
            {
                PCTCODI = value;
            }
        }
        /// <summary>
        /// Last key column; Were() joins it with an upper-case AND, which SQL reads the same as the
        /// lower-case and before it.
        /// </summary>
        int PCTCCOS;
        public int PCTCCOS_
        {
            get
            {
                return PCTCCOS;
            }
            set
            {
                PCTCCOS = value;
            }
        }
        /// <summary>
        /// First of twelve Int64 fields PCTDE01 to PCTDE12; none is part of the key, so they are
        /// only loaded and written, never used to find a row.
        /// </summary>
        Int64 PCTDE01;
        public Int64 PCTDE01_
        {
            get
            {
                return PCTDE01;
            }
            set
            {
                PCTDE01 = value;
            }
        }
        Int64 PCTDE02;
        public Int64 PCTDE02_
        {
            get
            {
                return PCTDE02;
            }
            set
            {
                PCTDE02 = value;
            }
        }
        Int64 PCTDE03;
        public Int64 PCTDE03_
        {
            get
            {
                return PCTDE03;
            }
            set
            {
                PCTDE03 = value;
            }
        }
        Int64 PCTDE04;
        public Int64 PCTDE04_
        {
            get
            {
                return PCTDE04;
            }
            set
            {
                PCTDE04 = value;
            }
        }
        Int64 PCTDE05;
        public Int64 PCTDE05_
        {
            get
            {
                return PCTDE05;
            }
            set
            {
                PCTDE05 = value;
            }
        }
        Int64 PCTDE06;
        public Int64 PCTDE06_
        {
            get
            {
                return PCTDE06;
            }
            set
            {
                PCTDE06 = value;
            }
        }
        Int64 PCTDE07;
        public Int64 PCTDE07_
        {
            get
            {
                return PCTDE07;
            }
            set
            {
                PCTDE07 = value;
            }
        }
        Int64 PCTDE08;
        public Int64 PCTDE08_
        {
            get
            {
                return PCTDE08;
            }
            set
            {
                PCTDE08 = value;
            }
        }
        Int64 PCTDE09;
        public Int64 PCTDE09_
        {
            get
            {
                return PCTDE09;
            }
            set
            {
                PCTDE09 = value;
            }
        }
        Int64 PCTDE10;
        public Int64 PCTDE10_
        {
            get
            {
                return PCTDE10;
            }
            set
            {
                PCTDE10 = value;
            }
        }
        Int64 PCTDE11;
        public Int64 PCTDE11_
        {
            get
            {
                return PCTDE11;
            }
            set
            {
                PCTDE11 = value;
            }
        }
        /// <summary>
        /// Last of the DE group; ISqlStr lists the group 01 to 12 right after the five int columns,
        /// at indexes 5 to 16.
        /// </summary>
        Int64 PCTDE12;
        public Int64 PCTDE12_
        {
            get
            {
                return PCTDE12;
            }
            set
            {
                PCTDE12 = value;
            }
        }
        /// <summary>
        /// The HA group repeats the DE pattern: twelve Int64 fields loaded by LlenaClase with
        /// Convert.ToInt64 and written as text by ISqlStr, at indexes 17 to 28.
        /// </summary>
        Int64 PCTHA01;
        public Int64 PCTHA01_
        {
            get
            {
                return PCTHA01;
            }
            set
            {
                PCTHA01 = value;
            }
        }
        Int64 PCTHA02;
        public Int64 PCTHA02_
        {
            get
            {
                return PCTHA02;
            }
            set
            {
                PCTHA02 = value;
            }
        }
        Int64 PCTHA03;
        public Int64 PCTHA03_
        {
            get
            {
                return PCTHA03;
            }
            set
            {
                PCTHA03 = value;
            }
        }
        Int64 PCTHA04;
        public Int64 PCTHA04_
        {
            get
            {
                return PCTHA04;
            }
            set
            {
                PCTHA04 = value;
            }
        }
        Int64 PCTHA05;
        public Int64 PCTHA05_
        {
            get
            {
                return PCTHA05;
            }
            set
            {
                PCTHA05 = value;
            }
        }
        Int64 PCTHA06;
        public Int64 PCTHA06_
        {
            get
            {
                return PCTHA06;
            }
            set
            {
                PCTHA06 = value;
            }
        }
        Int64 PCTHA07;
        public Int64 PCTHA07_
        {
            get
            {
                return PCTHA07;
            }
            set
            {
                PCTHA07 = value;
            }
        }
        Int64 PCTHA08;
        public Int64 PCTHA08_
        {
            get
            {
                return PCTHA08;
            }
            set
            {
                PCTHA08 = value;
            }
        }
        Int64 PCTHA09;
        public Int64 PCTHA09_
        {
            get
            {
                return PCTHA09;
            }
            set
            {
                PCTHA09 = value;
            }
        }
        Int64 PCTHA10;
        public Int64 PCTHA10_
        {
            get
            {
                return PCTHA10;
            }
            set
            {
                PCTHA10 = value;
            }
        }
        Int64 PCTHA11;
        public Int64 PCTHA11_
        {
            get
            {
                return PCTHA11;
            }
            set
            {
                PCTHA11 = value;
            }
        }
        /// <summary>
        /// Last of the HA group, at index 28 in ISqlStr's array.
        /// </summary>
        Int64 PCTHA12;
        public Int64 PCTHA12_
        {
            get
            {
                return PCTHA12;
            }
            set
            {
                PCTHA12 = value;
            }
        }
        /// <summary>
        /// Third group of twelve, at indexes 29 to 40; the three groups make 36 Int64 columns,
        /// which with the five int columns gives ISqlStr's 41 rows.
        /// </summary>
        Int64 PCTPT01;
        public Int64 PCTPT01_
        {
            get
            {
                return PCTPT01;
            }
            set
            {
                PCTPT01 = value;
            }
        }
        Int64 PCTPT02;
        public Int64 PCTPT02_
        {
            get
            {
                return PCTPT02;
            }
            set
            {
                PCTPT02 = value;
            }
        }
        Int64 PCTPT03;
        public Int64 PCTPT03_
        {
            get
            {
                return PCTPT03;
            }
            set
            {
                PCTPT03 = value;
            }
        }
        Int64 PCTPT04;
        public Int64 PCTPT04_
        {
            get
            {
                return PCTPT04;
            }
            set
            {
                PCTPT04 = value;
            }
        }
        Int64 PCTPT05;
        public Int64 PCTPT05_
        {
            get
            {
                return PCTPT05;
            }
            set
            {
                PCTPT05 = value;
            }
        }
        Int64 PCTPT06;
        public Int64 PCTPT06_
        {
            get
            {
                return PCTPT06;
            }
            set
            {
                PCTPT06 = value;
            }
        }
        Int64 PCTPT07;
        public Int64 PCTPT07_
        {
            get
            {
                return PCTPT07;
            }
            set
            {
                PCTPT07 = value;
            }
        }
        Int64 PCTPT08;
        public Int64 PCTPT08_
        {
            get
            {
                return PCTPT08;
            }
            set
            {
                PCTPT08 = value;
            }
        }
        Int64 PCTPT09;
        public Int64 PCTPT09_
        {
            get
            {
                return PCTPT09;
            }
            set
            {
                PCTPT09 = value;
            }
        }
        Int64 PCTPT10;
        public Int64 PCTPT10_
        {
            get
            {
                return PCTPT10;
            }
            set
            {
                PCTPT10 = value;
            }
        }
        Int64 PCTPT11;
        public Int64 PCTPT11_
        {
            get
            {
                return PCTPT11;
            }
            set
            {
                PCTPT11 = value;
            }
        }
        /// <summary>
        /// Last field LlenaClase loads and last row of ISqlStr; a new column has to be added to
        /// both lists, and ISqlStr's first dimension raised to match.
        /// </summary>
        Int64 PCTPT12;
        public Int64 PCTPT12_
        {
            get
            {
                return PCTPT12;
            }
            set
            {
                PCTPT12 = value;
            }
        }

        /// <summary>
        /// Literal table name placed straight into every statement this class builds, including the
        /// count query and SqlGraba's text.
        /// </summary>
        string Tabla = "Fut";
        #endregion

        #region Metodos

        #region ISqlStr
        /// <summary>
        /// Does nothing; unlike ClassStockTram, no ValidaBd call is made for this table when an
        /// instance is created.
        /// </summary>
        public ClassSumaSaldo()
        {

        }

        /// <summary>
        /// The first assignment is replaced at once by the 41-row table. Each row is column name,
        /// value as decimal text, and CampoTipo's tag for System.Int32 or System.Int64, in field
        /// order, e.g. index 5 is PCTDE01.
        /// </summary>
        private string[,] ISqlStr(string Cual)
        {
            string[,] SqlStr = new string[1, 0];
            Subruti oSub = new Subruti();
            // The declared size must match the initialiser exactly, 41 rows of 3, or the compiler
            // rejects it; a new field means raising this count.
            SqlStr = new string[41, 3] {
           {"PctCliente", ""+PctCliente ,oSub.CampoTipo(PctCliente.GetType().ToString() )},
           {"PctEmpresa", ""+PctEmpresa,oSub.CampoTipo(PctEmpresa.GetType().ToString() )},
           {"PctAño", ""+PctAño,oSub.CampoTipo(PctAño.GetType().ToString() )},
           {"PCTCODI", ""+PCTCODI,oSub.CampoTipo(PCTCODI.GetType().ToString() )},
           {"PCTCCOS", ""+PCTCCOS,oSub.CampoTipo(PCTCCOS.GetType().ToString() )},
           {"PCTDE01", ""+PCTDE01,oSub.CampoTipo(PCTDE01.GetType().ToString() )},
           {"PCTDE02", ""+PCTDE02,oSub.CampoTipo(PCTDE02.GetType().ToString() )},
           {"PCTDE03", ""+PCTDE03,oSub.CampoTipo(PCTDE03.GetType().ToString() )},
           {"PCTDE04", ""+PCTDE04,oSub.CampoTipo(PCTDE04.GetType().ToString() )},
           {"PCTDE05", ""+PCTDE05,oSub.CampoTipo(PCTDE05.GetType().ToString() )},
           {"PCTDE06", ""+PCTDE06,oSub.CampoTipo(PCTDE06.GetType().ToString() )},
           {"PCTDE07", ""+PCTDE07,oSub.CampoTipo(PCTDE07.GetType().ToString() )},
           {"PCTDE08", ""+PCTDE08,oSub.CampoTipo(PCTDE08.GetType().ToString() )},
           {"PCTDE09", ""+PCTDE09,oSub.CampoTipo(PCTDE09.GetType().ToString() )},
           {"PCTDE10", ""+PCTDE10,oSub.CampoTipo(PCTDE10.GetType().ToString() )},
           {"PCTDE11", ""+PCTDE11,oSub.CampoTipo(PCTDE11.GetType().ToString() )},
           {"PCTDE12", ""+PCTDE12,oSub.CampoTipo(PCTDE12.GetType().ToString() )},
           {"PCTHA01", ""+PCTHA01,oSub.CampoTipo(PCTHA01.GetType().ToString() )},
           {"PCTHA02", ""+PCTHA02,oSub.CampoTipo(PCTHA02.GetType().ToString() )},
           {"PCTHA03", ""+PCTHA03,oSub.CampoTipo(PCTHA03.GetType().ToString() )},
           {"PCTHA04", ""+PCTHA04,oSub.CampoTipo(PCTHA04.GetType().ToString() )},
           {"PCTHA05", ""+PCTHA05,oSub.CampoTipo(PCTHA05.GetType().ToString() )},
           {"PCTHA06", ""+PCTHA06,oSub.CampoTipo(PCTHA06.GetType().ToString() )},
           {"PCTHA07", ""+PCTHA07,oSub.CampoTipo(PCTHA07.GetType().ToString() )},
           {"PCTHA08", ""+PCTHA08,oSub.CampoTipo(PCTHA08.GetType().ToString() )},
           {"PCTHA09", ""+PCTHA09,oSub.CampoTipo(PCTHA09.GetType().ToString() )},
           {"PCTHA10", ""+PCTHA10,oSub.CampoTipo(PCTHA10.GetType().ToString() )},
           {"PCTHA11", ""+PCTHA11,oSub.CampoTipo(PCTHA11.GetType().ToString() )},
           {"PCTHA12", ""+PCTHA12,oSub.CampoTipo(PCTHA12.GetType().ToString() )},
           {"PCTPT01", ""+PCTPT01,oSub.CampoTipo(PCTPT01.GetType().ToString() )},
           {"PCTPT02", ""+PCTPT02,oSub.CampoTipo(PCTPT02.GetType().ToString() )},
           {"PCTPT03", ""+PCTPT03,oSub.CampoTipo(PCTPT03.GetType().ToString() )},
           {"PCTPT04", ""+PCTPT04,oSub.CampoTipo(PCTPT04.GetType().ToString() )},
           {"PCTPT05", ""+PCTPT05,oSub.CampoTipo(PCTPT05.GetType().ToString() )},
           {"PCTPT06", ""+PCTPT06,oSub.CampoTipo(PCTPT06.GetType().ToString() )},
           {"PCTPT07", ""+PCTPT07,oSub.CampoTipo(PCTPT07.GetType().ToString() )},
           {"PCTPT08", ""+PCTPT08,oSub.CampoTipo(PCTPT08.GetType().ToString() )},
           {"PCTPT09", ""+PCTPT09,oSub.CampoTipo(PCTPT09.GetType().ToString() )},
           {"PCTPT10", ""+PCTPT10,oSub.CampoTipo(PCTPT10.GetType().ToString() )},
           {"PCTPT11", ""+PCTPT11,oSub.CampoTipo(PCTPT11.GetType().ToString() )},
           {"PCTPT12", ""+PCTPT12,oSub.CampoTipo(PCTPT12.GetType().ToString() )}
        };

            return SqlStr;
        }
        #endregion

        /// <summary>
        /// Written by ExisteRegistro and read by Graba; it stays null until ExisteRegistro has run
        /// once.
        /// </summary>
        string InsUpd;
        #region LlenaClase
        /// <summary>
        /// Regis must be a valid row index of Dt, or Rows[Regis] throws; every named column must
        /// exist in the table, or the lookup throws.
        /// </summary>
        public void LlenaClase(ref DataTable Dt, int Regis, string Mes)
        {
            // Converting the cell text throws FormatException for an empty cell (DBNull prints as
            // empty) or a decimal such as "100.50", and OverflowException when out of range;
            // fields assigned before the failing one keep their new values.
            PctCliente = Convert.ToInt32(Dt.Rows[Regis]["PctCliente"].ToString());
            PctEmpresa = Convert.ToInt32(Dt.Rows[Regis]["PctEmpresa"].ToString());
            PctAño= Convert.ToInt32(Dt.Rows[Regis]["PctAño"].ToString());
            PCTCODI= Convert.ToInt32(Dt.Rows[Regis]["PCTCODI"].ToString());
            PCTCCOS= Convert.ToInt32(Dt.Rows[Regis]["PCTCCOS"].ToString());
            // The 36 wide fields use Convert.ToInt64, so a value above Int32.MaxValue, e.g.
            // 3000000000, still loads.
            PCTDE01= Convert.ToInt64(Dt.Rows[Regis]["PCTDE01"].ToString());
            PCTDE02= Convert.ToInt64(Dt.Rows[Regis]["PCTDE02"].ToString());
            PCTDE03= Convert.ToInt64(Dt.Rows[Regis]["PCTDE03"].ToString());
            PCTDE04= Convert.ToInt64(Dt.Rows[Regis]["PCTDE04"].ToString());
            PCTDE05= Convert.ToInt64(Dt.Rows[Regis]["PCTDE05"].ToString());
            PCTDE06= Convert.ToInt64(Dt.Rows[Regis]["PCTDE06"].ToString());
            PCTDE07= Convert.ToInt64(Dt.Rows[Regis]["PCTDE07"].ToString());
            PCTDE08= Convert.ToInt64(Dt.Rows[Regis]["PCTDE08"].ToString());
            PCTDE09= Convert.ToInt64(Dt.Rows[Regis]["PCTDE09"].ToString());
            PCTDE10 = Convert.ToInt64(Dt.Rows[Regis]["PCTDE10"].ToString());
            PCTDE11 = Convert.ToInt64(Dt.Rows[Regis]["PCTDE11"].ToString());
            PCTDE12 = Convert.ToInt64(Dt.Rows[Regis]["PCTDE12"].ToString());
            PCTHA01 = Convert.ToInt64(Dt.Rows[Regis]["PCTHA01"].ToString());
            PCTHA02 = Convert.ToInt64(Dt.Rows[Regis]["PCTHA02"].ToString());
            PCTHA03 = Convert.ToInt64(Dt.Rows[Regis]["PCTHA03"].ToString());
            PCTHA04 = Convert.ToInt64(Dt.Rows[Regis]["PCTHA04"].ToString());
            PCTHA05 = Convert.ToInt64(Dt.Rows[Regis]["PCTHA05"].ToString());
            PCTHA06 = Convert.ToInt64(Dt.Rows[Regis]["PCTHA06"].ToString());
            PCTHA07 = Convert.ToInt64(Dt.Rows[Regis]["PCTHA07"].ToString());
            PCTHA08 = Convert.ToInt64(Dt.Rows[Regis]["PCTHA08"].ToString());
            PCTHA09 = Convert.ToInt64(Dt.Rows[Regis]["PCTHA09"].ToString());
            PCTHA10 = Convert.ToInt64(Dt.Rows[Regis]["PCTHA10"].ToString());
            PCTHA11 = Convert.ToInt64(Dt.Rows[Regis]["PCTHA11"].ToString());
            PCTHA12 = Convert.ToInt64(Dt.Rows[Regis]["PCTHA12"].ToString());
            PCTPT01 = Convert.ToInt64(Dt.Rows[Regis]["PCTPT01"].ToString());
            PCTPT02 = Convert.ToInt64(Dt.Rows[Regis]["PCTPT02"].ToString());
            PCTPT03 = Convert.ToInt64(Dt.Rows[Regis]["PCTPT03"].ToString());
            PCTPT04 = Convert.ToInt64(Dt.Rows[Regis]["PCTPT04"].ToString());
            PCTPT05 = Convert.ToInt64(Dt.Rows[Regis]["PCTPT05"].ToString());
            PCTPT06 = Convert.ToInt64(Dt.Rows[Regis]["PCTPT06"].ToString());
            PCTPT07 = Convert.ToInt64(Dt.Rows[Regis]["PCTPT07"].ToString());
            PCTPT08 = Convert.ToInt64(Dt.Rows[Regis]["PCTPT08"].ToString());
            PCTPT09 = Convert.ToInt64(Dt.Rows[Regis]["PCTPT09"].ToString());
            PCTPT10 = Convert.ToInt64(Dt.Rows[Regis]["PCTPT10"].ToString());
            PCTPT11 = Convert.ToInt64(Dt.Rows[Regis]["PCTPT11"].ToString());
            PCTPT12 = Convert.ToInt64(Dt.Rows[Regis]["PCTPT12"].ToString());
        }
        #endregion

        #region Graba()
        public bool Graba()
        {
            #region Graba()
            bool IsResult = true;

            // Must run before SqlGraba, which receives the InsUpd it sets; its return value is not
            // used here.
            ExisteRegistro();

            ClassBaseDatos oClaseBaseDatos = new ClassBaseDatos();
            // Were() is rebuilt and passed for both INSERT and UPDATE, unlike ClassStockTram,
            // which blanks it for INSERT; the last argument is true here and false there. The
            // result is whatever ClassBaseDatos.Graba reports.
            IsResult = oClaseBaseDatos.Graba(oClaseBaseDatos.SqlGraba(Tabla, ISqlStr(Tabla), InsUpd, Were(), true));
            return IsResult;
            #endregion
        }
        #endregion

        #region ExisteRegistro(Que se modifica...)

        string ExisteRegistro()
        {

            #region ExisteRegistro(Que Tabla Quiere Grabar)

            ClassBaseDatos ORs = new ClassBaseDatos();
            // Zero matching rows makes the next save an INSERT, and any other count an UPDATE.
            // With the doubled space the text reads e.g. SELECT COUNT(*) FROM  Fut where
            // PctEmpresa=1 and ..., which SQL accepts.
            if (!ORs.ExisteRegistro("SELECT COUNT(*) FROM  " + Tabla + Were()))
            {
                InsUpd = TipoGrabacion.INSERT.ToString();
            }
            else
            {
                InsUpd = TipoGrabacion.UPDATE.ToString();
            }
            return InsUpd;
            #endregion
        }
        #endregion

        #region Were()

        /// <summary>
        /// Public so callers can reuse the key clause; it is rebuilt from the fields on each call,
        /// so it always reflects the current key.
        /// </summary>
        public string Were()
        {

            #region Were()
            // With PctEmpresa=1, PctAño=7, PCTCODI=40 and PCTCCOS=2 this gives " where
            // PctEmpresa=1 and PctAño=7 and PCTCODI=40 AND PCTCCOS=2"; the leading space lets it
            // follow the table name directly.
            StringBuilder Were = new StringBuilder(" where PctEmpresa="+PctEmpresa+" and PctAño="+PctAño+" and PCTCODI="+PCTCODI+" AND PCTCCOS="+PCTCCOS);
            return Were.ToString();
            #endregion
        }
        #endregion

        #endregion
    }
}
