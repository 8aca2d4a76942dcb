/*
 * Collects helper routines used across forms: grid column formatting, null and sign clean-up in
 * DataTable columns, month and year arithmetic, file and folder checks under the system folder,
 * export of a grid or table to an HTML table file, peso amounts spelled out in Spanish, RUT check
 * digits, fixed-width text clean-up and OLE DB reads of DBF tables and Excel sheets. The methods
 * here use no instance fields; system folder, client code, DBF connection string, database kind
 * and the export message all live in the static ClassParametros. Cantpal builds its words through
 * ParamDecena, Decuni, Decena and Centena. Every Tabla overload ends in the parameterised one,
 * which RecuperaHojaExcel also uses, and mesp supplies the two-digit month for MesAño and
 * TotCuenta.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Data.OleDb;
using System.Drawing.Drawing2D;
using System.Data.Odbc;
namespace Indices_Selbero
{
    public partial class Subruti
    {
        /// <summary>
        /// Each row of Datos describes one column: [j,0] is the column Name in the grid, [j,1] the
        /// header text to show and [j,2] a format code. Codes "cc" and "c" only align, "f" only
        /// right-aligns, and "n", "cta", "1", "2", "3" and "4" set a number format and right
        /// alignment; any other code changes only the header text.
        /// </summary>
        public void FormateaColumDatagrid(string[,] Datos, ref DataGridView Datag)
        {
            // Centred headers are set for the whole grid before the row check, so even an empty
            // grid gets them.
            var style = new DataGridViewCellStyle();
            style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Datag.ColumnHeadersDefaultCellStyle = style;
            // With no rows the per-column loop is skipped, so headers keep their default text and
            // columns keep their style.
            if(Datag.Rows.Count>0)
            {
                for (int j = 0; j < Datos.GetLength(0); j++)
                {
                    // The name in Datos[j, 0] must match a column's Name, since every step in this
                    // iteration looks the column up by it.
                    Datag.Columns[Datos[j, 0]].HeaderText = Datos[j, 1];
                    switch (Datos[j, 2])
                    {
                        case "cc":
                            Datag.Columns[Datos[j, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            break;
                        case "c":
                            Datag.Columns[Datos[j, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                            break;
                        case "n":
                            // "n0" shows group separators and no decimals, so 1234567 appears as
                            // 1,234,567 where the current culture groups with commas.
                            Datag.Columns[Datos[j, 0]].DefaultCellStyle.Format = "n0";
                            Datag.Columns[Datos[j, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                            break;
                        case "cta":
                            // A custom pattern of digit placeholders and literal dashes: the
                            // numeric value 1234567 shows as 12-34-567. Like every format here it
                            // only affects numeric cell values; text cells are shown as stored.
                            Datag.Columns[Datos[j, 0]].DefaultCellStyle.Format = "##-##-###";
                            Datag.Columns[Datos[j, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                            break;
                        case "f":
                            Datag.Columns[Datos[j, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                            break;
                        case "1":
                            // One decimal with group separators, so 1234.56 appears as 1,234.6
                            // where the culture groups with commas.
                            Datag.Columns[Datos[j, 0]].DefaultCellStyle.Format = "0,0.0";
                            Datag.Columns[Datos[j, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                            break;
                        case "2":
                            // "n2" and "n3" below give fixed two or three decimals with group
                            // separators.
                            Datag.Columns[Datos[j, 0]].DefaultCellStyle.Format = "n2";
                            Datag.Columns[Datos[j, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                            break;
                        case "3":
                            Datag.Columns[Datos[j, 0]].DefaultCellStyle.Format = "n3";
                            Datag.Columns[Datos[j, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                            break;
                        case "4":
                            // Four decimals with group separators, so 2.5 appears as 2.5000 in
                            // such a culture.
                            Datag.Columns[Datos[j, 0]].DefaultCellStyle.Format = "0,0.0000";
                            Datag.Columns[Datos[j, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                            break;

                    }
                }
            }
        }
        /// <summary>
        /// An empty string is treated as zero. Any other text must be a whole number for
        /// Convert.ToInt64, so "12.5" or "abc" throws. The result uses the current culture's group
        /// separator, for example "1,234,567".
        /// </summary>
        public string FormatoNumero(string Numero)
        {
            if (Numero == "")
            {
                Numero = "0";
            }
            return String.Format("{0:n0}", Convert.ToInt64(Numero));
        }
        /// <summary>
        /// Looks up one account in PLCUENT through the DBF connection and returns its PCTTIPO
        /// value, or 0 when no row matches. Cuenta is converted to a decimal before the query runs,
        /// so non-numeric text throws a FormatException.
        /// </summary>
        public int TipoCuenta(string Cuenta)
        {
            int Tipocta = 0;
                StringBuilder SQl = new StringBuilder("SELECT PCTCODI,PCTTIPO FROM PLCUENT WHERE PCTCODI=?");
                OleDbDataAdapter Da = new OleDbDataAdapter(SQl.ToString(), ClassParametros.ConexionDbf);
                // OLE DB binds "?" markers by position, so the parameter name given here has no
                // effect on the match.
                Da.SelectCommand.Parameters.AddWithValue("@Cuenta", Convert.ToDecimal(Cuenta));
                DataTable Dt = new DataTable();
                Da.Fill(Dt);
                if (Dt.Rows.Count > 0)
                {
                    // Only the first matching row is read. A null PCTTIPO converts to "" and makes
                    // Convert.ToInt32 throw.
                    Tipocta = Convert.ToInt32(Dt.Rows[0]["PCTTIPO"].ToString());
                }
            return Tipocta;
        }
        public bool ExisteArchivo(string Ruta, string Archivo)
        {
            bool Resp = false;
            // File.Exists returns false, rather than throwing, when the file is absent or the
            // combined path is not valid.
            Resp = File.Exists(Ruta + @"\" + Archivo);
            return Resp;
        }
        /// <summary>
        /// Builds CarpetaSistema, then the client-code folder unless DbfEnRaiz is true, then
        /// Archivo with ".DBF" added. With client code 10 and Archivo "PLCUENT" the path is
        /// CarpetaSistema\10\PLCUENT.DBF.
        /// </summary>
        public bool ExisteArchivo(bool DbfEnRaiz, string Archivo)
        {
            bool Resp = false;
            StringBuilder Ruta999 = new StringBuilder(ClassParametros.CarpetaSistema);

            if (!DbfEnRaiz)
            {
                Ruta999.Append(@"\" + ClassParametros.CodigoCliente.ToString());
            }
            Ruta999.Append(@"\" + Archivo + ".DBF");
            Resp = File.Exists(Ruta999.ToString());
            return Resp;
        }
        //archivos dentro de carpetas sin ser dbf
        public bool ExisteArchivoNoDbf(bool DbfEnRaiz, string Archivo)
        {
            // Same folder rule as the DBF overload, but Archivo is used as given, with its own
            // extension if it has one.
            StringBuilder Ruta999 = new StringBuilder(ClassParametros.CarpetaSistema);

            if (!DbfEnRaiz)
            {
                Ruta999.Append(@"\" + ClassParametros.CodigoCliente.ToString());
            }
            return File.Exists(Ruta999 + @"\" + Archivo);
        }
        /// <summary>
        /// Returns a folder path with no trailing backslash: the fixed "999" subfolder when R999 is
        /// true, otherwise the subfolder named by the client code.
        /// </summary>
        public string Ruta(bool R999)
        {
            StringBuilder Ruta999 = new StringBuilder(ClassParametros.CarpetaSistema);

            if (R999) Ruta999.Append(@"\999"); else Ruta999.Append(@"\" + ClassParametros.CodigoCliente.ToString());
            return Ruta999.ToString();
        }

        /// <summary>
        /// Writes the grid as an HTML table into Ruta\NombreArchivo, replacing any existing file.
        /// The first row holds every column's HeaderText on a blue background, and each later row
        /// holds each cell's value through Convert.ToString, so a null value gives an empty cell.
        /// Values go into the markup exactly as they are.
        /// </summary>
        public void AExcel(string Ruta, string NombreArchivo, ref DataGridView dataGridView1)
        {
            // The writer closes the file also when a row fails.
            using (StreamWriter x = new StreamWriter(new FileStream(Ruta + @"\" + NombreArchivo, FileMode.Create, FileAccess.ReadWrite)))
            {

                // One builder is reused: it first holds the page head and header row, then one
                // data row at a time.
                StringBuilder Colum = new StringBuilder();
                Colum.Append(@"<!DOCTYPE HTML PUBLIC ""-//W3C//DTD                  HTML 4.0 Transitional//EN"">");
                Colum.Append(@"<html>");
                Colum.Append(@"  <head>");
                Colum.Append(@"<title>www.devjoker.com</title>");
                Colum.Append(@"<meta http-equiv=""Content-Type""                  content=""text/html; charset=UTF-8"" />");
                Colum.Append(@"  </head>");
                Colum.Append(@"<body>");
                Colum.Append(@"<p>");
                Colum.Append(@"<table>");
                Colum.Append(@"<tr style=""font-weight:bold;font-size: 12px;color: white;"">");
                // ColumnCount counts every column, hidden ones included, so hidden columns are
                // exported too.
                for (int m = 0; m < dataGridView1.ColumnCount; m++)
                {
                    Colum.Append(@"<td bgcolor=""Blue"">" + dataGridView1.Columns[m].HeaderText + "</td>");
                }
                Colum.Append(@"</tr>");
                x.Write(Colum.ToString());

                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    // The builder is emptied before each row so each write sends only that row and
                    // the buffer does not grow with the grid.
                    Colum.Remove(0, Colum.Length);
                    Colum.Append(@"<tr >");
                    for (int j = 0; j < dataGridView1.ColumnCount; j++)
                    {
                        Colum.Append(@"<td >" + Convert.ToString(dataGridView1.Rows[i].Cells[j].Value) + @"</td >");

                    }
                    Colum.Append(@"</tr>");
                    x.Write(Colum.ToString());

                }
            }
            // Runs only after the using block has flushed and closed the file; if any write
            // throws, no message appears.
            MessageBox.Show(NombreArchivo + " grabado en carpeta: " + Ruta);
        }
        /// <summary>
        /// Same HTML output built from a DataTable. Headers are the ColumnName values, a DBNull
        /// cell turns into an empty string, and the result text is left in ClassParametros.Mensaje
        /// for the caller to show instead of opening a message box.
        /// </summary>
        public void AExcel(string Ruta, string NombreArchivo, DataTable dataGridView1)
        {
            using (StreamWriter x = new StreamWriter(new FileStream(Ruta + @"\" + NombreArchivo, FileMode.Create, FileAccess.ReadWrite)))
            {

                StringBuilder Colum = new StringBuilder();
                Colum.Append(@"<!DOCTYPE HTML PUBLIC ""-//W3C//DTD                  HTML 4.0 Transitional//EN"">");
                Colum.Append(@"<html>");
                Colum.Append(@"  <head>");
                Colum.Append(@"<title>www.devjoker.com</title>");
                Colum.Append(@"<meta http-equiv=""Content-Type""                  content=""text/html; charset=UTF-8"" />");
                Colum.Append(@"  </head>");
                Colum.Append(@"<body>");
                Colum.Append(@"<p>");
                Colum.Append(@"<table>");
                Colum.Append(@"<tr style=""font-weight:bold;font-size: 12px;color: white;"">");
                for (int m = 0; m < dataGridView1.Columns.Count; m++)
                {
                    Colum.Append(@"<td bgcolor=""Blue"">" + dataGridView1.Columns[m].ColumnName + "</td>");
                }
                Colum.Append(@"</tr>");
                x.Write(Colum.ToString());

                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    Colum.Remove(0, Colum.Length);
                    Colum.Append(@"<tr >");
                    for (int j = 0; j < dataGridView1.Columns.Count; j++)
                    {
                        Colum.Append(@"<td >" + dataGridView1.Rows[i][j].ToString() + @"</td >");

                    }
                    Colum.Append(@"</tr>");
                    x.Write(Colum.ToString());

                }
            }
            ClassParametros.Mensaje = NombreArchivo + " grabado en carpeta: " + Ruta;
        }
        public int AñoAnterior(string año)
        {
            // The year arrives as text; anything that is not an integer makes Convert.ToInt32
            // throw.
            return Convert.ToInt32(año) - 1;
        }
        /// <summary>
        /// Returns {month, year} for the month before the one given. January wraps to December of
        /// the previous year, so ("1", Y) gives {12, Y-1}, and ("5", Y) gives {4, Y}. The month is
        /// not range-checked, so "0" gives -1.
        /// </summary>
        public int[] MesAnterior(string mes, string Ano)
        {
            int[] MesAño = { Convert.ToInt32(mes), Convert.ToInt32(Ano) };

            if (MesAño[0] == 1)
            {
                MesAño[0] = 12;
                MesAño[1] = MesAño[1] - 1;
            }
            else
            {
                MesAño[0] = MesAño[0] - 1;
            }
            return MesAño;
        }
        public int[] MesSiguiente(string mes, string Ano)
        {
            // Mirror of MesAnterior: December wraps to January of the next year, and any other
            // month just adds one.
            int[] MesAño = { Convert.ToInt32(mes), Convert.ToInt32(Ano) };
            if (MesAño[0] == 12)
            {
                MesAño[0] = 1;
                MesAño[1] = MesAño[1] + 1;
            }
            else
            {
                MesAño[0] = MesAño[0] + 1;
            }
            return MesAño;
        }
        //Retorna Meses correpondient al parametro meses

        public int[] MesesAnteriores(string mes, string Ano, int Meses)
        {
            // Steps back one month at a time through MesAnterior, Meses times. Month 2 with Meses
            // 3 goes 1, 12, 11 and ends at {11, year-1}. Meses of zero or less returns the input
            // month and year unchanged.
            int[] MesAño = { Convert.ToInt32(mes), Convert.ToInt32(Ano) };

            for (int i = 1; i <= Meses; i++)
            {
                MesAño = MesAnterior(MesAño[0].ToString(), MesAño[1].ToString());
            }
            return MesAño;
        }
        /// <summary>
        /// Picks the default month and year for a selector from today's date and returns them as
        /// {month, year}. With Balance, the dia argument is ignored and a fixed day-of-month cutoff
        /// of 12 is used. Without Balance, dia is the cutoff: after it the current month is chosen,
        /// otherwise the previous one.
        /// </summary>
        public int[] MesAñoCbo(bool Balance, int dia)
        {
            int[] Mia = new int[2];
            DateTime fech = DateTime.Now;
            if (Balance)
            {
                // From month 5 on, the previous month is still in the same year, so the year is
                // always the current one here.
                if (fech.Month > 4)
                {
                    if (fech.Day > 12)
                    {
                        Mia[0] = fech.Month;
                    }
                    else
                    {
                        Mia[0] = fech.AddMonths(-1).Month;
                    }
                    Mia[1] = fech.Year;
                }
                else
                {
                    // In the first four months the answer is December of the previous year,
                    // whatever the day.
                    Mia[0] = 12;
                    Mia[1] = fech.AddYears(-1).Year;
                }
            }
            else
            {
                // In January the previous month is December of last year. Both AddMonths(-1) and
                // AddYears(-1) give that year, so either call yields the same result.
                if (fech.Month == 1)
                {
                    if (fech.Day > dia)
                    {
                        Mia[0] = fech.Month;
                        Mia[1] = fech.Year;
                    }
                    else
                    {
                        Mia[0] = fech.AddMonths(-1).Month;
                        Mia[1] = fech.AddYears(-1).Year;
                    }
                }
                else
                {
                    // Example: on day 10 of month 3 with dia 15, the day is not past the cutoff,
                    // so the result is {2, current year}.
                    if (fech.Day > dia)
                    {
                        Mia[0] = fech.Month;
                        Mia[1] = fech.Year;
                    }
                    else
                    {
                        Mia[0] = fech.AddMonths(-1).Month;
                        Mia[1] = fech.AddMonths(-1).Year;
                    }
                }
            }
            return Mia;
        }
        /// <summary>
        /// Returns year and two-digit month joined as one integer: month 3 of year Y gives Y*100+3.
        /// With Aumenta it first moves to the next month, so month 12 rolls over to month 1 of Y+1.
        /// Without Aumenta the month is not range-checked.
        /// </summary>
        public int MesAño(int Mes, int Año, bool Aumenta)
        {
            if (Aumenta)
            {
                if (Mes == 12)
                {
                    Mes = 1;
                    Año++;
                }
                else
                {
                    Mes++;
                }
            }
            return Convert.ToInt32(Año.ToString() + mesp(Mes));
        }
        //Ultimo día del mes con un mes y un año
        public int UltimoDia(int Mes, int Ano)
        {
            // Takes the first of the month, adds one month and steps back one day, which handles
            // month length and leap years: month 2 in a leap year gives 29. A month outside 1 to
            // 12 makes the DateTime constructor throw.
            DateTime f1 = new DateTime(Ano, Mes, 1);
            DateTime f2 = f1.AddMonths(1);
            return f2.AddDays(-1).Day;
        }
        //Ultimo dia del mes en formato fecha
        public DateTime UltimoDiaFecha(int Mes, int Ano)
        {
            // Same calculation as UltimoDia, but returns the full date at midnight instead of only
            // the day number.
            DateTime f1 = new DateTime(Ano, Mes, 1);
            DateTime f2 = f1.AddMonths(1);
            return f2.AddDays(-1);

        }

        /// <summary>
        /// Appends the whole Caracter string Largo times, so ("-", 3) gives "---" and ("ab", 2)
        /// gives "abab". Largo of zero or less gives an empty string.
        /// </summary>
        public string Repli(string Caracter, int Largo)
        {
            StringBuilder RepliLargoCaracter = new StringBuilder();
            for (int i = 1; i <= Largo; i++)
            {
                RepliLargoCaracter.Append(Caracter);
            }
            return RepliLargoCaracter.ToString();
        }


        public void LlenaCeroNulo(string[] Campos, int Fila, ref DataTable Tabla,string Cuantos)
        {
            if (Cuantos == "Todos")
            {
                Fila = 0;
                for (int j = 0; j < Tabla.Rows.Count; j++)
                {
                    for (int i = 0; i < Campos.Length; i++)
                    {
                        if (Tabla.Rows[j][Campos[i]] == DBNull.Value)
                        {
                            Tabla.Rows[j][Campos[i]] = 0;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < Campos.Length; i++)
                {
                    if (Tabla.Rows[Fila][Campos[i]] == DBNull.Value)
                    {
                        Tabla.Rows[Fila][Campos[i]] = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Same zero fill over every grid row. Only cells holding DBNull, as cells bound to a
        /// DataTable do, are changed; a cell whose Value is plain null is left as it is.
        /// </summary>
        public void LlenaCeroNulo(string[] Campos, ref DataGridView Tabla)
        {
            for (int j = 0; j < Tabla.Rows.Count; j++)
            {
                for (int i = 0; i < Campos.Length; i++)
                {
                    if (Tabla.Rows[j].Cells[Campos[i]].Value == DBNull.Value)
                    {
                        Tabla.Rows[j].Cells[Campos[i]].Value = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Replaces DBNull with 0 in every row, but only in columns typed Decimal, Int32, Int64 or
        /// Double. Text, date and other numeric types such as Int16 or Single fall to the default
        /// case and keep their nulls.
        /// </summary>
        public void LlenaCeroNuloTodo(ref DataTable Dt)
        {
            DataColumnCollection Dc = Dt.Columns;
            string Tip = "";
            for (int i = 0; i < Dt.Rows.Count; i++)
            {
                for (int j = 0; j < Dc.Count; j++)
                {
                    Tip = Dc[j].DataType.ToString();

                    switch (Dc[j].DataType.ToString())
                    {
                        default:
                            break;
                        case "System.Decimal":
                            if (Dt.Rows[i][Dc[j].ColumnName] == DBNull.Value)
                            {
                                Dt.Rows[i][Dc[j].ColumnName] = 0;
                            }
                            break;
                        case "System.Int32":
                            if (Dt.Rows[i][Dc[j].ColumnName] == DBNull.Value)
                            {
                                Dt.Rows[i][Dc[j].ColumnName] = 0;
                            }
                            break;
                        case "System.Int64":
                            if (Dt.Rows[i][Dc[j].ColumnName] == DBNull.Value)
                            {
                                Dt.Rows[i][Dc[j].ColumnName] = 0;
                            }
                            break;
                        case "System.Double":
                            if (Dt.Rows[i][Dc[j].ColumnName] == DBNull.Value)
                            {
                                Dt.Rows[i][Dc[j].ColumnName] = 0;
                            }
                            break;
                    }
                }
            }
        }
        public void LlenaCeroNulo(string[] Campos, int Fila, ref DataTable Tabla, bool Todos)
        {
            if (Todos)
            {
                Fila = 0;
                for (int j = 0; j < Tabla.Rows.Count; j++)
                {
                    for (int i = 0; i < Campos.Length; i++)
                    {
                        if (Tabla.Rows[j][Campos[i]] == DBNull.Value)
                        {
                            Tabla.Rows[j][Campos[i]] = 0;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < Campos.Length; i++)
                {
                    if (Tabla.Rows[Fila][Campos[i]] == DBNull.Value)
                    {
                        Tabla.Rows[Fila][Campos[i]] = 0;
                    }
                }
            }
        }
        public void LlenaPositivo(string[] Campos, int Fila, ref DataTable Tabla, bool Todos)
        {
            long Monto = 0;
            if (Todos)
            {
                Fila = 0;
                for (int j = 0; j < Tabla.Rows.Count; j++)
                {
                    for (int i = 0; i < Campos.Length; i++)
                    {
                        Monto = 0;
                        if (Int64.TryParse(Tabla.Rows[j][Campos[i]].ToString(), out Monto))
                        {
                            if (Monto < 0)
                                Tabla.Rows[j][Campos[i]] = (Monto * -1).ToString();
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < Campos.Length; i++)
                {
                    Monto = 0;
                    if (Int64.TryParse(Tabla.Rows[Fila][Campos[i]].ToString(), out Monto))
                    {
                        if (Monto < 0)
                            Tabla.Rows[Fila][Campos[i]] =(Monto * -1).ToString();
                    }
                }
            }
        }
        public void LlenaCeroEspacio(string[] Campos, int Fila, ref DataTable Tabla, bool Todos)
        {
            if (Todos)
            {
                Fila = 0;
                for (int j = 0; j < Tabla.Rows.Count; j++)
                {
                    for (int i = 0; i < Campos.Length; i++)
                    {
                        if ((Tabla.Rows[j][Campos[i]] == DBNull.Value)||(Tabla.Rows[j][Campos[i]].ToString().Trim()==""))
                        {
                            Tabla.Rows[j][Campos[i]] = "0";
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < Campos.Length; i++)
                {
                    if ((Tabla.Rows[Fila][Campos[i]] == DBNull.Value) || (Tabla.Rows[Fila][Campos[i]].ToString().Trim() == ""))
                    {
                        Tabla.Rows[Fila][Campos[i]] = "0";
                    }
                }
            }
        }
        public void LlenaEspacioNulo(string[] Campos,bool Todos, int Fila, ref DataTable Tabla,string Tipo)
        {
            if (Todos)
            {
                Fila = 0;
                for (int j = 0; j < Tabla.Rows.Count; j++)
                {
                    for (int i = 0; i < Campos.Length; i++)
                    {
                        if (Tabla.Rows[j][Campos[i]] == DBNull.Value)
                        {
                            switch (Tipo)
                            {
                                case "c":
                                    Tabla.Rows[j][Campos[i]] = "";
                                    break;
                                case "n":
                                    Tabla.Rows[j][Campos[i]] = 0;
                                    break;
                                case "f":
                                    Tabla.Rows[j][Campos[i]] =new DateTime(1900, 1, 1);
                                    break;
                            }
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < Campos.Length; i++)
                {
                    if (Tabla.Rows[Fila][Campos[i]] == DBNull.Value)
                    {
                        switch (Tipo)
                        {
                            case "c":
                                Tabla.Rows[Fila][Campos[i]] = "";
                                break;
                            case "n":
                                Tabla.Rows[Fila][Campos[i]] = 0;
                                break;
                            case "f":
                                Tabla.Rows[Fila][Campos[i]] = new DateTime(1900, 1, 1);
                                break;
                        }
                    }
                }
            }
        }
        public double [] Piva(DateTime Fecha)
        {
            //0-Iva Cálculo
            //1-Iva tota
            //2-Iva total sin normalizar
            //3-Límite Credito
            //4-Alicuota Directa
            //5-Límite Directa
            double[] RetPiva = new double[]{0.19 ,1.19 ,0.1781528363806845 , 6.263157894736842 , 5.2631578947368425 , 0.1596638655462185 };
            DateTime[,] M = { { new DateTime(1994, 1, 1), new DateTime(2003, 09, 30) }, { new DateTime(2003, 10, 1), new DateTime(2010, 12, 31) }, { new DateTime(2011, 1, 1), new DateTime(2020, 12, 31) } };
            double[,] Iv = { { 0.18, 1.18, 0.16933207902163688, 6.555555555555555, 5.555555555555555, 0.15254237288135594 }, { 0.19, 1.19, 0.1781528363806845, 6.263157894736842, 5.2631578947368425, 0.1596638655462185 }, { 0.19, 1.19, 0.1781528363806845, 6.263157894736842, 5.2631578947368425, 0.1596638655462185 } };
            // Boundaries are inclusive. When Fecha falls in a range of M, all six values are
            // replaced by the matching row of Iv. A date before the first range or after the last
            // keeps the values set when RetPiva was created.
            for (int i = 0; i < M.GetLength(0); i++)
            {
                if (Fecha >= M[i, 0] && Fecha <= M[i, 1])

                    for (int j = 0; j < 6; j++)
                    {
                        RetPiva[j] = Iv[i, j];
                    }
            }
            return RetPiva;
        }
        public string NumNull(string Monto)
        {
            return (0).ToString();
        }
        public string ConvfechaAno(DateTime Fecha)
        {
            // Day and month are padded to two digits, so the 5th of month 3 gives "-03-05". The
            // time part comes from ToLongTimeString, whose format follows the current culture.
            string Dia =Fecha.Day.ToString().PadLeft(2, Convert.ToChar("0"));
            string Mes = Fecha.Month.ToString().PadLeft(2, Convert.ToChar("0"));
            string Ano = Fecha.Year.ToString();
            string Hora = Fecha.ToLongTimeString();
            return Ano + "-" + Mes + "-" + Dia + " " + Hora;
        }
        public string ConvFechaAñoSql(DateTime fecha)
        {
            string fec = "";
            // Access takes a date literal between # signs with the time included; every other
            // database gets a quoted yyyyMMdd string, so the time of day is dropped.
            if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
            {
                fec = "#" + ConvfechaAno(fecha) + "#";
            }
            else
            {
                fec = "'" + Convert.ToDateTime(fecha).ToString("yyyyMMdd") + "'";
            }
            return fec;
        }
        public string QuitarAp(string cadena)
        {
            // Doubles each single quote, so "d'x" becomes "d''x" and reads as one quote inside a
            // single-quoted SQL literal.
            cadena = cadena.Replace("'", "''");
            return cadena;
        }
        /// <summary>
        /// Convertir a Peso Evalua si posee 3 digitos devuelve el total en espanol y si posee mas digitos a la isquierda lo repite en words
        /// </summary>
        /// <param name="Valor">Valor a Convertir</param>
        /// <param name="Largo">Largo del String del paramentro words</param>
        /// <returns>Cadena en espanol del Valor, con el parametro words Reformateado si es que hay mas de 3 digitos negativos o positivos</returns>
        public string[] Cantpal(long Valor, int Largo)
        {
            // Aretornar and String refer to the same array. Slot 0 holds the full words, slot 1
            // the first line and slot 2 the remainder.
            string[] String;
            string[] Aretornar = new string[3];
            Aretornar[0] = Cantpal(Valor);
            Aretornar[1] = "";
            Aretornar[2] = "";
            String = Aretornar;
            if (String[0].Trim().Length <= Largo)
            {
                String[1] = String[0];
                String[2] = "";
            }
            else
            {
                // Walks back from index Largo to the nearest space and splits there; slot 2 keeps
                // that leading space. "CIENTO CUARENTA Y CINCO PESOS" with Largo 10 splits at
                // index 6 into "CIENTO" and " CUARENTA Y CINCO PESOS". If no space is found, slots
                // 1 and 2 stay empty.
                int i = Largo;
                for (int j = i; j >= 0; j--)
                {
                    if (String[0].Substring(j, 1) == " ")
                    {
                        String[1] = String[0].Substring(0, j);
                        String[2] = String[0].Substring(j);
                        break;
                    }
                }
            }
            return String;
        }
        /// <summary>
        /// Evalua si posee mas de 3 digitos el valor a convertir AUTOMATICO
        /// </summary>
        /// <param name="Valor">Valor a Convertir</param>
        /// <returns>Cadena en espanol</returns>
        public string Cantpal(long Valor)
        {
            // Negative amounts are spelled as their absolute value, with no word for the sign.
            if (Valor < 0)
            {
                Valor = Valor * -1;
            }
            // Starts from the currency word; every later group of words is inserted in front, so
            // the text grows from the units toward the millions.
            StringBuilder LargStr = new StringBuilder(" PESOS");
            string cadena;
            StringBuilder String = new StringBuilder();
            string starCad = Valor.ToString().Trim();
            string n = "0";
            // n keeps the last three digits, or the whole number when it is shorter, and cadena
            // its last two digits. The units and tens are spelled from cadena first.
            if (starCad.Length < 3)
            {
                n = starCad.Trim();
                if (starCad.Length < 2)
                    cadena = n.Trim();
                else
                    cadena = n.Substring(n.Length - 2);
            }
            else
            {
                n = starCad.Substring(starCad.Length - 3);
                cadena = n.Substring(n.Length - 2);
            }
            // Worked case for 2145: n is "145" and cadena "45". Decuni gives "CINCO", then " Y "
            // and "CUARENTA" are inserted, then "CIENTO", and the thousands step adds "DOS MIL ",
            // which gives "DOS MIL CIENTO CUARENTA Y CINCO PESOS".
            LargStr.Insert(0, Decuni(cadena, ""));
            // From 31 to 99 the tens word is spelled apart from the units, with " Y " only when
            // the last digit is not zero. 40 gives "CUARENTA PESOS", while values up to 30 are
            // complete words taken from Decuni.
            if (Convert.ToInt32(cadena) > 30 && Convert.ToInt32(cadena) < 100)
            {
                if (ClassEstatica.Rigth(Valor.ToString().Trim(), 1) != "0")
                {
                    LargStr.Insert(0, " Y ");
                }
                LargStr.Insert(0, Decena(cadena, ""));
            }
            // Centena reads the hundreds digit of n; with zero hundreds it adds only a space.
            if (Valor > 99)
            {
                LargStr.Insert(0, Centena(n, "") + " ");
            }
            if (Valor > 999)
            {
                // ParamDecena gives the start and length of the thousands group, the up to three
                // digits left of the last three. For 1045000 that group is "045".
                int[] ParamDecena = this.ParamDecena(Valor, "MIL");
                n = starCad.Substring(ParamDecena[0], ParamDecena[1]);
                if (Convert.ToInt32(n) > 0)
                {
                    // Leading zeros are dropped before the last two digits are taken, so the
                    // thousands group "045" is spelled from "45".
                    ParamDecena = this.ParamDecena(Convert.ToInt64(n), "DECENA");
                    cadena = Convert.ToInt32(n).ToString().Trim().Substring(ParamDecena[0], ParamDecena[1]);
                    LargStr.Insert(0, Decuni(cadena, "") + " MIL ");
                    if (Convert.ToInt32(cadena) > 30 && Convert.ToInt32(cadena) < 100)
                    {
                        if (cadena.ToString().Trim().Substring(1, 1) != "0")
                        {
                            LargStr.Insert(0, " Y ");
                        }
                        LargStr.Insert(0, Decena(cadena, ""));
                    }
                    // The raw group still has its leading zeros, so "045" passes this length
                    // check; Centena then finds hundreds digit 0 and adds only a space.
                    if (n.Trim().Length > 2)
                    {
                        LargStr.Insert(0, Centena(n, "") + " ");
                    }
                }
            }

            // Handles the millions group, every digit left of the last six. A value of exactly 1
            // in the group gives "MILLON", and any other value gives "MILLONES". When the last six
            // digits are all zero, "DE " is appended, as in "UN MILLON DE PESOS". A group of more
            // than three digits is read as this function reads thousands, so 2500 millions gives
            // "DOS MIL QUINIENTOS MILLONES".
            if (Valor > 999999)
            {
                int[] ParamDecena;
                n = starCad.Substring(0, starCad.Length - 6);
                if (n.Length > 3)
                {
                    // The recursive call spells the group as a plain amount, and the last six
                    // characters, " PESOS", are cut off before "MILLONES" is added.
                    string Miles = Cantpal(Convert.ToInt64(n));
                    LargStr.Insert(0, Miles.Substring(0, Miles.Length - 6) + " MILLONES " + (ClassEstatica.Rigth(starCad, 6) == "000000" ? "DE " : ""));
                }
                else if (Convert.ToInt32(n) > 0)
                {
                    ParamDecena = this.ParamDecena(Convert.ToInt64(n), "DECENA");
                    cadena = n.Substring(ParamDecena[0], ParamDecena[1]);
                    String.Remove(0, String.Length);
                    String.Append(Decuni(cadena, ""));
                    if (Convert.ToInt32(n) == 1)
                    {
                        String.Append(" MILLON ");
                    }
                    else
                    {
                        String.Append(" MILLONES ");
                    }
                    if (ClassEstatica.Rigth(Valor.ToString().Trim(), 6) == "000000")
                    {
                        String.Append("DE ");
                    }
                    LargStr.Insert(0, String);
                    if (Convert.ToInt32(cadena) > 30 && Convert.ToInt32(cadena) < 100)
                    {
                        if (cadena.Substring(1, 1) != "0")
                        {
                            LargStr.Insert(0, " Y ");
                        }
                        LargStr.Insert(0, Decena(cadena, ""));
                    }
                    if (n.Trim().Length > 2)
                    {
                        LargStr.Insert(0, Centena(n, "") + " ");
                    }
                }
            }
            return LargStr.ToString();
        }
        /// <summary>
        /// Returns {start, length} for a Substring of the number's digits. "MIL" marks the up to
        /// three digits left of the last three: length 4 gives {0,1}, length 5 gives {0,2} and
        /// length 7 gives {1,3}. "MILLON" does the same left of the last six. "DECENA" marks the
        /// last one or two digits of a number of one to three digits. Any other case, a too-short
        /// number or a null Cual leaves {0,0}.
        /// </summary>
        public int[] ParamDecena(long Valor, string Cual)
        {
            int[] Devolver = new int[2];
            string b = Cual;
            if (b != null)
            {
                int largo;
                int Pos;
                switch (b)
                {
                    case "MIL":
                        if (Valor.ToString().Length > 3)
                        {
                            largo = Valor.ToString().Trim().Length;
                            for (Pos = 1; Pos <= 3; Pos++)
                            {
                                // Each pass widens the group by one digit and stops once it
                                // reaches the first digit, so the group never exceeds three
                                // digits.
                                Devolver[0] = largo - 3 - Pos;
                                Devolver[1] = Pos;
                                if (largo - 3 - Pos == 0)
                                    break;
                            }
                        }
                        break;
                    case "MILLON":
                        if (Valor.ToString().Length > 6)
                        {
                            largo = Valor.ToString().Trim().Length;
                            for (Pos = 1; Pos <= 3; Pos++)
                            {
                                Devolver[0] = largo - 6 - Pos;
                                Devolver[1] = Pos;
                                if (largo - 6 - Pos == 0)
                                    break;
                            }
                        }
                        break;
                    case "DECENA":
                        // For three digits the tens and units start at index 1, so 145 gives
                        // {1,2}, which is "45".
                        if (Valor.ToString().Length == 3)
                        {
                            Devolver[0] = 1;
                            Devolver[1] = 2;
                        }
                        else if (Valor.ToString().Length == 2)
                        {
                            Devolver[0] = 0;
                            Devolver[1] = 2;
                        }
                        else if (Valor.ToString().Length == 1)
                        {
                            Devolver[0] = 0;
                            Devolver[1] = 1;
                        }
                        break;
                }
            }
            return Devolver;
        }
        /// <summary>
        /// Evalua el indice del parametro Det y convierte el Valor en Palabra
        /// </summary>
        /// <param name="Det">Posicion del Arreglo</param>
        /// <param name="Paltra">Palabra que, previo a la funcion, se llena con un String.empty</param>
        /// <returns>Palbra en espanol que remplaza los valores nulos del arreglo</returns>
        public string Centena(string Det, string Paltra)
        {
            // Takes the third digit from the right as the hundreds digit. An exact hundred such as
            // "100" gives "CIEN", and "CIENTO" is used when the last two digits are not "00", so
            // "145" gives "CIENTO".
            int Pos = Convert.ToInt32(Det.Substring(Det.Length - 3, 1));
            string[] centena;
            string[] a = new string[10];
            a[0] = "";
            a[1] = "CIEN";
            a[2] = "DOSCIENTOS";
            a[3] = "TRESCIENTOS";
            a[4] = "CUATROCIENTOS";
            a[5] = "QUINIENTOS";
            a[6] = "SEISCIENTOS";
            a[7] = "SETECIENTOS";
            a[8] = "OCHOCIENTOS";
            a[9] = "NOVECIENTOS";
            centena = a;
            // Det.Substring(1) is the last two digits only when Det has exactly three characters,
            // which is what Cantpal passes here.
            if (Det.Substring(1) != "00") centena[1] = "CIENTO";
            Paltra = centena[Pos];
            return Paltra;
        }
        /// <param name="Det">Posicion del Arreglo</param>
        /// <param name="Paltra">Palabra que, previo a la funcion, se llena con un String.empty</param>
        /// <returns>Palbra en espanol que remplaza los valores nulos del arreglo</returns>
        public string Decena(string Det, string Paltra)
        {
            // Reads the tens digit, the second character from the right, so Det needs at least two
            // characters. Cantpal calls it only for values from 31 to 99, which map to TREINTA
            // through NOVENTA.
            int Pos = Convert.ToInt32(Det.Substring(Det.Length - 2, 1));
            string[] decena;
            string[] a = new string[10];
            a[0] = "";
            a[1] = "UN";
            a[2] = "DOS";
            a[3] = "TREINTA";
            a[4] = "CUARENTA";
            a[5] = "CINCUENTA";
            a[6] = "SESENTA";
            a[7] = "SETENTA";
            a[8] = "OCHENTA";
            a[9] = "NOVENTA";
            decena = a;
            Paltra = decena[Pos];
            return Paltra;
        }
        /// <param name="Det">Posicion del Arreglo</param>
        /// <param name="Paltra">Palabra que, previo a la funcion, se llena con un String.empty</param>
        /// <returns>Palbra en espanol que remplaza los valores nulos del arreglo</returns>
        public string Decuni(string Det, string Paltra)
        {
            // Det holds a number below 100. From 0 to 9 it gives the unit word, with "" for zero,
            // and from 10 to 30 it uses the table of complete words below.
            int Pos = Convert.ToInt32(Det);

            // Above 30 only the units digit is kept, so "45" gives "CINCO" and the tens word is
            // left to Decena.
            if (Pos > 30)
                Pos = Convert.ToInt32(Pos.ToString().Trim().Substring(1));
            string[] unidad;
            string[] a;
            if (Pos < 10 || Pos > 30)
            {
                a = new string[10];
                a[0] = "";
                a[1] = "UN";
                a[2] = "DOS";
                a[3] = "TRES";
                a[4] = "CUATRO";
                a[5] = "CINCO";
                a[6] = "SEIS";
                a[7] = "SIETE";
                a[8] = "OCHO";
                a[9] = "NUEVE";
                unidad = a;
                Paltra = unidad[Pos];
            }
            else
            {
                a = new string[21];
                a[0] = "DIEZ";
                a[1] = "ONCE";
                a[2] = "DOCE";
                a[3] = "TRECE";
                a[4] = "CATORCE";
                a[5] = "QUINCE";
                a[6] = "DIECISEIS";
                a[7] = "DIECISIETE";
                a[8] = "DIECIOCHO";
                a[9] = "DIECINUEVE";
                a[10] = "VEINTE";
                a[11] = "VEINTIUNO";
                a[12] = "VEINTIDOS";
                a[13] = "VEINTITRES";
                a[14] = "VEINTICUATRO";
                a[15] = "VEINTICINCO";
                a[16] = "VEINTISEIS";
                a[17] = "VEINTISIETE";
                a[18] = "VEINTIOCHO";
                a[19] = "VEINTINUEVE";
                a[20] = "TREINTA";
                unidad = a;
                Paltra = unidad[Pos - 10];
            }
            return Paltra;
        }
        /// <summary>
        /// Sums debit minus credit for every row whose PCTCODI equals Cuenta, over months Desde to
        /// Hasta, reading the PCTDEmm and PCTHAmm columns. With Desde 1, Hasta 2, PCTDE01 100,
        /// PCTHA01 30, PCTDE02 50 and a null PCTHA02, the result is 100-30+50-0 = 120. Rows that
        /// match nothing give 0.
        /// </summary>
        public long TotCuenta(ref DataTable Dt,int Cuenta,int Desde,int Hasta)
        {
            long Retornar = 0;
            // The filter is text, so account 1101 becomes "PCTCODI=1101" and the column must
            // compare as a number.
            DataRow[] Dr = Dt.Select("PCTCODI=" + Cuenta);
            if (Dr.Length > 0)
            {
                string Mes;
                for (int i = 0; i < Dr.Length; i++)
                {
                    for (int j = Desde; j <= Hasta; j++)
                    {
                        Mes = mesp(j);
                        // Null month cells are written back as 0 in the table itself, so this
                        // method changes the caller's data as well as reading it.
                        if (Dr[i]["PCTDE" + Mes] == DBNull.Value)
                            Dr[i]["PCTDE" + Mes] = 0;
                        if (Dr[i]["PCTHA" + Mes]==DBNull.Value)
                            Dr[i]["PCTHA" + Mes] = 0;

                        // Values are read back through long.Parse, so a month amount with a
                        // fractional part throws a FormatException.
                        Retornar += long.Parse(Dr[i]["PCTDE"+Mes].ToString()) - long.Parse(Dr[i]["PCTHA" + Mes].ToString());
                        
                    }
                }
            }
            return Retornar;
        }
        /// <summary>
        /// Same month-by-month debit minus credit for one row that is already known, with nulls
        /// written back into it as 0.
        /// </summary>
        public long TotCuenta(DataRow Dr, int Desde, int Hasta)
        {
            long Retornar = 0;
            string Mes;
            for (int j = Desde; j <= Hasta; j++)
            {
                Mes = mesp(j);
                if (Dr["PCTDE" + Mes] == DBNull.Value)
                    Dr["PCTDE" + Mes] = 0;
                if (Dr["PCTHA" + Mes] == DBNull.Value)
                    Dr["PCTHA" + Mes] = 0;

                Retornar += long.Parse(Dr["PCTDE" + Mes].ToString()) - long.Parse(Dr["PCTHA" + Mes].ToString());

            }
            return Retornar;
        }
        /// <summary>
        /// Mes con dos dígitos: 3 da "03", 12 da "12"; un número más largo queda igual.
        /// </summary>
        public string mesp(int Mes)
        {
            return Mes.ToString().PadLeft(2, '0');
        }
        public long Totmatriz(long[] Matriz)
        {
            // Plain sum of every element; an empty array gives 0.
            long Total = 0;
            for (int i = 0; i < Matriz.Length; i++)
            {
                Total += Matriz[i];
            }
            return Total;
        }
        /// <summary>
        /// La columna 0 de Dt es el valor y la columna 1 lo que se muestra.
        /// </summary>
        public void LlenaCombo(ref ComboBox Combo, DataTable Dt)
        {
            // The table needs at least two columns: the first becomes the selected value and the
            // second the shown text.
            Combo.DataSource = Dt;
            Combo.ValueMember = Dt.Columns[0].ColumnName;
            Combo.DisplayMember = Dt.Columns[1].ColumnName;
        }
        /// <summary>
        /// Tipo que SqlGraba usa para armar el valor, desde el nombre del tipo .NET del campo.
        /// </summary>
        public string CampoTipo(string Tipo)
        {
            // Types not listed, for example System.Int16 or System.Single, return an empty string.
            string Tipos = "";
            switch (Tipo)
            {
                case "System.Int32":
                case "System.Int64":
                case "System.Double":
                case "System.Decimal":
                    Tipos = "Numero";
                    break;
                case "System.String":
                    Tipos = "Caracter";
                    break;
                case "System.DateTime":
                    Tipos = "Fecha";
                    break;
                case "System.Boolean":
                    Tipos = "Boleano";
                    break;
            }
            return Tipos;
        }
        public DataTable Tabla(string Tabla, string Were, string Conexion)
        {
            // Were is appended straight after the table name, so it must start with a space, as in
            // " WHERE PCTCODI=1". An empty Were reads the whole table.
            return this.Tabla(new StringBuilder("SELECT * FROM " + Tabla + Were), Conexion);
        }
        public DataTable Tabla(StringBuilder Sql, string Conexion)
        {
            return Tabla(Sql, Conexion, new object[0]);
        }
        /// <summary>
        /// Como la anterior, con los valores de Sql pasados como parámetros ("?" en orden).
        /// </summary>
        public DataTable Tabla(StringBuilder Sql, string Conexion, object[] Valores)
        {
            DataTable Dt = new DataTable();
            // The adapter gets a connection string, not a connection; Fill opens its own
            // connection and closes it when done.
            OleDbDataAdapter Da = new OleDbDataAdapter(Sql.ToString(), Conexion);
            foreach (object Valor in Valores)
            {
                // OLE DB ignores parameter names and binds by position, so the order of Valores
                // must follow the order of the "?" markers in Sql.
                Da.SelectCommand.Parameters.AddWithValue("?", Valor);
            }
            Da.Fill(Dt);
            return Dt;
        }
        /// <summary>
        /// Dígito verificador del RUT (módulo 11): "0" a "9" o "K". 12345678 da "5".
        /// </summary>
        public string validarut(int Rut)
        {
            int Suma = 0;
            int Factor = 2;
            // Takes digits from the right and multiplies them by 2, 3, 4, 5, 6, 7, then 2 again.
            // For 12345678 the products are 16, 21, 24, 25, 24, 21, 4 and 3, which sum to 138, and
            // 138 mod 11 is 6, so the digit is 11-6 = 5.
            for (int Resto = Math.Abs(Rut); Resto > 0; Resto /= 10)
            {
                Suma += (Resto % 10) * Factor;
                Factor = Factor == 7 ? 2 : Factor + 1;
            }
            int Digito = 11 - (Suma % 11);
            // A remainder of 0 would give 11, which maps to "0", and 10 maps to "K". Rut 0 has sum
            // 0 and so gives "0".
            return Digito == 11 ? "0" : Digito == 10 ? "K" : Digito.ToString();
        }
        public StringBuilder LlenaStb(string[] Arr)
        {
            // Joins the items with ";" and no trailing separator, so {"a","b"} gives "a;b". An
            // empty array gives an empty builder.
            StringBuilder Stb = new StringBuilder();

            for (int i = 0; i < Arr.Length; i++)
            {
                if (i > 0)
                {
                    Stb.Append(";");
                }
                Stb.Append(Arr[i]);
            }

            return Stb;
        }
        /// <summary>
        /// Nombre del libro del año en la carpeta de la empresa: las tres primeras letras del libro,
        /// el código de la empresa en tres dígitos y el año en dos ("HON" + "010" + "24"). El
        /// detalle de honorarios es el mismo nombre con "HOD".
        /// </summary>
        public string NombreLibro(string Libro, string Mes, string Año)
        {
            // The year is padded and its last two characters kept, so "5" gives "05" and a
            // four-digit year gives its last two digits. Libro must have at least three
            // characters; the Mes argument is not used here.
            string Anio = Año.Trim().PadLeft(2, '0');
            return Libro.Substring(0, 3).ToUpper() + ClassParametros.CodigoCliente.ToString("000") + Anio.Substring(Anio.Length - 2);
        }
        /// <summary>
        /// Writes the check digit from validarut into CampoDv for each row whose CampoRut text
        /// parses as an int. Rows with empty, null or non-numeric RUTs are left unchanged.
        /// </summary>
        public void LlenaDv(ref DataTable Dt, string CampoRut, string CampoDv)
        {
            int Rut;
            for (int i = 0; i < Dt.Rows.Count; i++)
            {
                if (int.TryParse(Dt.Rows[i][CampoRut].ToString(), out Rut))
                {
                    Dt.Rows[i][CampoDv] = validarut(Rut);
                }
            }
        }
        /// <summary>
        /// Separa un RUT como "12.345.678-5": [0] el número sin dígito ("12345678"), [1] el número
        /// con su dígito ("12345678-5") y [2] el dígito ("5").
        /// </summary>
        public string[] RutConDv(string Rut)
        {
            // Dots, dashes, spaces and commas are removed, and the last character left is taken as
            // the check digit. The digit is upper-cased, so "k" becomes "K", but it is not checked
            // against validarut.
            string Limpio = Rut.Replace(".", "").Replace("-", "").Replace(" ", "").Replace(",", "").Trim();
            string[] Partes = { "", "", "" };
            // One character or fewer cannot hold both a number and a digit, so all three parts
            // stay empty.
            if (Limpio.Length > 1)
            {
                Partes[0] = Limpio.Substring(0, Limpio.Length - 1);
                Partes[2] = Limpio.Substring(Limpio.Length - 1).ToUpper();
                Partes[1] = Partes[0] + "-" + Partes[2];
            }
            return Partes;
        }
        public void LlenaMatriz(ref string[] Matriz, string Valor)
        {
            // Overwrites every element in place, so the caller's array holds Valor in all
            // positions afterwards.
            for (int i = 0; i < Matriz.Length; i++)
            {
                Matriz[i] = Valor;
            }
        }
        /// <summary>
        /// Texto de largo exacto: se corta o se completa con espacios a la derecha.
        /// </summary>
        public string RtLargo(string Texto, int Largo)
        {
            // A null Texto becomes spaces. "ABC" with Largo 5 gives "ABC  ", and "ABCDEF" with
            // Largo 3 gives "ABC".
            Texto = Texto ?? "";
            return Texto.Length > Largo ? Texto.Substring(0, Largo) : Texto.PadRight(Largo);
        }
        public string ReempalzaÑ(string Texto)
        {
            // Only the Ñ and ñ letters are changed; other accented letters pass through as they
            // are.
            return Texto.Replace("Ñ", "N").Replace("ñ", "n");
        }
        /// <summary>
        /// Quita tildes y los caracteres que el archivo de ancho fijo no admite (entre ellos el
        /// separador ";"); deja letras, dígitos, espacios, la Ñ y . , - &amp;.
        /// </summary>
        public string Caracraros(string Texto)
        {
            StringBuilder Limpio = new StringBuilder();
            foreach (char C in Texto)
            {
                // La letra sin su tilde; la Ñ se queda como está.
                char Letra = "Ññ".IndexOf(C) >= 0 ? C : C.ToString().Normalize(NormalizationForm.FormD)[0];
                // A character is kept when it is Ñ, ñ, a space or one of . , - & or an ASCII
                // letter or digit once its accent is removed. "Año; Café" becomes "Año Cafe": the
                // ";" is dropped and the é loses its accent.
                if ("Ññ .,-&".IndexOf(Letra) >= 0 || (Letra < 128 && char.IsLetterOrDigit(Letra))) Limpio.Append(Letra);
            }
            return Limpio.ToString();
        }
        /// <summary>
        /// Separa el nombre de una persona ("NOMBRES PATERNO MATERNO") en apellido paterno, apellido
        /// materno y nombres, cada uno de hasta 20 caracteres.
        /// </summary>
        public string[] RsDesglose(string Nombre)
        {
            string[] Partes = { "", "", "" };
            // Empty entries are removed, so repeated spaces do not create empty words, and a blank
            // name leaves all three parts empty.
            string[] Palabras = Nombre.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // One word goes to the paternal slot. Two words "A B" give paternal "B", names "A" and
            // an empty maternal slot. With "A B C D" the last two words, "C" and "D", become the
            // surnames and "A B" the names.
            if (Palabras.Length == 1)
            {
                Partes[0] = Palabras[0];
            }
            else if (Palabras.Length == 2)
            {
                Partes[0] = Palabras[1];
                Partes[2] = Palabras[0];
            }
            else if (Palabras.Length > 2)
            {
                Partes[0] = Palabras[Palabras.Length - 2];
                Partes[1] = Palabras[Palabras.Length - 1];
                Partes[2] = string.Join(" ", Palabras, 0, Palabras.Length - 2);
            }
            for (int i = 0; i < Partes.Length; i++)
            {
                Partes[i] = Partes[i].Length > 20 ? Partes[i].Substring(0, 20) : Partes[i];
            }
            return Partes;
        }
        public string ConexionExcel(string Archivo)
        {
            // Uses the ACE OLE DB provider for Excel workbooks; HDR=YES makes the first row of
            // each sheet supply the column names.
            return "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + Archivo + ";Extended Properties=\"Excel 12.0;HDR=YES\"";
        }
        /// <summary>
        /// Hojas del libro; cada fila trae TABLE_NAME, por ejemplo "Hoja1$".
        /// </summary>
        public DataTable RecuperaEstruExcel(string Archivo)
        {
            OleDbConnection Cn = new OleDbConnection(ConexionExcel(Archivo));
            Cn.Open();
            // The fourth restriction filters on TABLE_TYPE "TABLE", so the result lists the sheets
            // and named ranges that the provider reports as tables.
            DataTable Dt = Cn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            Cn.Close();
            return Dt;
        }
        public DataTable RecuperaHojaExcel(string Archivo, string Hoja)
        {
            return RecuperaHojaExcel(Archivo, Hoja, "");
        }
        public DataTable RecuperaHojaExcel(string Archivo, string Hoja, string Were)
        {
            // The sheet name is wrapped in brackets, so "Hoja1$" becomes "[Hoja1$]". Were follows
            // after a space and may hold a WHERE clause or be empty.
            return Tabla(new StringBuilder("SELECT * FROM [" + Hoja + "] " + Were), ConexionExcel(Archivo));
        }
    }
}
