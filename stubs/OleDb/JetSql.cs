// Part of the OLE DB stand-in (see OleDbConnection.cs): turns the Jet SQL forms that the program sends into
// SQLite (TOP n, #date# literals, several columns in one ALTER TABLE ... ADD, the functions YEAR, MONTH, UCASE,
// MID, STR and INT), and fills a DataTable with the column types that the declared Jet types give.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal static class JetSql
    {
        private static bool Registradas;

        internal static void RegistraFunciones()
        {
            if (Registradas) return;
            SqliteFunction.RegisterFunction(typeof(FuncionYear));
            SqliteFunction.RegisterFunction(typeof(FuncionMonth));
            SqliteFunction.RegisterFunction(typeof(FuncionUcase));
            SqliteFunction.RegisterFunction(typeof(FuncionMid));
            SqliteFunction.RegisterFunction(typeof(FuncionStr));
            SqliteFunction.RegisterFunction(typeof(FuncionInt));
            Registradas = true;
        }

        internal static List<string> Traduce(string Sql)
        {
            StringBuilder Sb = new StringBuilder();
            int i = 0;
            while (i < Sql.Length)
            {
                char C = Sql[i];
                if (C == '\'')
                {
                    int Fin = FinTexto(Sql, i);
                    Sb.Append(Sql, i, Fin - i);
                    i = Fin;
                }
                else if (C == '#' && Sql.IndexOf('#', i + 1) > i)
                {
                    int Fin = Sql.IndexOf('#', i + 1);
                    // LeeFecha reads a #...# literal in ISO form first and then in the current
                    // culture, while Jet reads a slashed literal month first, so under a day-first
                    // culture the two can give different dates.
                    Sb.Append("'" + TextoFecha(LeeFecha(Sql.Substring(i + 1, Fin - i - 1))) + "'");
                    i = Fin + 1;
                }
                else { Sb.Append(C); i++; }
            }
            string Texto = Sb.ToString().Trim();

            List<string> Sentencias = new List<string>();
            Match Alter = Regex.Match(Texto, @"^ALTER\s+TABLE\s+(\S+)\s+ADD\s+(?:COLUMN\s+)?(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (Alter.Success)
            {
                foreach (string Columna in PartesSinParentesis(Alter.Groups[2].Value))
                    Sentencias.Add("ALTER TABLE " + Alter.Groups[1].Value + " ADD COLUMN " + Columna.Trim());
                return Sentencias;
            }
            Match Top = Regex.Match(Texto, @"^SELECT\s+(DISTINCT\s+)?TOP\s+(\d+)\s+", RegexOptions.IgnoreCase);
            if (Top.Success)
                Texto = "SELECT " + Top.Groups[1].Value + Texto.Substring(Top.Length) + " LIMIT " + Top.Groups[2].Value;
            Sentencias.Add(Texto);
            return Sentencias;
        }

        internal static int CuentaParametros(string Sql)
        {
            int Total = 0;
            for (int i = 0; i < Sql.Length; i++)
            {
                if (Sql[i] == '\'') i = FinTexto(Sql, i) - 1;
                else if (Sql[i] == '[') { int Fin = Sql.IndexOf(']', i); if (Fin > i) i = Fin; }
                else if (Sql[i] == '?') Total++;
            }
            return Total;
        }

        internal static object ValorSqlite(object Valor)
        {
            if (Valor == null) return DBNull.Value;
            if (Valor is DateTime) return TextoFecha((DateTime)Valor);
            if (Valor is bool) return (bool)Valor ? 1 : 0;
            // Decimal parameters are stored as double, so digits beyond double precision are lost,
            // while Jet keeps a DECIMAL column exact.
            if (Valor is decimal) return Convert.ToDouble(Valor);
            return Valor;
        }

        internal static string TextoFecha(DateTime Fecha)
        {
            return Fecha.ToString(Fecha.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        internal static DateTime LeeFecha(string Texto)
        {
            DateTime Fecha;
            string[] Formatos = { "yyyy-MM-dd", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd H:mm:ss" };
            if (DateTime.TryParseExact(Texto.Trim(), Formatos, CultureInfo.InvariantCulture, DateTimeStyles.None, out Fecha)) return Fecha;
            if (DateTime.TryParse(Texto, CultureInfo.CurrentCulture, DateTimeStyles.None, out Fecha)) return Fecha;
            return DateTime.Parse(Texto, CultureInfo.InvariantCulture);
        }

        /// <summary>Column types as Jet gives them for the declared type; an expression takes the type of its values.</summary>
        internal static void Llena(SqliteDataReader Lector, DataTable Dt)
        {
            int N = Lector.FieldCount;
            Type[] Tipos = new Type[N];
            string[] Nombres = new string[N];
            HashSet<string> Usados = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int c = 0; c < N; c++)
            {
                string Nombre = Lector.GetName(c);
                for (int k = 1; !Usados.Add(Nombre); k++) Nombre = Lector.GetName(c) + k;
                Nombres[c] = Nombre;
                Tipos[c] = TipoDeclarado(Lector.GetDataTypeName(c));
            }
            List<object[]> Filas = new List<object[]>();
            while (Lector.Read())
            {
                object[] Fila = new object[N];
                for (int c = 0; c < N; c++)
                {
                    try { Fila[c] = Lector.GetValue(c); } catch (FormatException) { Fila[c] = DBNull.Value; }
                }
                Filas.Add(Fila);
            }
            for (int c = 0; c < N; c++)
            {
                if (Dt.Columns.Contains(Nombres[c])) continue;
                Dt.Columns.Add(Nombres[c], Tipos[c] ?? TipoDeValores(Filas, c));
            }
            Dt.BeginLoadData();
            foreach (object[] Fila in Filas)
            {
                DataRow Dr = Dt.NewRow();
                for (int c = 0; c < N; c++) Dr[Nombres[c]] = Convierte(Fila[c], Dt.Columns[Nombres[c]].DataType);
                Dt.Rows.Add(Dr);
            }
            Dt.EndLoadData();
        }

        private static Type TipoDeclarado(string Declarado)
        {
            string Tipo = (Declarado ?? "").ToUpperInvariant();
            int Parentesis = Tipo.IndexOf('(');
            if (Parentesis >= 0) Tipo = Tipo.Substring(0, Parentesis);
            switch (Tipo.Trim())
            {
                case "DOUBLE": return typeof(double);
                case "DECIMAL": return typeof(decimal);
                case "INTEGER": return typeof(int);
                case "DATE": return typeof(DateTime);
                case "CHAR": case "LONGCHAR": return typeof(string);
                case "YESNO": return typeof(bool);
                default: return null;
            }
        }

        private static Type TipoDeValores(List<object[]> Filas, int c)
        {
            Type Tipo = null;
            foreach (object[] Fila in Filas)
            {
                object V = Fila[c];
                if (V == null || V is DBNull) continue;
                Type Este = V is long || V is int ? typeof(long) : V is double ? typeof(double) : V.GetType();
                if (Tipo == null) Tipo = Este;
                else if (Tipo != Este) Tipo = (Tipo == typeof(long) || Tipo == typeof(double)) && (Este == typeof(long) || Este == typeof(double)) ? typeof(double) : typeof(string);
            }
            return Tipo ?? typeof(string);
        }

        private static object Convierte(object Valor, Type Tipo)
        {
            if (Valor == null || Valor is DBNull) return DBNull.Value;
            if (Tipo.IsInstanceOfType(Valor)) return Valor;
            try
            {
                if (Tipo == typeof(DateTime)) return Valor is string ? LeeFecha((string)Valor) : Convert.ToDateTime(Valor, CultureInfo.InvariantCulture);
                if (Tipo == typeof(string)) return Valor is DateTime ? TextoFecha((DateTime)Valor) : Convert.ToString(Valor, CultureInfo.InvariantCulture);
                if (Tipo == typeof(bool)) return Convert.ToInt64(Valor, CultureInfo.InvariantCulture) != 0;
                return Convert.ChangeType(Valor, Tipo, CultureInfo.InvariantCulture);
            }
            catch (Exception Ex) when (Ex is FormatException || Ex is InvalidCastException || Ex is OverflowException)
            {
                return DBNull.Value;
            }
        }

        private static int FinTexto(string Sql, int Inicio)
        {
            int i = Inicio + 1;
            while (i < Sql.Length)
            {
                if (Sql[i] == '\'')
                {
                    if (i + 1 < Sql.Length && Sql[i + 1] == '\'') { i += 2; continue; }
                    return i + 1;
                }
                i++;
            }
            return Sql.Length;
        }

        private static List<string> PartesSinParentesis(string Texto)
        {
            List<string> Partes = new List<string>();
            int Nivel = 0, Inicio = 0;
            for (int i = 0; i < Texto.Length; i++)
            {
                if (Texto[i] == '(') Nivel++;
                else if (Texto[i] == ')') Nivel--;
                else if (Texto[i] == ',' && Nivel == 0) { Partes.Add(Texto.Substring(Inicio, i - Inicio)); Inicio = i + 1; }
            }
            Partes.Add(Texto.Substring(Inicio));
            return Partes;
        }

        private static object ParteFecha(object Valor, bool Anio)
        {
            if (Valor == null || Valor is DBNull) return null;
            DateTime Fecha = Valor is DateTime ? (DateTime)Valor : LeeFecha(Convert.ToString(Valor, CultureInfo.InvariantCulture));
            return (long)(Anio ? Fecha.Year : Fecha.Month);
        }

        [SqliteFunction(Name = "YEAR", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class FuncionYear : SqliteFunction
        {
            public override object Invoke(object[] args) { return ParteFecha(args[0], true); }
        }

        [SqliteFunction(Name = "MONTH", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class FuncionMonth : SqliteFunction
        {
            public override object Invoke(object[] args) { return ParteFecha(args[0], false); }
        }

        [SqliteFunction(Name = "UCASE", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class FuncionUcase : SqliteFunction
        {
            public override object Invoke(object[] args) { return args[0] is DBNull ? null : Convert.ToString(args[0], CultureInfo.InvariantCulture).ToUpperInvariant(); }
        }

        /// <summary>MID(text, start, length), start counted from 1.</summary>
        [SqliteFunction(Name = "MID", Arguments = 3, FuncType = FunctionType.Scalar)]
        private class FuncionMid : SqliteFunction
        {
            /// <summary>
            /// Only the three-argument form is registered, so MID(text, start) fails here, while
            /// Jet accepts it with the length left out.
            /// </summary>
            public override object Invoke(object[] args)
            {
                if (args[0] is DBNull) return null;
                string Texto = Convert.ToString(args[0], CultureInfo.InvariantCulture);
                int Inicio = Math.Min(Texto.Length, Convert.ToInt32(args[1]) - 1);
                return Texto.Substring(Inicio, Math.Min(Texto.Length - Inicio, Convert.ToInt32(args[2])));
            }
        }

        /// <summary>STR(number): a leading space for a positive number, as Jet gives it.</summary>
        [SqliteFunction(Name = "STR", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class FuncionStr : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] is DBNull) return null;
                double Numero = Convert.ToDouble(args[0], CultureInfo.InvariantCulture);
                return (Numero < 0 ? "" : " ") + Numero.ToString(CultureInfo.InvariantCulture);
            }
        }

        [SqliteFunction(Name = "INT", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class FuncionInt : SqliteFunction
        {
            public override object Invoke(object[] args) { return args[0] is DBNull ? null : (object)Math.Floor(Convert.ToDouble(args[0], CultureInfo.InvariantCulture)); }
        }
    }
}
