// Stands in for a SQL Server connection: every statement runs on a SQLite database through
// Mono.Data.Sqlite. It answers a SQL Server 2008 version, so LINQ to SQL writes SQL Server 2008's T-SQL.
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace SqlServer
{
    public class SqlServerConnection : DbConnection
    {
        private readonly SqliteConnection inner;

        static SqlServerConnection()
        {
            SqliteFunction.RegisterFunction(typeof(NewIdFunction));
        }

        /// <param name="connectionString">A SQLite connection string, such as "Data Source=file.db".</param>
        public SqlServerConnection(string connectionString)
        {
            inner = new SqliteConnection(connectionString);
        }

        internal SqliteConnection Inner
        {
            get { return inner; }
        }

        public override string ConnectionString
        {
            get { return inner.ConnectionString; }
            set { inner.ConnectionString = value; }
        }

        public override string Database
        {
            get { return inner.Database; }
        }

        public override string DataSource
        {
            get { return inner.DataSource; }
        }

        public override string ServerVersion
        {
            get { return "10.00.1600"; }
        }

        public override ConnectionState State
        {
            get { return inner.State; }
        }

        public override void ChangeDatabase(string databaseName)
        {
            inner.ChangeDatabase(databaseName);
        }

        public override void Open()
        {
            inner.Open();
        }

        public override void Close()
        {
            inner.Close();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return inner.BeginTransaction(isolationLevel);
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlServerCommand(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// SQL Server's NEWID(): a new Guid on each call.
        /// </summary>
        [SqliteFunction(Name = "NEWID", Arguments = 0, FuncType = FunctionType.Scalar)]
        private class NewIdFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return Guid.NewGuid().ToString();
            }
        }
    }
}
