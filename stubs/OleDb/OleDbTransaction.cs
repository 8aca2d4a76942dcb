// Stand-in for System.Data.OleDb.OleDbTransaction over an SQLite transaction (see OleDbConnection.cs).
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbTransaction
    {
        internal readonly SqliteTransaction Base;

        internal OleDbTransaction(SqliteTransaction Base) { this.Base = Base; }

        public void Commit() { Base.Commit(); }

        public void Rollback() { Base.Rollback(); }
    }
}
