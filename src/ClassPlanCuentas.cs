/*
 * Keeps one PLCUENT row in private fields and moves it between callers and either an SQL database,
 * through ClassBaseDatos, or a DBF connection, through Subruti. To read, Recupera or RecuperaDbf
 * fetches the row whose PCTCODI matches the field into DtPlcuent, and LlenaClase or LlenaClaseDbf
 * copies its first row into the fields and derives the flag values. To write, Graba runs
 * ExisteRegistro, which sets the shared InsUpd and Were, and then passes the column array from
 * ISqlStr to the save routine. RecuperaDt and Recupera(bool, string) return lists ordered by
 * PCTCODI. The Dbf constructor and Recupera(bool, string) keep their list in DtPlcuents, the table
 * NombreCta searches.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;

namespace Indices_Selbero
{
    /// <summary>
    /// Several int columns hold yes/no codes. The setters here write 1 for true and 2 for false,
    /// and the readers treat 2, and in RetornaAna anything below 1 as well, as false.
    /// </summary>
    class ClassPlanCuentas
    {
        private string PctCliente;
        private int PCTCODI;
        private string PCTNOMB;
        private int PCTTIPO;
        private Int64 PCTDEBE;
        private Int64 PCTHABE;
        private int PCTACIN;
        /// <summary>
        /// Code behind c_PctDobleMoneda: the setter stores 1 or 2 here, and the getter reads it
        /// back through BoolRetorna.
        /// </summary>
        private int PCTAFUF;
        /// <summary>
        /// Level code read by RetornaAna: 2 or 5 turn on Rut, 3 and above turn on Doc, and 4 and
        /// above turn on Fec.
        /// </summary>
        private int PCTANAL;
        /// <summary>
        /// 1900-01-01 stands for no date. LlenaClase puts it back when the column is null or no row
        /// was found.
        /// </summary>
        private DateTime PCTCIER = new DateTime(1900, 1, 1);
        private string PCTUSUA;
        /// <summary>
        /// PCTDE01 to PCTDE12 and PCTHA01 to PCTHA12 are saved and loaded one to one with columns
        /// of the same names, and both constructors start them at zero.
        /// </summary>
        private Int64 PCTDE01;
        private Int64 PCTDE02;
        private Int64 PCTDE03;
        private Int64 PCTDE04;
        private Int64 PCTDE05;
        private Int64 PCTDE06;
        private Int64 PCTDE07;
        private Int64 PCTDE08;
        private Int64 PCTDE09;
        private Int64 PCTDE10;
        private Int64 PCTDE11;
        private Int64 PCTDE12;
        private Int64 PCTHA01;
        private Int64 PCTHA02;
        private Int64 PCTHA03;
        private Int64 PCTHA04;
        private Int64 PCTHA05;
        private Int64 PCTHA06;
        private Int64 PCTHA07;
        private Int64 PCTHA08;
        private Int64 PCTHA09;
        private Int64 PCTHA10;
        private Int64 PCTHA11;
        private Int64 PCTHA12;
        private DateTime PCTFEIN = new DateTime(1900, 1, 1);
        private int PCTCLAS;
        private string PCTSII;
        /// <summary>
        /// Code behind PctBco_: 1 or any value above 2 reads as true, while 0, negatives and 2 read
        /// as false.
        /// </summary>
        private int PCTBCO;
        private int PCTVEND;
        /// <summary>
        /// Table name used in every query and in the save and delete calls.
        /// </summary>
        private string Tabla = "PLCUENT";
        /// <summary>
        /// WHERE clause shared by were(), ExisteRegistro, Graba and Elimina. It is either empty or
        /// " WHERE PCTCODI=n", with a leading space so it can follow the table name directly.
        /// </summary>
        private string Were;
        /// <summary>
        /// Save mode text taken from TipoGrabacion, UPDATE or INSERT. ExisteRegistro sets it and
        /// Graba reads it.
        /// </summary>
        private string InsUpd;
        /// <summary>
        /// Result of the single-code queries in Recupera and RecuperaDbf. Only row 0 is read when
        /// filling the fields.
        /// </summary>
        private DataTable DtPlcuent;
        /// <summary>
        /// Account list searched by NombreCta. It stays null until the Dbf constructor,
        /// c_DtPlcuents or Recupera(bool, string) fills it.
        /// </summary>
        private DataTable DtPlcuents;
        /// <summary>
        /// Flag copies filled by LlenaClase from RetornaAna. Only PctCc is read back, by c_PctCc;
        /// PctRut_, PctDoc_, PctFec_ and PctBco_ recompute from the codes instead.
        /// </summary>
        private bool PctCc;
        private bool PctDobleMOneda;
        private bool PctRut;
        private bool PctDoc;
        private bool PctFec;
        private bool PctBco;
        /// <summary>
        /// Chooses the DBF source in Recupera(bool, string). Only the Dbf constructor sets it to
        /// true.
        /// </summary>
        private bool DBF;

        /// <summary>
        /// Loads the whole list ordered by PCTCODI at construction, from the DBF connection when
        /// Dbf is true, so NombreCta can look names up at once.
        /// </summary>
        public ClassPlanCuentas(bool Dbf)
        {
            this.PCTDE01 = 0;
            this.PCTDE02 = 0;
            this.PCTDE03 = 0;
            this.PCTDE04 = 0;
            this.PCTDE05 = 0;
            this.PCTDE06 = 0;
            this.PCTDE07 = 0;
            this.PCTDE08 = 0;
            this.PCTDE09 = 0;
            this.PCTDE10 = 0;
            this.PCTDE11 = 0;
            this.PCTDE12 = 0;
            this.PCTHA01 = 0;
            this.PCTHA02 = 0;
            this.PCTHA03 = 0;
            this.PCTHA04 = 0;
            this.PCTHA05 = 0;
            this.PCTHA06 = 0;
            this.PCTHA07 = 0;
            this.PCTHA08 = 0;
            this.PCTHA09 = 0;
            this.PCTHA10 = 0;
            this.PCTHA11 = 0;
            this.PCTHA12 = 0;
            this.PCTUSUA = "";
            this.PCTSII = "";
            this.PctCc = false;
            this.PctDobleMOneda = false;
            this.PctRut = false;
            this.PctDoc = false;
            this.PctBco = false;
            this.DBF = Dbf;
            DtPlcuents = this.RecuperaDt(DBF);
        }

        /// <summary>
        /// Leaves DBF false and DtPlcuents null. NombreCta needs DtPlcuents filled first, through
        /// c_DtPlcuents or Recupera(bool, string).
        /// </summary>
        public ClassPlanCuentas()
        {
            this.PCTDE01 = 0;
            this.PCTDE02 = 0;
            this.PCTDE03 = 0;
            this.PCTDE04 = 0;
            this.PCTDE05 = 0;
            this.PCTDE06 = 0;
            this.PCTDE07 = 0;
            this.PCTDE08 = 0;
            this.PCTDE09 = 0;
            this.PCTDE10 = 0;
            this.PCTDE11 = 0;
            this.PCTDE12 = 0;
            this.PCTHA01 = 0;
            this.PCTHA02 = 0;
            this.PCTHA03 = 0;
            this.PCTHA04 = 0;
            this.PCTHA05 = 0;
            this.PCTHA06 = 0;
            this.PCTHA07 = 0;
            this.PCTHA08 = 0;
            this.PCTHA09 = 0;
            this.PCTHA10 = 0;
            this.PCTHA11 = 0;
            this.PCTHA12 = 0;
            this.PCTUSUA = "";
            this.PCTSII = "";
            this.PctCc = false;
            this.PctDobleMOneda = false;
            this.PctRut = false;
            this.PctDoc = false;
            this.PctBco = false;
            this.DBF = false;
        }

        public int c_PCTCLAS
        {
            get { return PCTCLAS; }
            set { this.PCTCLAS = value; }
        }

        public string c_PCTSII
        {
            get { return PCTSII; }
            set { this.PCTSII = value; }
        }

        public int c_PCTVEND
        {
            get { return PCTVEND; }
            set { this.PCTVEND = value; }
        }

        public DataTable c_DtPlcuents
        {
            get { return DtPlcuents; }
            set { this.DtPlcuents = value; }
        }
        public DataTable c_DtPlcuent
        {
            get { return DtPlcuent; }
            set { this.DtPlcuent = value; }
        }
        public Int32 c_PCTCODI
        {
            set { PCTCODI = value; }
            get { return PCTCODI; }
        }
        public string c_PCTNOMB
        {
            set { PCTNOMB = value; }
            get { return PCTNOMB; }
        }
        public int c_PCTTIPO
        {
            set { PCTTIPO = value; }
            get { return PCTTIPO; }
        }

        public Int64 c_PCTDEBE
        {
            set { PCTDEBE = value; }
            get { return PCTDEBE; }
        }
        public Int64 c_PCTHABE
        {
            set { PCTHABE = value; }
            get { return PCTHABE; }
        }
        public int c_PCTACIN
        {
            set { PCTACIN = value; }
            get { return PCTACIN; }
        }
        public int c_PCTAFUF
        {
            set { PCTAFUF = value; }
            get { return PCTAFUF; }
        }
        public int c_PCTANAL
        {
            set { PCTANAL = value; }
            get { return PCTANAL; }
        }
        public DateTime c_PCTCIER
        {
            set { PCTCIER = value; }
            get { return PCTCIER; }
        }
        public string c_PCTUSUA
        {
            set { PCTUSUA = value; }
            get { return PCTUSUA; }
        }
        public DateTime c_PCTFEIN
        {
            set { PCTFEIN = value; }
            get { return PCTFEIN; }
        }

        public bool c_PctCc
        {
            get { return PctCc; }
            set { this.PctCc = value; }
        }
        /// <summary>
        /// The getter derives its answer from PCTAFUF, so after LlenaClase it follows the loaded
        /// row. The setter stores 1 for true or 2 for false in PCTAFUF, which Graba then writes.
        /// </summary>
        public bool c_PctDobleMoneda
        {
            get { return BoolRetorna(PCTAFUF); }
            set
            {
                PctDobleMOneda = value;
                PCTAFUF = RetornaBoll(this.PctDobleMOneda);
            }
        }

        /// <summary>
        /// Recomputed from PCTANAL on each read: true only for 2 or 5.
        /// </summary>
        public bool PctRut_
        {
            get { return RetornaAna("Rut"); }
        }
        public bool PctDoc_
        {
            get { return RetornaAna("Doc"); }

        }
        public bool PctFec_
        {
            get { return RetornaAna("Fec"); }

        }
        /// <summary>
        /// Both directions go through PCTBCO. Setting true stores 1 and setting false stores 2, and
        /// reading 2 back gives false, so the value round-trips.
        /// </summary>
        public bool PctBco_
        {
            get { return RetornaAna("Bco"); }
            set
            {
                PctBco = value;
                PCTBCO = RetornaBoll(this.PctBco);
            }
        }

        public string PctCliente_
        {
            set { PctCliente = value; }
        }
        /// <summary>
        /// Starts from true and clears it when the code for the named flag fails its test, and an
        /// unknown name returns true. With PCTANAL = 3, Rut is false (3 is neither 2 nor 5), Doc is
        /// true (3 is not below 3) and Fec is false (3 is below 4). With PCTANAL = 5 all three are
        /// true.
        /// </summary>
        private bool RetornaAna(string Cual)
        {
            bool Valor = true;
            switch (Cual)
            {
                case "Rut":
                    if (this.PCTANAL != 2 && this.PCTANAL != 5)
                    {
                        Valor = false;
                    }
                    break;
                case "Doc":
                    if (this.PCTANAL < 3)
                    {
                        Valor = false;
                    }
                    break;
                case "Fec":
                    if (this.PCTANAL < 4)
                    {
                        Valor = false;
                    }
                    break;
                // A PCTACIN of 1 or any value above 2 gives true, while 0, negatives and 2 give
                // false.
                case "Cc":
                    if (this.PCTACIN < 1 || this.PCTACIN == 2)
                    {
                        Valor = false;
                    }
                    break;
                case "Bco":
                    if (this.PCTBCO < 1 || this.PCTBCO == 2)
                    {
                        Valor = false;
                    }
                    break;
                default:
                    break;
            }

            return Valor;
        }
        /// <summary>
        /// Returns false when the code equals the cero or dos member of ValoresEnteros, and true
        /// for any other value.
        /// </summary>
        private bool BoolRetorna(int Valor)
        {
            bool Retorna = true;
            if (Valor == (int)ValoresEnteros.cero || Valor == (int)ValoresEnteros.dos)
            {
                Retorna = false;
            }
            return Retorna;
        }
        /// <summary>
        /// Turns a bool into the stored code: true gives 1 and false gives 2, so this path never
        /// writes 0.
        /// </summary>
        private int RetornaBoll(bool Valor)
        {
            int Siono = 2;
            if (Valor)
            {
                Siono = 1;
            }
            return Siono;

        }
        /// <summary>
        /// Keeps 1 and turns any other value into 0. For example, a DBF PCTACIN of 2 is loaded as
        /// 0, and RetornaAna reads both as false.
        /// </summary>
        private int retornaDbf(int Valor)
        {
            if (Valor != 1)
            {
                Valor = 0;
            }
            return Valor;

        }

        /// <summary>
        /// ExisteRegistro must run first, because it sets InsUpd and Were, which SqlGraba reads
        /// along with the column array from ISqlStr. The result is whatever ClassBaseDatos.Graba
        /// reports.
        /// </summary>
        public Boolean Graba()
        {
            Boolean Valor = true;
            ExisteRegistro();
            ClassBaseDatos Ca = new ClassBaseDatos();
            Valor = Ca.Graba(Ca.SqlGraba(Tabla, ISqlStr(Tabla), InsUpd, Were, true));
            return Valor;
        }

        /// <summary>
        /// Counts rows that have the current PCTCODI and picks UPDATE when the check converts to
        /// true, INSERT otherwise. For UPDATE the PCTCODI clause stays in Were; for INSERT Were is
        /// emptied. Graba ignores the return value and reads the InsUpd field.
        /// </summary>
        private string ExisteRegistro()
        {
            ClassBaseDatos Clase = new ClassBaseDatos();
            // Were has to hold the PCTCODI clause before the count query, which is built by
            // appending it to the table name.
            were(false);
            if (Convert.ToBoolean(Clase.ExisteRegistro("SELECT COUNT(*) FROM " + Tabla + Were)))
            {
                InsUpd = Indices_Selbero.TipoGrabacion.UPDATE.ToString();
                were(false);
            }
            else
            {
                InsUpd = Indices_Selbero.TipoGrabacion.INSERT.ToString();
                // si no existe extrayendo el registro lo iguala al valor por defecto
                were(true);
            }
            return InsUpd;
        }
        /// <summary>
        /// Builds a 39-by-3 array with one row per saved column: the column name, the value as
        /// text, and the code CampoTipo gives for the field's .NET type name (PCTDEBE passes
        /// "System.Int64"). PCTNOMB must not be null here, because calling ToString on a null
        /// string throws; PCTUSUA and PCTSII start as empty strings in both constructors.
        /// </summary>
        private string[,] ISqlStr(string Cual)
        {
            String[,] Valor = new String[1, 0];
            Subruti Rutina = new Subruti();
            string[,] Instr = new string[39, 3];
            Instr[0, 0] = "PCTCODI";
            Instr[0, 1] = PCTCODI.ToString();
            Instr[0, 2] = Rutina.CampoTipo(PCTCODI.GetType().ToString());
            Instr[1, 0] = "PCTNOMB";
            Instr[1, 1] = PCTNOMB.ToString();
            Instr[1, 2] = Rutina.CampoTipo(PCTNOMB.GetType().ToString());
            Instr[2, 0] = "PCTTIPO";
            Instr[2, 1] = PCTTIPO.ToString();
            Instr[2, 2] = Rutina.CampoTipo(PCTTIPO.GetType().ToString());
            Instr[3, 0] = "PCTDEBE";
            Instr[3, 1] = PCTDEBE.ToString();
            Instr[3, 2] = Rutina.CampoTipo(PCTDEBE.GetType().ToString());
            Instr[4, 0] = "PCTHABE";
            Instr[4, 1] = PCTHABE.ToString();
            Instr[4, 2] = Rutina.CampoTipo(PCTHABE.GetType().ToString());
            Instr[5, 0] = "PCTACIN";
            Instr[5, 1] = PCTACIN.ToString();
            Instr[5, 2] = Rutina.CampoTipo(PCTACIN.GetType().ToString());
            Instr[6, 0] = "PCTAFUF";
            Instr[6, 1] = PCTAFUF.ToString();
            Instr[6, 2] = Rutina.CampoTipo(PCTAFUF.GetType().ToString());
            Instr[7, 0] = "PCTANAL";
            Instr[7, 1] = PCTANAL.ToString();
            Instr[7, 2] = Rutina.CampoTipo(PCTANAL.GetType().ToString());
            Instr[8, 0] = "PCTCIER";
            // DateTime.ToString uses the current culture's format, so the text passed on for
            // PCTCIER and PCTFEIN follows the machine's regional settings.
            Instr[8, 1] = PCTCIER.ToString();
            Instr[8, 2] = Rutina.CampoTipo(PCTCIER.GetType().ToString());
            Instr[9, 0] = "PCTUSUA";
            Instr[9, 1] = PCTUSUA.ToString();
            Instr[9, 2] = Rutina.CampoTipo(PCTUSUA.GetType().ToString());
            Instr[10, 0] = "PCTFEIN";
            Instr[10, 1] = PCTFEIN.ToString();
            Instr[10, 2] = Rutina.CampoTipo(PCTFEIN.GetType().ToString());
            Instr[11, 0] = "PCTCLAS";
            Instr[11, 1] = PCTCLAS.ToString();
            Instr[11, 2] = Rutina.CampoTipo(PCTCLAS.GetType().ToString());
            Instr[12, 0] = "PCTSII";
            Instr[12, 1] = PCTSII.ToString();
            Instr[12, 2] = Rutina.CampoTipo(PCTSII.GetType().ToString());
            Instr[13, 0] = "PCTBCO";
            Instr[13, 1] = PCTBCO.ToString();
            Instr[13, 2] = Rutina.CampoTipo(PCTBCO.GetType().ToString());
            Instr[14, 0] = "PCTVEND";
            Instr[14, 1] = PCTVEND.ToString();
            Instr[14, 2] = Rutina.CampoTipo(PCTVEND.GetType().ToString());
            Instr[15, 0] = "PCTDE01";
            Instr[15, 1] = PCTDE01.ToString();
            Instr[15, 2] = Rutina.CampoTipo(PCTDE01.GetType().ToString());
            Instr[16, 0] = "PCTDE02";
            Instr[16, 1] = PCTDE02.ToString();
            Instr[16, 2] = Rutina.CampoTipo(PCTDE02.GetType().ToString());
            Instr[17, 0] = "PCTDE03";
            Instr[17, 1] = PCTDE03.ToString();
            Instr[17, 2] = Rutina.CampoTipo(PCTDE03.GetType().ToString());
            Instr[18, 0] = "PCTDE04";
            Instr[18, 1] = PCTDE04.ToString();
            Instr[18, 2] = Rutina.CampoTipo(PCTDE04.GetType().ToString());
            Instr[19, 0] = "PCTDE05";
            Instr[19, 1] = PCTDE05.ToString();
            Instr[19, 2] = Rutina.CampoTipo(PCTDE05.GetType().ToString());
            Instr[20, 0] = "PCTDE06";
            Instr[20, 1] = PCTDE06.ToString();
            Instr[20, 2] = Rutina.CampoTipo(PCTDE06.GetType().ToString());
            Instr[21, 0] = "PCTDE07";
            Instr[21, 1] = PCTDE07.ToString();
            Instr[21, 2] = Rutina.CampoTipo(PCTDE07.GetType().ToString());
            Instr[22, 0] = "PCTDE08";
            Instr[22, 1] = PCTDE08.ToString();
            Instr[22, 2] = Rutina.CampoTipo(PCTDE08.GetType().ToString());
            Instr[23, 0] = "PCTDE09";
            Instr[23, 1] = PCTDE09.ToString();
            Instr[23, 2] = Rutina.CampoTipo(PCTDE09.GetType().ToString());
            Instr[24, 0] = "PCTDE10";
            Instr[24, 1] = PCTDE10.ToString();
            Instr[24, 2] = Rutina.CampoTipo(PCTDE10.GetType().ToString());
            Instr[25, 0] = "PCTDE11";
            Instr[25, 1] = PCTDE11.ToString();
            Instr[25, 2] = Rutina.CampoTipo(PCTDE11.GetType().ToString());
            Instr[26, 0] = "PCTDE12";
            Instr[26, 1] = PCTDE12.ToString();
            Instr[26, 2] = Rutina.CampoTipo(PCTDE12.GetType().ToString());
            Instr[27, 0] = "PCTHA01";
            Instr[27, 1] = PCTHA01.ToString();
            Instr[27, 2] = Rutina.CampoTipo(PCTHA01.GetType().ToString());
            Instr[28, 0] = "PCTHA02";
            Instr[28, 1] = PCTHA02.ToString();
            Instr[28, 2] = Rutina.CampoTipo(PCTHA02.GetType().ToString());
            Instr[29, 0] = "PCTHA03";
            Instr[29, 1] = PCTHA03.ToString();
            Instr[29, 2] = Rutina.CampoTipo(PCTHA03.GetType().ToString());
            Instr[30, 0] = "PCTHA04";
            Instr[30, 1] = PCTHA04.ToString();
            Instr[30, 2] = Rutina.CampoTipo(PCTHA04.GetType().ToString());
            Instr[31, 0] = "PCTHA05";
            Instr[31, 1] = PCTHA05.ToString();
            Instr[31, 2] = Rutina.CampoTipo(PCTHA05.GetType().ToString());
            Instr[32, 0] = "PCTHA06";
            Instr[32, 1] = PCTHA06.ToString();
            Instr[32, 2] = Rutina.CampoTipo(PCTHA06.GetType().ToString());
            Instr[33, 0] = "PCTHA07";
            Instr[33, 1] = PCTHA07.ToString();
            Instr[33, 2] = Rutina.CampoTipo(PCTHA07.GetType().ToString());
            Instr[34, 0] = "PCTHA08";
            Instr[34, 1] = PCTHA08.ToString();
            Instr[34, 2] = Rutina.CampoTipo(PCTHA08.GetType().ToString());
            Instr[35, 0] = "PCTHA09";
            Instr[35, 1] = PCTHA09.ToString();
            Instr[35, 2] = Rutina.CampoTipo(PCTHA09.GetType().ToString());
            Instr[36, 0] = "PCTHA10";
            Instr[36, 1] = PCTHA10.ToString();
            Instr[36, 2] = Rutina.CampoTipo(PCTHA10.GetType().ToString());
            Instr[37, 0] = "PCTHA11";
            Instr[37, 1] = PCTHA11.ToString();
            Instr[37, 2] = Rutina.CampoTipo(PCTHA11.GetType().ToString());
            Instr[38, 0] = "PCTHA12";
            Instr[38, 1] = PCTHA12.ToString();
            Instr[38, 2] = Rutina.CampoTipo(PCTHA12.GetType().ToString());
            Valor = Instr;
            return Valor;
        }
        /// <summary>
        /// Deletes the row that matches the current PCTCODI and shows a message box with the
        /// outcome either way. Returns false only when EliminaRegistro reports failure.
        /// </summary>
        public Boolean Elimina()
        {
            Boolean Valor = true;
            were(false);
            ClassBaseDatos Ca = new ClassBaseDatos();
            if (Ca.EliminaRegistro(Tabla, Were))
            {

                MessageBox.Show("Eliminación exitosa");
            }
            else
            {
                MessageBox.Show("no se pudo eliminar");
                Valor = false;
            }

            return Valor;
        }

        /// <summary>
        /// Copies row 0 of DtPlcuent into the fields and then recomputes the five flag copies.
        /// PCTCODI is not read from the row, so it keeps the value used for the query. With no
        /// rows, every field except PCTCODI is reset to empty, zero or 1900-01-01.
        /// </summary>
        public void LlenaClase()
        {
            Subruti Clase = new Subruti();
            if (DtPlcuent.Rows.Count > 0)
            {
                // Only the listed columns pass through LlenaCeroNulo with the cero value before
                // conversion. The others are converted as they stand, and a null cell gives an
                // empty string that Convert rejects with FormatException, so PCTTIPO, PCTDEBE,
                // PCTACIN, PCTAFUF and PCTANAL must hold numbers.
                Clase.LlenaCeroNulo(new string[] { "PCTHABE", "PCTCLAS", "PCTBCO", "PCTVEND", "PCTDE01", "PCTDE02", "PCTDE03", "PCTDE04", "PCTDE05", "PCTDE06",
                    "PCTDE07", "PCTDE08", "PCTDE09", "PCTDE10", "PCTDE11", "PCTDE12", "PCTHA01", "PCTHA02", "PCTHA03", "PCTHA04", "PCTHA05", "PCTHA06",
                    "PCTHA07", "PCTHA08", "PCTHA09", "PCTHA10", "PCTHA11", "PCTHA12" }, (int)ValoresEnteros.cero, ref DtPlcuent, true);
                PCTNOMB = DtPlcuent.Rows[0]["PCTNOMB"].ToString();
                PCTTIPO = Convert.ToInt32(DtPlcuent.Rows[0]["PCTTIPO"].ToString());
                PCTDEBE = Convert.ToInt64(DtPlcuent.Rows[0]["PCTDEBE"].ToString());
                PCTHABE = Convert.ToInt64(DtPlcuent.Rows[0]["PCTHABE"].ToString());
                PCTACIN = Convert.ToInt32(DtPlcuent.Rows[0]["PCTACIN"].ToString());
                PCTAFUF = Convert.ToInt32(DtPlcuent.Rows[0]["PCTAFUF"].ToString());
                PCTANAL = Convert.ToInt32(DtPlcuent.Rows[0]["PCTANAL"].ToString());
                // A null date becomes the 1900-01-01 sentinel instead of reaching
                // Convert.ToDateTime.
                PCTCIER = DtPlcuent.Rows[0]["PCTCIER"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(DtPlcuent.Rows[0]["PCTCIER"]);
                PCTUSUA = DtPlcuent.Rows[0]["PCTUSUA"].ToString();
                PCTFEIN = DtPlcuent.Rows[0]["PCTFEIN"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(DtPlcuent.Rows[0]["PCTFEIN"]);
                PCTCLAS = Convert.ToInt32(DtPlcuent.Rows[0]["PCTCLAS"].ToString());
                PCTSII = DtPlcuent.Rows[0]["PCTSII"].ToString();
                PCTBCO = Convert.ToInt32(DtPlcuent.Rows[0]["PCTBCO"].ToString());
                PCTVEND = Convert.ToInt32(DtPlcuent.Rows[0]["PCTVEND"].ToString());
                PCTDE01 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTDE01"].ToString());
                PCTDE02 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTDE02"].ToString());
                PCTDE03 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTDE03"].ToString());
                PCTDE04 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTDE04"].ToString());
                PCTDE05 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTDE05"].ToString());
                PCTDE06 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTDE06"].ToString());
                PCTDE07 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTDE07"].ToString());
                PCTDE08 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTDE08"].ToString());
                PCTDE09 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTDE09"].ToString());
                PCTDE10 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTDE10"].ToString());
                PCTDE11 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTDE11"].ToString());
                PCTDE12 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTDE12"].ToString());
                PCTHA01 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTHA01"].ToString());
                PCTHA02 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTHA02"].ToString());
                PCTHA03 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTHA03"].ToString());
                PCTHA04 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTHA04"].ToString());
                PCTHA05 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTHA05"].ToString());
                PCTHA06 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTHA06"].ToString());
                PCTHA07 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTHA07"].ToString());
                PCTHA08 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTHA08"].ToString());
                PCTHA09 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTHA09"].ToString());
                PCTHA10 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTHA10"].ToString());
                PCTHA11 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTHA11"].ToString());
                PCTHA12 = Convert.ToInt64(DtPlcuent.Rows[0]["PCTHA12"].ToString());
                // The flags come last because RetornaAna reads PCTANAL, PCTACIN and PCTBCO, which
                // must already hold this row's values.
                PctRut = RetornaAna("Rut");
                PctDoc = RetornaAna("Doc");
                PctFec = RetornaAna("Fec");
                PctCc = RetornaAna("Cc");
                PctBco = RetornaAna("Bco");
            }
            else
            {
                PCTNOMB = "";
                PCTTIPO = (int)ValoresEnteros.cero;
                PCTDEBE = (int)ValoresEnteros.cero;
                PCTHABE = (int)ValoresEnteros.cero;
                PCTACIN = (int)ValoresEnteros.cero;
                PCTAFUF = (int)ValoresEnteros.cero;
                PCTANAL = (int)ValoresEnteros.cero;
                PCTCIER = new DateTime(1900, 1, 1);
                PCTUSUA = "";
                PCTFEIN = new DateTime(1900, 1, 1);
                PCTSII = "";
                PCTCLAS = PCTBCO = PCTVEND = (int)ValoresEnteros.cero;
                PCTDE01 = PCTDE02 = PCTDE03 = PCTDE04 = PCTDE05 = PCTDE06 = PCTDE07 = PCTDE08 = PCTDE09 = PCTDE10 = PCTDE11 = PCTDE12 = (int)ValoresEnteros.cero;
                PCTHA01 = PCTHA02 = PCTHA03 = PCTHA04 = PCTHA05 = PCTHA06 = PCTHA07 = PCTHA08 = PCTHA09 = PCTHA10 = PCTHA11 = PCTHA12 = (int)ValoresEnteros.cero;
            }
        }
        /// <summary>
        /// Reads only the name, type, both totals, PCTANAL, PCTACIN and PCTAFUF from the DBF row.
        /// Every other field, and every flag copy, keeps what it held, and an empty result changes
        /// nothing.
        /// </summary>
        public void LlenaClaseDbf()
        {
            Subruti Clase = new Subruti();
            if (DtPlcuent.Rows.Count > 0)
            {
                Clase.LlenaCeroNulo(new string[] { "PCTHABE", "PCTDEBE", "PCTANAL", "PCTACIN", "PCTAFUF" }, (int)ValoresEnteros.cero, ref DtPlcuent, true);
                PCTNOMB = DtPlcuent.Rows[0]["PCTNOMB"].ToString();
                PCTTIPO = Convert.ToInt32(DtPlcuent.Rows[0]["PCTTIPO"].ToString());
                PCTDEBE = Convert.ToInt64(DtPlcuent.Rows[0]["PCTDEBE"].ToString());
                PCTHABE = Convert.ToInt64(DtPlcuent.Rows[0]["PCTHABE"].ToString());
                PCTANAL = Convert.ToInt32(DtPlcuent.Rows[0]["PCTANAL"].ToString());

                // Both codes pass through retornaDbf, so any value other than 1 is stored as 0.
                PCTACIN = retornaDbf(Convert.ToInt32(DtPlcuent.Rows[0]["PCTACIN"].ToString()));
                PCTAFUF = retornaDbf(Convert.ToInt32(DtPlcuent.Rows[0]["PCTAFUF"].ToString()));
            }

        }

        /// <summary>
        /// Fetches the row with the current PCTCODI into DtPlcuent and fills the fields from it, so
        /// set c_PCTCODI before calling.
        /// </summary>
        public void Recupera()
        {
            if (PCTCODI.ToString().Trim().Length > 0)
            {
                ClassBaseDatos BaseDatos = new ClassBaseDatos();

                DataTable Dt = (BaseDatos.TablaConFiltro(Tabla, "SELECT * FROM " + Tabla + " WHERE PCTCODI=" + this.PCTCODI.ToString()));
                DtPlcuent = Dt;
                LlenaClase();
            }
        }

        /// <summary>
        /// Same lookup over the DBF connection in ClassParametros.ConexionDbf. It fills the fields
        /// with LlenaClaseDbf, which reads fewer columns.
        /// </summary>
        public void RecuperaDbf()
        {
            if (PCTCODI.ToString().Trim().Length > 0)
            {
                Subruti Cls = new Subruti();
                System.Data.DataTable Dt = Cls.Tabla(Tabla, " WHERE PCTCODI=" + this.PCTCODI.ToString(), ClassParametros.ConexionDbf);
                DtPlcuent = Dt;
                LlenaClaseDbf();
            }
        }
        /// <summary>
        /// Returns every row ordered by PCTCODI from the source Dbf picks, without storing it. Only
        /// the Dbf constructor keeps this result in DtPlcuents.
        /// </summary>
        public DataTable RecuperaDt(bool Dbf)
        {
            DataTable Dts = new DataTable();
            if (Dbf)
            {
                Subruti Cls = new Subruti();
                Dts = Cls.Tabla(Tabla, " ORDER BY PCTCODI", ClassParametros.ConexionDbf);

            }
            else
            {
                ClassBaseDatos BaseDatos = new ClassBaseDatos();
                Dts = (BaseDatos.TablaConFiltro(Tabla, "Select *  from " + Tabla + " order by PCTCODI"));
            }
            return Dts;
        }

        /// <summary>
        /// Builds a list query: ParaAyuda true selects only code, name and type, and false selects
        /// every column. Were is appended as given, so it must not be null and must start with a
        /// space and WHERE. For example, true and " WHERE PCTTIPO=1" give "SELECT
        /// PCTCODI,PCTNOMB,PCTTIPO FROM PLCUENT WHERE PCTTIPO=1 ORDER BY PCTCODI". The parameter
        /// hides the Were field, which is left unchanged.
        /// </summary>
        public DataTable Recupera(bool ParaAyuda, String Were)
        {
            StringBuilder SqlString = new StringBuilder("SELECT ");
            if (ParaAyuda)
            {
                SqlString.Append("PCTCODI,PCTNOMB,PCTTIPO FROM " + Tabla);
            }
            else
            {
                SqlString.Append(" * FROM " + Tabla);
            }
            if (Were.Trim().Length > 0)
            {
                SqlString.Append(Were);
            }
            SqlString.Append(" ORDER BY PCTCODI");
            DataTable Dt = new DataTable();
            // The source comes from the DBF field set at construction, not from an argument as in
            // RecuperaDt.
            if (!DBF)
            {
                ClassBaseDatos BaseDatos = new ClassBaseDatos();
                Dt = (BaseDatos.TablaConFiltro(Tabla, SqlString.ToString()));
            }
            else
            {

                Subruti Cls = new Subruti();
                Dt = Cls.Tabla(SqlString, ClassParametros.ConexionDbf);
            }
            // The result replaces DtPlcuents, so later NombreCta calls search only these rows. A
            // ParaAyuda list still carries PCTNOMB for that lookup.
            c_DtPlcuents = Dt;
            return Dt;
        }
        /// <summary>
        /// Limpio true empties Were. False builds the clause from the current code, so PCTCODI 1101
        /// gives " WHERE PCTCODI=1101".
        /// </summary>
        private void were(bool Limpio)
        {
            if (Limpio)
            {
                Were = "";
            }
            else
            {
                Were = " WHERE PCTCODI=" + PCTCODI.ToString();
            }
        }

        /// <summary>
        /// Looks the code up in DtPlcuents in memory with DataTable.Select, with no database call.
        /// Returns the trimmed PCTNOMB of the first match, or "No Existe" when nothing matches.
        /// </summary>
        public string NombreCta(int Cuenta)
        {
            string Valor = "No Existe";

            DataRow[] Dtrr = DtPlcuents.Select("PCTCODI=" + Cuenta.ToString());
            if (Dtrr.Length > 0)
            {
                Valor = Dtrr[0]["PCTNOMB"].ToString().Trim();
            }
            return Valor;
        }
    }
}
