// Stands in for a SQL Server command: it changes only the T-SQL forms that reach it and SQLite
// lacks (TOP, DELETE without FROM, SCOPE_IDENTITY, stored procedures), then runs the statement on SQLite.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServer
{
    public class SqlServerCommand : DbCommand
    {
        private static readonly Dictionary<string, string> procedures = new Dictionary<string, string>();
        private static readonly Regex CreateProcedure = new Regex(@"^\s*CREATE\s+PROCEDURE\s+(\w+)\s+AS\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Exec = new Regex(@"^\s*(Exec\s+)?(\w+)(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Argument = new Regex(@"(@?\w+)\s*=\s*(@\w+)");
        private static readonly Regex Top = new Regex(@"^(\s*SELECT\s+)TOP\s*\(([^)]+)\)(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Delete = new Regex(@"^(\s*DELETE\s+)(?!FROM\b)", RegexOptions.IgnoreCase);

        private readonly SqliteCommand inner = new SqliteCommand();
        private SqlServerConnection connection;
        private string commandText;

        public SqlServerCommand(SqlServerConnection connection)
        {
            DbConnection = connection;
        }

        public override string CommandText
        {
            get { return commandText; }
            set { commandText = value; }
        }

        public override int CommandTimeout
        {
            get { return inner.CommandTimeout; }
            set { inner.CommandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return inner.CommandType; }
            set { inner.CommandType = value; }
        }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return inner.UpdatedRowSource; }
            set { inner.UpdatedRowSource = value; }
        }

        public override bool DesignTimeVisible { get; set; }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set
            {
                connection = (SqlServerConnection)value;
                inner.Connection = connection == null ? null : connection.Inner;
            }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return inner.Parameters; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return inner.Transaction; }
            set { inner.Transaction = (SqliteTransaction)value; }
        }

        public override void Cancel()
        {
            inner.Cancel();
        }

        /// <summary>
        /// This stub does nothing here, unlike SqlCommand.Prepare, which prepares the command on
        /// the server.
        /// </summary>
        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return inner.CreateParameter();
        }

        /// <summary>
        /// CREATE PROCEDURE is not sent to the database. Its body is stored in a static dictionary
        /// shared by all connections and lost when the process ends, and the call returns 0.
        /// SqlCommand instead stores the procedure in the database and returns -1 for such
        /// statements.
        /// </summary>
        public override int ExecuteNonQuery()
        {
            var create = CreateProcedure.Match(commandText);
            if (create.Success)
            {
                lock (procedures) procedures[create.Groups[1].Value] = create.Groups[2].Value;
                return 0;
            }
            Translate();
            return inner.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            Translate();
            return inner.ExecuteScalar();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            Translate();
            return inner.ExecuteReader(behavior);
        }

        /// <summary>
        /// Turns the T-SQL text into SQLite's and, for a kept procedure, binds its arguments by name.
        /// </summary>
        private void Translate()
        {
            string sql = commandText;
            var exec = Exec.Match(sql);
            string body = null;
            if (exec.Groups[1].Success || exec.Groups[3].Value.Trim().Length == 0)
                lock (procedures) procedures.TryGetValue(exec.Groups[2].Value, out body);
            if (body != null)
            {
                var arguments = new List<SqliteParameter>();
                foreach (Match argument in Argument.Matches(exec.Groups[3].Value))
                {
                    var value = inner.Parameters[argument.Groups[2].Value].Value;
                    arguments.Add(new SqliteParameter(argument.Groups[1].Value, value));
                }
                inner.Parameters.Clear();
                inner.Parameters.AddRange(arguments.ToArray());
                sql = body;
            }
            sql = Top.Replace(sql, "$1$3 LIMIT $2");
            sql = Delete.Replace(sql, "$1FROM ");
            inner.CommandText = sql.Replace("CONVERT(Int,SCOPE_IDENTITY())", "last_insert_rowid()");
        }
    }
}
