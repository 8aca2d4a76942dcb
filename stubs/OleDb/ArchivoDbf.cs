// Part of the OLE DB stand-in (see OleDbConnection.cs): reads a dBase III/IV file (fields C, N, F, D, L;
// deleted records skipped) into a table of the in-memory SQLite database that serves a dBase folder.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal static class ArchivoDbf
    {
        internal static void Carga(string Archivo, string Tabla, SqliteConnection Base)
        {
            byte[] Datos = File.ReadAllBytes(Archivo);
            Encoding Texto = Encoding.GetEncoding("iso-8859-1");
            int Registros = BitConverter.ToInt32(Datos, 4);
            int LargoCabecera = BitConverter.ToUInt16(Datos, 8);
            int LargoRegistro = BitConverter.ToUInt16(Datos, 10);

            List<string> Nombres = new List<string>();
            List<char> Tipos = new List<char>();
            List<int> Largos = new List<int>();
            StringBuilder Crea = new StringBuilder("CREATE TABLE [" + Tabla + "] (");
            for (int p = 32; p + 32 <= LargoCabecera && Datos[p] != 0x0D; p += 32)
            {
                string Nombre = Texto.GetString(Datos, p, 11).Split('\0')[0].Trim();
                char Tipo = char.ToUpperInvariant((char)Datos[p + 11]);
                Nombres.Add(Nombre);
                Tipos.Add(Tipo);
                Largos.Add(Datos[p + 16]);
                if (Nombres.Count > 1) Crea.Append(", ");
                // Any type other than N, F, D and L, memo fields included, becomes a text column
                // holding the field's own bytes, while the dBase driver of Jet returns a memo's
                // text from its memo file.
                Crea.Append("[" + Nombre + "] " + (Tipo == 'N' || Tipo == 'F' ? "DOUBLE" : Tipo == 'D' ? "DATE" : Tipo == 'L' ? "YesNo" : "CHAR(" + Datos[p + 16] + ")"));
            }
            Crea.Append(")");
            using (SqliteCommand Cmd = new SqliteCommand(Crea.ToString(), Base)) Cmd.ExecuteNonQuery();

            StringBuilder Inserta = new StringBuilder("INSERT INTO [" + Tabla + "] VALUES (");
            for (int c = 0; c < Nombres.Count; c++) Inserta.Append(c == 0 ? "?" : ", ?");
            Inserta.Append(")");
            using (SqliteTransaction Tran = Base.BeginTransaction())
            using (SqliteCommand Cmd = new SqliteCommand(Inserta.ToString(), Base, Tran))
            {
                SqliteParameter[] Parametros = new SqliteParameter[Nombres.Count];
                for (int c = 0; c < Nombres.Count; c++) Cmd.Parameters.Add(Parametros[c] = new SqliteParameter());
                for (int r = 0; r < Registros; r++)
                {
                    int Pos = LargoCabecera + r * LargoRegistro;
                    if (Pos + LargoRegistro > Datos.Length) break;
                    if (Datos[Pos] == (byte)'*') continue;
                    Pos++;
                    for (int c = 0; c < Nombres.Count; c++)
                    {
                        Parametros[c].Value = Valor(Tipos[c], Texto.GetString(Datos, Pos, Largos[c]));
                        Pos += Largos[c];
                    }
                    Cmd.ExecuteNonQuery();
                }
                Tran.Commit();
            }
        }

        private static object Valor(char Tipo, string Campo)
        {
            string Limpio = Campo.Trim();
            switch (Tipo)
            {
                case 'N':
                case 'F':
                    double Numero;
                    return double.TryParse(Limpio, NumberStyles.Float, CultureInfo.InvariantCulture, out Numero) ? (object)Numero : DBNull.Value;
                case 'D':
                    DateTime Fecha;
                    return DateTime.TryParseExact(Limpio, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out Fecha) ? (object)JetSql.TextoFecha(Fecha) : DBNull.Value;
                case 'L':
                    if (Limpio.Length == 0 || "TtYy".IndexOf(Limpio[0]) < 0 && "FfNn".IndexOf(Limpio[0]) < 0) return DBNull.Value;
                    return "TtYy".IndexOf(Limpio[0]) >= 0 ? 1 : 0;
                default:
                    return Campo.TrimEnd(' ', '\0');
            }
        }
    }
}
