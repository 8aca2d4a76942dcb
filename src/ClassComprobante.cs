/*
 * Keeps one accounting voucher as a DataTable of lines, plus the cbt*_ fields that describe the
 * next line to add. A caller sets empresa, año, tipo and número, then calls RecuperaDatos, which
 * loads the stored lines and gives Cbt_ its columns. It then fills the cbt*_ fields and calls
 * AgregaLinea once per new line, and finally calls Graba, which rewrites the stored voucher from
 * Cbt_. BuscaFolio uses only empresa and año from this state.
 */
using System;
using System.Data;
using System.Text;

namespace Indices_Selbero
{
    /// <summary>
    /// Comprobante contable (tabla Comprobantes): una fila por línea, identificado por empresa,
    /// año, tipo y número. Las líneas se arman en Cbt_ y Graba las reemplaza en la base.
    /// </summary>
    class ClassComprobante
    {
        private int cbtEmpresa = 0;
        private int cbtAño = 0;
        private int cbtTipo = 0;
        private int cbtNumero = 0;
        private int cbtLinea = 0;
        /// <summary>
        /// 1900-01-01 stands for no date here: a new instance starts with it, AgregaLinea writes it
        /// into cbtFechaVen, and Graba writes it for null date columns.
        /// </summary>
        private DateTime cbtFechaEmi = new DateTime(1900, 1, 1);
        private string cbtNombre = "";
        private string cbtGlosaGral = "";
        private string cbtGlosa = "";
        private int cbtCuenta = 0;
        private int cbtCcosto = 0;
        private int cbtRut = 0;
        private long cbtDocum = 0;
        private long cbtDebe = 0;
        private long cbtHaber = 0;
        /// <summary>
        /// Used only through Mes_; BuscaFolio takes its month as a string parameter with the same
        /// name, which hides this field there.
        /// </summary>
        private int Mes = 0;
        /// <summary>
        /// A new instance's table has no columns, so AgregaLinea throws until RecuperaDatos, or a
        /// table with the Comprobantes columns assigned through Cbt_, has supplied them.
        /// </summary>
        private DataTable Cbt = new DataTable();
        private string Tabla = Tablas.Comprobantes.ToString();

        public int cbtEmpresa_
        {
            get { return cbtEmpresa; }
            set { cbtEmpresa = value; }
        }
        public int cbtAño_
        {
            get { return cbtAño; }
            set { cbtAño = value; }
        }
        public int cbtTipo_
        {
            get { return cbtTipo; }
            set { cbtTipo = value; }
        }
        public int cbtNumero_
        {
            get { return cbtNumero; }
            set { cbtNumero = value; }
        }
        public int cbtLinea_
        {
            get { return cbtLinea; }
            set { cbtLinea = value; }
        }
        public DateTime cbtFechaEmi_
        {
            get { return cbtFechaEmi; }
            set { cbtFechaEmi = value; }
        }
        public string cbtNombre_
        {
            get { return cbtNombre; }
            set { cbtNombre = value; }
        }
        public string cbtGlosaGral_
        {
            get { return cbtGlosaGral; }
            set { cbtGlosaGral = value; }
        }
        public string cbtGlosa_
        {
            get { return cbtGlosa; }
            set { cbtGlosa = value; }
        }
        public int cbtCuenta_
        {
            get { return cbtCuenta; }
            set { cbtCuenta = value; }
        }
        public int cbtCcosto_
        {
            get { return cbtCcosto; }
            set { cbtCcosto = value; }
        }
        public int cbtRut_
        {
            get { return cbtRut; }
            set { cbtRut = value; }
        }
        public long cbtDocum_
        {
            get { return cbtDocum; }
            set { cbtDocum = value; }
        }
        public long cbtDebe_
        {
            get { return cbtDebe; }
            set { cbtDebe = value; }
        }
        public long cbtHaber_
        {
            get { return cbtHaber; }
            set { cbtHaber = value; }
        }
        public int Mes_
        {
            get { return Mes; }
            set { Mes = value; }
        }
        public DataTable Cbt_
        {
            get { return Cbt; }
            set { Cbt = value; }
        }

