// Part of the OLE DB stand-in (see OleDbConnection.cs): reads every sheet of a workbook (xls or xlsx, with the
// NuGet package ExcelDataReader) into table "Sheet$" of the in-memory SQLite database that serves it. The
// first row gives the column names; a column is DOUBLE, DATE or text as most of its first 8 data rows are.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using ExcelDataReader;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Carga reads each sheet of the workbook, drops rows whose cells are all blank, and passes the
    /// rest to Hoja. Hoja names and types the columns, creates the table, and inserts every row
    /// after the first in one transaction. TipoCelda classifies each cell for both steps.
    /// </summary>
    internal static class LibroExcel
    {
        internal static void Carga(string Archivo, SqliteConnection Base)
        {
            using (FileStream Flujo = File.Open(Archivo, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader Lector = ExcelReaderFactory.CreateReader(Flujo))
            {
                do
                {
                    List<object[]> Filas = new List<object[]>();
                    while (Lector.Read())
                    {
                        object[] Fila = new object[Lector.FieldCount];
                        bool Vacia = true;
                        for (int c = 0; c < Fila.Length; c++)
                        {
                            Fila[c] = Lector.GetValue(c);
                            if (Fila[c] != null && Fila[c].ToString().Trim().Length > 0) Vacia = false;
                        }
                        if (!Vacia) Filas.Add(Fila);
                    }
                    Hoja(Lector.Name + "$", Filas, Base);
                } while (Lector.NextResult());
            }
        }

        private static void Hoja(string Tabla, List<object[]> Filas, SqliteConnection Base)
        {
            int Columnas = 0;
            foreach (object[] Fila in Filas) Columnas = Math.Max(Columnas, Fila.Length);
            string[] Nombres = new string[Columnas];
            string[] Tipos = new string[Columnas];
            HashSet<string> Usados = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int c = 0; c < Columnas; c++)
            {
                // Here the first row is always the header, whatever the connection string says.
                // With HDR=No, the real provider names the columns F1, F2 and so on, and returns
                // the first row as data.
                object Titulo = Filas.Count > 0 && c < Filas[0].Length ? Filas[0][c] : null;
                string Nombre = Titulo == null || Titulo.ToString().Trim().Length == 0 ? "F" + (c + 1) : Titulo.ToString().Trim();
                for (int k = 1; !Usados.Add(Nombre); k++) Nombre = Nombre + k;
                Nombres[c] = Nombre;
                // As the provider: the type most of the first 8 data rows hold (a tie goes to numbers).
                int Numeros = 0, Fechas = 0, Textos = 0;
                for (int r = 1; r < Filas.Count && r <= 8; r++)
                {
                    string Tipo = TipoCelda(c < Filas[r].Length ? Filas[r][c] : null);
                    if (Tipo == "DOUBLE") Numeros++; else if (Tipo == "DATE") Fechas++; else if (Tipo != null) Textos++;
                }
                Tipos[c] = Numeros > 0 && Numeros >= Fechas && Numeros >= Textos ? "DOUBLE" : Fechas > Textos ? "DATE" : "LONGCHAR";
            }

            StringBuilder Crea = new StringBuilder("CREATE TABLE [" + Tabla + "] (");
            StringBuilder Inserta = new StringBuilder("INSERT INTO [" + Tabla + "] VALUES (");
            for (int c = 0; c < Columnas; c++)
            {
                Crea.Append((c > 0 ? ", [" : "[") + Nombres[c] + "] " + Tipos[c]);
                Inserta.Append(c > 0 ? ", ?" : "?");
            }
            if (Columnas == 0) Crea.Append("F1 LONGCHAR");
            using (SqliteCommand Cmd = new SqliteCommand(Crea.Append(")").ToString(), Base)) Cmd.ExecuteNonQuery();
            if (Columnas == 0) return;

            using (SqliteTransaction Tran = Base.BeginTransaction())
            using (SqliteCommand Cmd = new SqliteCommand(Inserta.Append(")").ToString(), Base, Tran))
            {
                for (int r = 1; r < Filas.Count; r++)
                {
                    Cmd.Parameters.Clear();
                    for (int c = 0; c < Columnas; c++)
                    {
                        object V = c < Filas[r].Length ? Filas[r][c] : null;
                        // A cell of another type than its column's is NULL, as the provider returns it.
                        if (TipoCelda(V) != Tipos[c]) V = DBNull.Value;
                        else if (Tipos[c] == "LONGCHAR") V = Convert.ToString(V, CultureInfo.InvariantCulture);
                        else V = JetSql.ValorSqlite(V);
                        Cmd.Parameters.Add(new SqliteParameter { Value = V });
                    }
                    Cmd.ExecuteNonQuery();
                }
                Tran.Commit();
            }
        }

        private static string TipoCelda(object V)
        {
            if (V == null || V.ToString().Trim().Length == 0) return null;
            return V is double ? "DOUBLE" : V is DateTime ? "DATE" : "LONGCHAR";
        }
    }
}
