// Stand-in for System.Data.OleDb.OleDbDataAdapter (see OleDbConnection.cs): Fill(DataTable) only, opening and
// closing the connection itself when it is closed, as the real adapter does.
namespace System.Data.OleDb
{
    public class OleDbDataAdapter
    {
        public OleDbCommand SelectCommand { get; set; }

        public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
            : this(selectCommandText, new OleDbConnection(selectConnectionString)) { }

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }

        public int Fill(DataTable dataTable)
        {
            OleDbConnection Cn = SelectCommand.Connection;
            bool Abrio = !Cn.Abierta;
            if (Abrio) Cn.Open();
            try
            {
                int Antes = dataTable.Rows.Count;
                SelectCommand.Llena(dataTable);
                return dataTable.Rows.Count - Antes;
            }
            finally
            {
                if (Abrio) Cn.Close();
            }
        }
    }
}