        /// <summary>
        /// Carga en Cbt_ las líneas del comprobante (empresa, año, tipo, número), con todas las
        /// columnas aunque no tenga líneas, y toma de la primera el nombre y las glosas.
        /// </summary>
        public void RecuperaDatos()
        {
            ClassBaseDatos Bd = new ClassBaseDatos();
            Cbt = Bd.TablaConFiltro(new StringBuilder("SELECT * FROM " + Tabla + " WHERE cbtEmpresa=? AND cbtAño=? AND cbtTipo=? AND cbtNumero=? ORDER BY cbtLinea"),
                new object[] { cbtEmpresa, cbtAño, cbtTipo, cbtNumero });
            // Cleared first so that a voucher with no lines does not keep the texts of the one
            // loaded before; the emission date is not cleared and keeps its earlier value in that
            // case.
            cbtNombre = "";
            cbtGlosaGral = "";
            cbtGlosa = "";
            if (Cbt.Rows.Count > 0)
            {
                cbtNombre = Cbt.Rows[0]["cbtNombre"].ToString();
                cbtGlosaGral = Cbt.Rows[0]["cbtGlosaGral"].ToString();
                cbtGlosa = Cbt.Rows[0]["cbtGlosa"].ToString();
                // A null or unreadable date makes TryParse set cbtFechaEmi to DateTime.MinValue,
                // not to 1900-01-01.
                DateTime.TryParse(Cbt.Rows[0]["cbtFechaEmi"].ToString(), out cbtFechaEmi);
            }
        }

        /// <summary>
        /// Número de la línea siguiente de Dt: la mayor más uno, 1 si no tiene líneas.
        /// </summary>
        public int NLinea(DataTable Dt)
        {
            int Linea = 0;
            int.TryParse(Dt.Compute("MAX(cbtLinea)", "").ToString(), out Linea);
            return Linea + 1;
        }

        /// <summary>
        /// Agrega a Cbt_ una línea con los campos cbt*_ y el número de línea siguiente.
        /// </summary>
        public bool AgregaLinea(bool Nueva)
        {
            // Counts both the loaded lines and those added before, so each call moves cbtLinea_ to
            // the next number.
            cbtLinea = NLinea(Cbt);
            DataRow Fila = Cbt.NewRow();
            Fila["cbtEmpresa"] = cbtEmpresa;
            Fila["cbtAño"] = cbtAño;
            Fila["cbtTipo"] = cbtTipo;
            Fila["cbtNumero"] = cbtNumero;
            Fila["cbtLinea"] = cbtLinea;
            Fila["cbtNombre"] = cbtNombre;
            Fila["cbtGlosaGral"] = cbtGlosaGral;
            Fila["cbtGlosa"] = cbtGlosa;
            Fila["cbtCuenta"] = cbtCuenta;
            Fila["cbtCcosto"] = cbtCcosto;
            Fila["cbtFechaEmi"] = cbtFechaEmi;
            // This class has no fields for the due date or the UF columns, so every added line
            // gets 1900-01-01 and zeros in them.
            Fila["cbtFechaVen"] = new DateTime(1900, 1, 1);
            Fila["cbtDebe"] = cbtDebe;
            Fila["cbtHaber"] = cbtHaber;
            Fila["cbtDebeUf"] = 0;
            Fila["cbtHaberUf"] = 0;
            Fila["cbtValorUf"] = 0;
            Fila["cbtRut"] = cbtRut;
            Fila["cbtDocum"] = cbtDocum;
            Cbt.Rows.Add(Fila);
            return true;
        }

