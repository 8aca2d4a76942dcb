// Stand-in for System.Data.OleDb.OleDbCommand and its parameters (see OleDbConnection.cs): runs the Jet SQL of
// the program, turned into SQLite by JetSql, with "?" parameters bound in order.
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbCommand
    {
        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbTransaction Transaction { get; set; }
        public OleDbParameterCollection Parameters { get; private set; }

        public OleDbCommand() : this("", null) { }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText ?? "";
            Connection = connection;
            Parameters = new OleDbParameterCollection();
        }

        public int ExecuteNonQuery()
        {
            int Total = 0;
            // Adds up the counts of every statement and turns a negative count into 0. OleDb's own
            // ExecuteNonQuery returns -1 for statements other than UPDATE, INSERT and DELETE.
            foreach (SqliteCommand Cmd in Comandos()) using (Cmd) Total += Math.Max(0, Cmd.ExecuteNonQuery());
            return Total;
        }

        public object ExecuteScalar()
        {
            object Valor = null;
            foreach (SqliteCommand Cmd in Comandos()) using (Cmd) Valor = Cmd.ExecuteScalar();
            // When there is no value this stub returns DBNull.Value. OleDb returns null when the
            // result set is empty.
            return Valor ?? DBNull.Value;
        }

        internal void Llena(DataTable Dt)
        {
            List<SqliteCommand> Lista = Comandos();
            for (int i = 0; i < Lista.Count - 1; i++) using (Lista[i]) Lista[i].ExecuteNonQuery();
            using (SqliteCommand Cmd = Lista[Lista.Count - 1])
            using (SqliteDataReader Lector = Cmd.ExecuteReader())
                JetSql.Llena(Lector, Dt);
        }

        /// <summary>One SQLite command a statement; the parameters go, in order, to the statement that holds them.</summary>
        private List<SqliteCommand> Comandos()
        {
            if (Connection == null || !Connection.Abierta)
                throw new InvalidOperationException("The command requires an open connection.");
            List<SqliteCommand> Lista = new List<SqliteCommand>();
            int Siguiente = 0;
            foreach (string Sentencia in JetSql.Traduce(CommandText))
            {
                Connection.Prepara(Sentencia);
                SqliteCommand Cmd = new SqliteCommand(Sentencia, Connection.Base);
                if (Transaction != null) Cmd.Transaction = Transaction.Base;
                for (int i = JetSql.CuentaParametros(Sentencia); i > 0 && Siguiente < Parameters.Count; i--)
                    Cmd.Parameters.Add(new SqliteParameter { Value = JetSql.ValorSqlite(Parameters[Siguiente++].Value) });
                Lista.Add(Cmd);
            }
            return Lista;
        }
    }

    public class OleDbParameter
    {
        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    public class OleDbParameterCollection
    {
        private readonly List<OleDbParameter> Lista = new List<OleDbParameter>();

        public int Count { get { return Lista.Count; } }

        public OleDbParameter this[int index] { get { return Lista[index]; } }

        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            OleDbParameter Parametro = new OleDbParameter { ParameterName = parameterName, Value = value };
            Lista.Add(Parametro);
            return Parametro;
        }

        public void Clear() { Lista.Clear(); }
    }
}