        /// <summary>
        /// Reemplaza las líneas guardadas del comprobante por las de Cbt_; los nulos se graban
        /// como 0, "" o 1900-01-01.
        /// </summary>
        public bool Graba()
        {
            ClassBaseDatos Bd = new ClassBaseDatos();
            Subruti Sub = new Subruti();
            // If the delete fails, nothing is inserted. If an insert fails, the loop stops with
            // the earlier lines already written, and false is returned.
            bool Ok = Bd.Graba("DELETE FROM " + Tabla + " WHERE cbtEmpresa=? AND cbtAño=? AND cbtTipo=? AND cbtNumero=?", new object[] { cbtEmpresa, cbtAño, cbtTipo, cbtNumero });
            for (int i = 0; i < Cbt.Rows.Count && Ok; i++)
            {
                // One row per column: index 0 holds the name, 1 the value as text, and 2 the type
                // name that Subruti.CampoTipo gives for the column's .NET type.
                string[,] Datos = new string[Cbt.Columns.Count, 3];
                for (int c = 0; c < Cbt.Columns.Count; c++)
                {
                    DataColumn Columna = Cbt.Columns[c];
                    // A row marked with Delete stays in Rows and reading it here throws, so lines
                    // must leave Cbt_ through Rows.Remove.
                    object Valor = Cbt.Rows[i][c];
                    Datos[c, 0] = Columna.ColumnName;
                    Datos[c, 2] = Sub.CampoTipo(Columna.DataType.ToString());
                    if (Valor == DBNull.Value)
                    {
                        // Null becomes "" for Caracter, 1900-01-01 as current-culture text for
                        // Fecha, and "0" for any other type.
                        Datos[c, 1] = Datos[c, 2] == "Caracter" ? "" : Datos[c, 2] == "Fecha" ? new DateTime(1900, 1, 1).ToString() : "0";
                    }
                    else
                    {
                        Datos[c, 1] = Valor.ToString();
                    }
                }
                Ok = Bd.Graba(Bd.SqlGraba(Tabla, Datos, TipoGrabacion.INSERT.ToString(), "", false));
            }
            return Ok;
        }

        /// <summary>
        /// Número libre siguiente del tipo en el mes: después del mayor de ese tipo en el mes y de
        /// los números de centralización del mes; si no hay ninguno, el mes seguido de 0001.
        /// </summary>
        public int BuscaFolio(string Mes, string Tipo)
        {
            ClassBaseDatos Bd = new ClassBaseDatos();
            // Mes is the parameter here; text that is not a number throws FormatException.
            int NumMes = Convert.ToInt32(Mes);
            DataTable Dt = Bd.TablaConFiltro(new StringBuilder("SELECT MAX(cbtNumero) AS Numero FROM " + Tabla + " WHERE cbtEmpresa=? AND cbtAño=? AND cbtTipo=? AND MONTH(cbtFechaEmi)=?"),
                new object[] { cbtEmpresa, cbtAño, Convert.ToInt32(Tipo), NumMes });
            // Centralization numbers of the month count as well, whatever the voucher type, so a
            // new number does not land on one a centralization already holds.
            DataTable Cen = Bd.TablaConFiltro(new StringBuilder("SELECT MAX(CenComprob) AS Numero FROM " + Tablas.Centralizaciones.ToString() + " WHERE CenRutEmpresa=? AND CenAño=? AND CenMes=?"),
                new object[] { cbtEmpresa, cbtAño, NumMes });
            int[] Mayor = new int[2];
            // MAX over no rows still returns one row, with a null Numero whose empty text leaves
            // 0.
            int.TryParse(Dt.Rows[0]["Numero"].ToString(), out Mayor[0]);
            int.TryParse(Cen.Rows[0]["Numero"].ToString(), out Mayor[1]);
            int Folio = Math.Max(Mayor[0], Mayor[1]);
            // When the month has nothing, the number is the month followed by 0001: month 3 gives
            // 30001 and month 12 gives 120001. Otherwise, vouchers up to 30015 and a
            // centralization at 30012 give 30016.
            if (Folio == 0)
                Folio = Convert.ToInt32(NumMes.ToString() + "0001");
            else
                Folio++;
            return Folio;
        }
    }
}
