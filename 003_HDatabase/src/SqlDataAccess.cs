/*
 * Runs SQL text, stored procedures or caller-built SqlCommand objects on one shared SqlConnection,
 * with an optional local transaction, and returns a row count or return code, a scalar, a data
 * reader or a DataSet, or fills tables the caller supplies. The methods that do the work follow
 * one path: reject blank command text, call InitConnection to create the connection or copy
 * ConnectionString onto it, open it if it is closed, build or adopt a command, turn null parameter
 * values passed as arrays or lists into DBNull.Value, attach the connection and any transaction,
 * then run the command. The connection stays open between calls, so readers, transactions and
 * later commands all share it until Dispose closes it. BeginTransaction must come before Commit or
 * Rollback. The parameter factories and IsExists help callers build the inputs these methods take.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.SqlTypes;
using System.Collections.Generic;

namespace H.Database
{
    /// <summary>
    /// Keeps the connection and transaction in fields, so one instance serves a sequence of
    /// commands on a single connection. IDisposable lets a using block close that connection
    /// through Dispose.
    /// </summary>
    public class SqlDataAccess : IDisposable
    {
        /// <summary>
        /// Starts empty, so an instance built with the parameterless constructor cannot open a
        /// connection until ConnectionString or Connection is set. SqlConnection.Open throws when
        /// its connection string was never initialized.
        /// </summary>
        private string _ConnectionString = string.Empty;

        /// <summary>
        /// Every execute method leaves the connection open. A value set after the first call
        /// therefore waits until the connection is closed, for example by Dispose, before
        /// InitConnection copies it across.
        /// </summary>
        public string ConnectionString
        {
            get { return _ConnectionString; }
            // Applied to the connection only by InitConnection, and only while the connection is
            // not open. A connection assigned through Connection brings its own string here.
            set { _ConnectionString = value; }
        }

        /// <summary>
        /// Set only by BeginTransaction. Commit and Rollback leave the field as it is.
        /// </summary>
        private SqlTransaction _DbTransaction;

        /// <summary>
        /// Each execute method reads this and, when it is not null, assigns it to the command.
        /// SqlClient rejects a command on a connection with a pending local transaction unless the
        /// command carries that transaction.
        /// </summary>
        public SqlTransaction SqlTransaction
        {
            get { return _DbTransaction; }
        }

        /// <summary>
        /// The single connection every method runs on. InitConnection creates it on first need, the
        /// Connection setter replaces it, and Dispose closes it and clears it.
        /// </summary>
        SqlConnection _Connection;
        public SqlConnection Connection
        {
            get { return _Connection; }
            set
            {
                // An assigned connection replaces the current one without closing it. Dispose
                // later closes the assigned connection as if this class had created it. A
                // connection string it has becomes ConnectionString, so InitConnection keeps it.
                _Connection = value;
                // Null and empty strings are skipped here. A fresh SqlConnection, such as the one
                // InitConnection creates, would otherwise wipe the string this instance already
                // holds.
                if (value != null && !string.IsNullOrEmpty(value.ConnectionString)) _ConnectionString = value.ConnectionString;
            }
        }

        #region Constructor

        /// <summary>
        /// 抽象资料池存取类构造函式。
        /// </summary>
        public SqlDataAccess() : this(string.Empty) { }
        /// <summary>
        /// 抽象资料池存取类构造函式，建构具有传入链结字串参数。
        /// </summary>
        /// <param name="connectionString">资料池链结字串参数。</param>
        public SqlDataAccess(string connectionString)
        {
            // Only stores the string. No connection is created or opened until an execute method
            // or BeginTransaction reaches InitConnection.
            _ConnectionString = connectionString;
        }
        #endregion

        /// <summary>
        /// Called first by every working execute method and by BeginTransaction, so the steps after
        /// it can assume Connection is not null. Creating the connection through the Connection
        /// property runs its setter, but the new connection's empty string is skipped there, so
        /// _ConnectionString survives for the next step.
        /// </summary>
        protected void InitConnection()
        {
            if (Connection == null)
                Connection = new SqlConnection();

            // Assigning ConnectionString on an open SqlConnection throws
            // InvalidOperationException, so the string is copied only while the connection is not
            // open. An open connection keeps the string it was opened with.
            if (Connection.State != System.Data.ConnectionState.Open)
                Connection.ConnectionString = this.ConnectionString;
        }

        /// <summary>
        /// 建立资料池指令交易对象
        /// </summary>
        public void BeginTransaction()
        {
            // Prepares the shared connection exactly as the execute methods do. The transaction
            // and later commands therefore use the same SqlConnection object.
            InitConnection();
            // SqlConnection.BeginTransaction needs an open connection, so it is opened here first.
            // It then stays open for the commands that join the transaction.
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();
            // Starts a local transaction with the default isolation level and stores it for the
            // execute methods to attach. SqlClient throws if another transaction is still pending
            // on this connection, because it does not support parallel transactions.
            this._DbTransaction = Connection.BeginTransaction();
        }

        /// <summary>
        /// Requires an earlier BeginTransaction. Without one, SqlTransaction is null and the call
        /// throws NullReferenceException. Committing a transaction that has already completed
        /// throws InvalidOperationException from SqlClient.
        /// </summary>
        public void Commit()
        {
            SqlTransaction.Commit();
        }

        /// <summary>
        /// Same precondition as Commit: BeginTransaction must have run and the transaction must
        /// still be pending. Rollback undoes every command that ran with this transaction attached.
        /// </summary>
        public void Rollback()
        {
            SqlTransaction.Rollback();
        }

        #region ExecuteNonQuery method
        /// <summary>
        /// 执行 SQL 指令，回传影响记录行数。
        /// </summary>
        /// <param name="commandText">SQL 指令。</param>
        /// <returns>影响记录行数。</returns>
        public int ExecuteNonQuery(string commandText)
        {
            // Passes an empty List, so overload resolution picks the (string, List) overload. That
            // overload forwards CommandType.Text to the List worker below.
            List<SqlParameter> sqlParameters = new List<SqlParameter>();
            return ExecuteNonQuery(commandText, sqlParameters);
        }

        /// <summary>
        /// 执行 SQL 指令，回传影响记录行数。
        /// </summary>
        /// <param name="commandType">指定 SQL 指令类型</param>
        /// <param name="commandText">SQL 指令。</param>
        /// <returns>影响记录行数。</returns>
        public int ExecuteNonQuery(CommandType commandType, string commandText)
        {
            // Forwards an empty List to the List worker. The command runs with the given type and
            // no parameters, and for a stored procedure the return code comes back.
            List<SqlParameter> sqlParameters = new List<SqlParameter>();
            return ExecuteNonQuery(commandType, commandText, sqlParameters);
        }

        /// <summary>
        /// 执行 SQL 指令，回传影响记录行数。
        /// </summary>
        /// <param name="commandType">指定 SQL 指令类型</param>
        /// <param name="commandText">SQL 指令。</param>
        /// <param name="parameters">SQL 参数阵。</param>
        /// <returns>影响记录行数。</returns>
        public int ExecuteNonQuery(CommandType commandType, string commandText, params SqlParameter[] parameters)
        {
            // A null commandText makes Trim throw NullReferenceException. Whitespace-only text
            // returns -1 without touching the connection. SqlCommand.ExecuteNonQuery also returns
            // -1 for statements other than INSERT, UPDATE and DELETE, so the value alone does not
            // show which case happened.
            if (commandText.Trim() == string.Empty) return -1;

            // The steps from here to the command's creation are the shared connection preparation
            // described for InitConnection. A closed connection is reopened, so a connection
            // closed by a reader's CloseConnection behavior is picked up again.
            InitConnection();
            //确认资料池连接状态，假如尚未连接资料池则开启。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            //SqlCommand执行指令
            SqlCommand command = new SqlCommand();
            command.CommandText = commandText;
            command.CommandType = commandType;


            // A params array is null only when a caller passes null explicitly. An omitted params
            // argument arrives as an empty array, which ThenNullSetDbNull returns from at once,
            // and AddRange then adds nothing.
            if (parameters != null)
            {
                // Changes the caller's own SqlParameter objects. After this call, any parameter
                // that held null holds DBNull.Value.
                ThenNullSetDbNull(ref parameters); 
                command.Parameters.AddRange(parameters);
            }
            // Attaching the shared connection must come before the transaction check. SqlClient
            // requires a command's transaction to belong to the command's connection.
            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            //执行 SQL 指令。
            if (command.CommandType != System.Data.CommandType.StoredProcedure)
            {
                // Text and TableDirect commands return the server's row count as it is. For
                // example, an UPDATE that touches 3 rows returns 3.
                return command.ExecuteNonQuery();
            }
            // For stored procedures a ReturnValue parameter named RETURN_VALUE is added after the
            // caller's parameters, and the procedure's RETURN code replaces the row count. For
            // example, a procedure ending with RETURN 5 makes this method return 5 however many
            // rows it changed.
            command.Parameters.Add(this.CreateReturnDbParameter(command, "RETURN_VALUE"));
            command.ExecuteNonQuery();
            // The return parameter is filled only once execution has finished, so it is read after
            // ExecuteNonQuery. The cast expects the Int32 value that CreateReturnDbParameter's
            // DbType asks for.
            return (int)command.Parameters["RETURN_VALUE"].Value;
        }

        /// <summary>
        /// Sends the array straight on with CommandType.Text, so the same RETURN_VALUE handling
        /// never applies here. Text commands always take the row-count branch.
        /// </summary>
        public int ExecuteNonQuery(string commandText, params SqlParameter[] parameters)
        {
            return ExecuteNonQuery(CommandType.Text, commandText, parameters);
        }

        /// <summary>
        /// Does the same work as the array worker. The list is first copied to an array, because
        /// ThenNullSetDbNull takes an array by ref.
        /// </summary>
        public int ExecuteNonQuery(CommandType commandType, string commandText, List<SqlParameter> parameters)
        {
            if (commandText.Trim() == string.Empty) return -1;

            InitConnection();
            //确认资料池连接状态，假如尚未连接资料池则开启。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            //SqlCommand执行指令
            SqlCommand command = new SqlCommand();
            command.CommandText = commandText;
            command.CommandType = commandType;

            if (parameters != null)
            {
                // ToArray copies references, not parameter objects. Null values are still replaced
                // on the caller's parameters, while the list itself is left unchanged.
                SqlParameter[] ps = parameters.ToArray();
                ThenNullSetDbNull(ref ps); 
                command.Parameters.AddRange(ps);
            }
            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            //执行 SQL 指令。
            if (command.CommandType != System.Data.CommandType.StoredProcedure)
            {
                return command.ExecuteNonQuery();
            }
            command.Parameters.Add(this.CreateReturnDbParameter(command, "RETURN_VALUE"));
            command.ExecuteNonQuery();
            return (int)command.Parameters["RETURN_VALUE"].Value;
        }

        public int ExecuteNonQuery(string commandText, List<SqlParameter> parameters)
        {
            return ExecuteNonQuery(CommandType.Text, commandText, parameters);
        }

        /// <summary>
        /// Uses the caller's command with its own CommandType and parameters, but overwrites its
        /// Connection and Transaction. Parameter values are not converted to DBNull here, so nulls
        /// reach SqlClient as they are.
        /// </summary>
        public int ExecuteNonQuery(SqlCommand command)
        {
            // A null command or blank CommandText returns -1 without preparing the connection.
            if (command == null) return -1;
            if (command.CommandText.Trim() == string.Empty) return -1;

            InitConnection();
            //确认资料池连接状态，假如尚未连接资料池则开启。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;
            //执行 SQL 指令。
            if (command.CommandType != System.Data.CommandType.StoredProcedure)
            {
                return command.ExecuteNonQuery();
            }
            // The return parameter is added to the caller's command itself, so the command still
            // holds it after the call returns.
            command.Parameters.Add(this.CreateReturnDbParameter(command, "RETURN_VALUE"));
            command.ExecuteNonQuery();
            return (int)command.Parameters["RETURN_VALUE"].Value;
        }
        #endregion

        #region ExecuteScaler method
        /// <summary>
        /// 执行 SQL 指令，回传的一个结果集，然後只取结果中的第一行第一列资料。
        /// </summary>
        /// <param name="commandText">SQL 指令。</param>
        /// <returns>SQL 指令执行後，结果中的第一行第一列资料。</returns>
        public object ExecuteScaler(string commandText)
        {
            // An empty List selects the (string, List) overload. That overload forwards
            // CommandType.Text to the List worker.
            return this.ExecuteScaler(commandText, new List<SqlParameter>());
        }

        /// <summary>
        /// 执行 SQL 指令，回传的一个结果集，然後只取结果中的第一行第一列资料。
        /// </summary>
        /// <param name="commandType">指定 SQL 指令类型</param>
        /// <param name="commandText">SQL 指令。</param>
        /// <returns>SQL 指令执行後，结果中的第一行第一列资料。</returns>
        public object ExecuteScaler(CommandType commandType, string commandText)
        {
            // Forwards an empty List, so the command runs with the given type and no parameters.
            return this.ExecuteScaler(commandType, commandText, new List<SqlParameter>());
        }

        /// <summary>
        /// 执行 SQL 指令，回传的一个结果集，然後只取结果中的第一行第一列资料。
        /// </summary>
        /// <param name="commandText">SQL 指令。</param>
        /// <param name="parameters">SQL 参数阵。</param>
        /// <returns>SQL 指令执行後，结果中的第一行第一列资料。</returns>
        public object ExecuteScaler(string commandText, params SqlParameter[] parameters)
        {
            // The array is passed on as it is, so the array worker's DBNull conversion applies to
            // the caller's parameter objects.
            return this.ExecuteScaler(CommandType.Text, commandText, parameters);
        }

        /// <summary>
        /// 执行 SQL 指令，回传的一个结果集，然後只取结果中的第一行第一列资料。
        /// </summary>
        /// <param name="commandType">指定 SQL 指令类型</param>
        /// <param name="commandText">SQL 指令。</param>
        /// <param name="parameters">SQL 参数阵。</param>
        /// <returns>SQL 指令执行後，结果中的第一行第一列资料。</returns>
        public object ExecuteScaler(CommandType commandType, string commandText, params SqlParameter[] parameters)
        {
            // A null commandText throws from Trim. Blank text returns null, the same value
            // ExecuteScalar gives for a query with no rows, so callers cannot tell the two apart
            // by result.
            if (commandText.Trim() == string.Empty) return null;

            InitConnection();
            //确认资料池连接状态，假如尚未连接资料池则开启。
            if (Connection.State == System.Data.ConnectionState.Closed) this.Connection.Open();

            //SqlCommand执行指令
            SqlCommand command = new SqlCommand();
            command.CommandText = commandText;
            command.CommandType = commandType;

            if (parameters != null)
            {
                ThenNullSetDbNull(ref parameters); 
                command.Parameters.AddRange(parameters);
            }
            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            // Returns the first column of the first row and ignores any other rows and result
            // sets. The result is null when there are no rows and DBNull.Value when that cell is
            // NULL.
            return command.ExecuteScalar();
        }

        public object ExecuteScaler(string commandText, List<SqlParameter> parameters)
        {
            return this.ExecuteScaler(CommandType.Text, commandText, parameters);
        }

        /// <summary>
        /// Same steps as the array worker. The list is copied to an array so ThenNullSetDbNull can
        /// replace null values on the shared parameter objects.
        /// </summary>
        public object ExecuteScaler(CommandType commandType, string commandText, List<SqlParameter> parameters)
        {
            if (commandText.Trim() == string.Empty) return null;

            InitConnection();
            //确认资料池连接状态，假如尚未连接资料池则开启。
            if (Connection.State == System.Data.ConnectionState.Closed) this.Connection.Open();

            //SqlCommand执行指令
            SqlCommand command = new SqlCommand();
            command.CommandText = commandText;
            command.CommandType = commandType;

            if (parameters != null)
            {
                SqlParameter[] ps = parameters.ToArray();
                ThenNullSetDbNull(ref ps);
                command.Parameters.AddRange(ps);
            }
            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            return command.ExecuteScalar();
        }

        /// <summary>
        /// Runs the caller's command on the shared connection. Its parameters are not checked for
        /// null values, and its Connection and Transaction are replaced.
        /// </summary>
        public object ExecuteScaler(SqlCommand command)
        {
            if (command == null) return null;
            if (command.CommandText.Trim() == string.Empty) return null;

            InitConnection();
            //确认资料池连接状态，假如尚未连接资料池则开启。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            return command.ExecuteScalar();
        }
        #endregion

        #region ExecuteReader method
        /// <summary>
        /// 执行 SQL 指令，回传一个唯读ㄉDataReader。
        /// </summary>
        /// <param name="commandText">SQL 指令。</param>
        /// <returns>SQL 指令执行後的唯读DataReader。</returns>
        public SqlDataReader ExecuteReader(string commandText)
        {
            // An empty List selects the (string, List) overload, which ends in the List worker
            // with CommandType.Text.
            return this.ExecuteReader(commandText, new List<SqlParameter>());
        }

        /// <summary>
        /// 执行 SQL 指令，回传一个唯读ㄉDataReader。
        /// </summary>
        /// <param name="commandType">指定 SQL 指令类型</param>
        /// <param name="commandText">SQL 指令。</param>
        /// <returns>SQL 指令执行後的唯读DataReader。</returns>
        public SqlDataReader ExecuteReader(CommandType commandType, string commandText)
        {
            return this.ExecuteReader(commandType, commandText, new List<SqlParameter>());
        }

        /// <summary>
        /// 执行 SQL 指令，回传一个唯读ㄉDataReader。
        /// </summary>
        /// <param name="commandText">SQL 指令。</param>
        /// <param name="parameters">SQL 参数阵。</param>
        /// <returns>SQL 指令执行後的唯读DataReader。</returns>
        public SqlDataReader ExecuteReader(string commandText, params SqlParameter[] parameters)
        {
            return this.ExecuteReader(CommandType.Text, commandText, parameters);
        }

        /// <summary>
        /// 执行 SQL 指令，回传一个唯读ㄉDataReader。
        /// </summary>
        /// <param name="commandType">指定 SQL 指令类型</param>
        /// <param name="commandText">SQL 指令</param>
        /// <param name="parameters">SQL 参数阵。</param>
        /// <returns>SQL 指令执行後的唯读DataReader</returns>
        public SqlDataReader ExecuteReader(CommandType commandType, string commandText, params SqlParameter[] parameters)
        {
            // Blank text returns null instead of a reader, so callers must check for null before
            // reading.
            if (commandText.Trim() == string.Empty) return null;

            InitConnection();
            //确认资料池连接状态，假如尚未连接资料池则开启。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            //SqlCommand执行指令
            SqlCommand command = new SqlCommand();
            command.CommandText = commandText;
            command.CommandType = commandType;

            if (parameters != null)
            {
                ThenNullSetDbNull(ref parameters); 
                command.Parameters.AddRange(parameters);
            }
            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            // The reader stays attached to the shared connection. Until it is closed, SqlClient
            // rejects other commands on that connection unless the connection string enables
            // multiple active result sets. Dispose closes the connection underneath it.
            return command.ExecuteReader();
        }

        public SqlDataReader ExecuteReader(string commandText, List<SqlParameter> parameters)
        {
            return this.ExecuteReader(CommandType.Text, commandText, parameters);
        }

        /// <summary>
        /// List version of the reader worker. Apart from copying the list to an array, it matches
        /// the array version step for step.
        /// </summary>
        public SqlDataReader ExecuteReader(CommandType commandType, string commandText, List<SqlParameter> parameters)
        {
            if (commandText.Trim() == string.Empty) return null;

            InitConnection();
            //确认资料池连接状态，假如尚未连接资料池则开启。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            //SqlCommand执行指令
            SqlCommand command = new SqlCommand();
            command.CommandText = commandText;
            command.CommandType = commandType;

            if (parameters != null)
            {
                SqlParameter[] ps = parameters.ToArray();
                ThenNullSetDbNull(ref ps);
                command.Parameters.AddRange(ps);
            }
            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            return command.ExecuteReader();
        }

        /// <summary>
        /// Returns a reader over the caller's command after it is attached to the shared connection
        /// and any pending transaction. Null parameter values are passed on as they are.
        /// </summary>
        public SqlDataReader ExecuteReader(SqlCommand command)
        {
            if (command == null) return null;
            if (command.CommandText.Trim() == string.Empty) return null;

            InitConnection();
            //确认资料池连接状态，假如尚未连接资料池则开启。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            return command.ExecuteReader();
        }

        /// <summary>
        /// 执行 SQL 指令，回传一个唯读ㄉDataReader。
        /// </summary>
        /// <param name="commandText">SQL 指令。</param>
        /// <returns>SqlDataReader。</returns>
        public SqlDataReader ExecuteReader(string commandText, CommandBehavior cb)
        {
            // Forwards an empty List together with the behavior flags to the text overload. The
            // flags reach ExecuteReader(cb) unchanged.
            return this.ExecuteReader(commandText, cb, new List<SqlParameter>());
        }

        public SqlDataReader ExecuteReader(CommandType commandType, string commandText, CommandBehavior cb)
        {
            return this.ExecuteReader(commandType, commandText, cb, new List<SqlParameter>());
        }

        /// <summary>
        /// 执行 SQL 指令，回传一个唯读ㄉDataReader。
        /// </summary>
        /// <param name="commandText">SQL 指令。</param>
        /// <param name="parameters">SQL 参数阵。</param>
        /// <returns>SqlDataReader。</returns>
        public SqlDataReader ExecuteReader(string commandText, CommandBehavior cb, params SqlParameter[] parameters)
        {
            return this.ExecuteReader(CommandType.Text, commandText, cb, parameters);
        }

        /// <summary>
        /// Same as the reader worker above, except that cb is passed to ExecuteReader. With
        /// CommandBehavior.CloseConnection, closing the reader closes the shared connection. The
        /// next execute call sees Closed and reopens it, but SqlConnection.Close rolls back a
        /// pending transaction.
        /// </summary>
        public SqlDataReader ExecuteReader(CommandType commandType, string commandText, CommandBehavior cb,
            params SqlParameter[] parameters)
        {
            if (commandText.Trim() == string.Empty) return null;

            InitConnection();
            //确认资料池连接状态，假如尚未连接资料池则开启。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            //SqlCommand执行指令
            SqlCommand command = new SqlCommand();
            command.CommandText = commandText;
            command.CommandType = commandType;

            if (parameters != null)
            {
                ThenNullSetDbNull(ref parameters); 
                command.Parameters.AddRange(parameters);
            }
            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            // For example, CommandBehavior.SingleRow asks the provider for at most one row, and
            // SequentialAccess requires columns to be read in order.
            return command.ExecuteReader(cb);
        }

        public SqlDataReader ExecuteReader(string commandText, CommandBehavior cb, List<SqlParameter> parameters)
        {
            return this.ExecuteReader(CommandType.Text, commandText, cb, parameters);
        }

        /// <summary>
        /// List version of the CommandBehavior worker, with the list copied to an array before the
        /// null values are replaced.
        /// </summary>
        public SqlDataReader ExecuteReader(CommandType commandType, string commandText, CommandBehavior cb,
            List<SqlParameter> parameters)
        {
            if (commandText.Trim() == string.Empty) return null;

            InitConnection();
            //确认资料池连接状态，假如尚未连接资料池则开启。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            //SqlCommand执行指令
            SqlCommand command = new SqlCommand();
            command.CommandText = commandText;
            command.CommandType = commandType;

            if (parameters != null)
            {
                SqlParameter[] ps = parameters.ToArray();
                ThenNullSetDbNull(ref ps);
                command.Parameters.AddRange(ps);
            }
            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            return command.ExecuteReader(cb);
        }

        /// <summary>
        /// Here InitConnection runs before the blank-text check. A blank command can therefore
        /// create the connection and copy the string onto it, but it returns null before the
        /// connection is opened.
        /// </summary>
        public SqlDataReader ExecuteReader(SqlCommand command, CommandBehavior cb)
        {
            if (command == null) return null;

            InitConnection();
            if (command.CommandText.Trim() == string.Empty) return null;
            //确认资料池连接状态，假如尚未连接资料池则开启。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            return command.ExecuteReader(cb);
        }
        #endregion

        #region ExecuteDataSet method
        /// <summary>
        /// 执行 SQL 指令，回传 DataSet。
        /// </summary>
        /// <param name="commandText">SQL 指令。</param>
        /// <returns>DataSet 对象。</returns>
        public DataSet ExecuteDataSet(string commandText)
        {
            // Forwards to the parameterless worker below, which builds a command with no
            // parameters at all.
            return ExecuteDataSet(CommandType.Text, commandText);
        }

        /// <summary>
        /// 执行 SQL 指令，回传 DataSet。
        /// </summary>
        /// <param name="commandType">指定 SQL 指令类型</param>
        /// <param name="commandText">SQL 指令。</param>
        /// <returns>DataSet 对象。</returns>
        public DataSet ExecuteDataSet(CommandType commandType, string commandText)
        {
            // Blank text returns null rather than an empty DataSet. A null commandText throws from
            // Trim.
            if (commandText.Trim() == string.Empty) return null;
            InitConnection();
            DataSet dataSet = new DataSet();
            //开启资料池连接。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            //执行指令
            SqlCommand command = new SqlCommand();
            command.CommandText = commandText;
            command.CommandType = commandType;
            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            SqlDataAdapter adpt = new SqlDataAdapter();
            adpt.SelectCommand = command;
            // Each result set becomes a new table named Table, Table1, Table2 and so on, in result
            // order. For example, a batch of two SELECTs yields two tables.
            adpt.Fill(dataSet);

            return dataSet;
        }

        /// <summary>
        /// 执行 SQL 指令，回传 DataSet。
        /// </summary>
        /// <param name="commandText">SQL 指令。</param>
        /// <param name="parameters">SQL 参数阵。</param>
        /// <returns>DataSet 对象。</returns>
        public DataSet ExecuteDataSet(string commandText, params SqlParameter[] parameters)
        {
            return ExecuteDataSet(CommandType.Text, commandText, parameters);
        }

        /// <summary>
        /// 执行 SQL 指令，回传 DataSet。
        /// </summary>
        /// <param name="commandType">指定 SQL 指令类型</param>
        /// <param name="commandText">SQL 指令。</param>
        /// <param name="parameters">SQL 参数阵。</param>
        /// <returns>DataSet 对象。</returns>
        public DataSet ExecuteDataSet(CommandType commandType, string commandText, params SqlParameter[] parameters)
        {
            // Array version of the DataSet worker. Its parameters go through ThenNullSetDbNull
            // before they are attached.
            if (commandText.Trim() == string.Empty) return null;
            InitConnection();
            DataSet dataSet = new DataSet();
            //开启资料池连接。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            //执行指令
            SqlCommand command = new SqlCommand();
            command.CommandText = commandText;
            command.CommandType = commandType;
            if (parameters != null)
            {
                ThenNullSetDbNull(ref parameters); 
                command.Parameters.AddRange(parameters);
            }
            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            SqlDataAdapter adpt = new SqlDataAdapter();
            adpt.SelectCommand = command;
            adpt.Fill(dataSet);

            return dataSet;
        }

        public DataSet ExecuteDataSet(string commandText, List<SqlParameter> parameters)
        {
            return ExecuteDataSet(CommandType.Text, commandText, parameters);
        }

        /// <summary>
        /// List version. It copies the list to an array so null values can be replaced before the
        /// fill.
        /// </summary>
        public DataSet ExecuteDataSet(CommandType commandType, string commandText, List<SqlParameter> parameters)
        {
            if (commandText.Trim() == string.Empty) return null;

            InitConnection();
            DataSet dataSet = new DataSet();
            //开启资料池连接。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            //执行指令
            SqlCommand command = new SqlCommand();
            command.CommandText = commandText;
            command.CommandType = commandType;
            if (parameters != null)
            {
                SqlParameter[] ps = parameters.ToArray();
                ThenNullSetDbNull(ref ps);
                command.Parameters.AddRange(ps);
            }
            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            SqlDataAdapter adpt = new SqlDataAdapter();
            adpt.SelectCommand = command;
            adpt.Fill(dataSet);

            return dataSet;
        }

        /// <summary>
        /// 执行 SQL 指令，回传 DataSet。
        /// </summary>
        /// <param name="command">SQLCommand。</param>
        /// <returns>DataSet 对象。</returns>
        public DataSet ExecuteDataSet(SqlCommand command)
        {
            // Fills a new DataSet from the caller's command, whose parameters are used unchanged.
            // A null command or blank text returns null.
            if (command == null) return null;
            if (command.CommandText.Trim() == string.Empty) return null;

            DataSet dataSet = new DataSet();
            InitConnection();
            //开启资料池连接。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            SqlDataAdapter adpt = new SqlDataAdapter();
            adpt.SelectCommand = command;
            adpt.Fill(dataSet);

            return dataSet;
        }

        //----传DataSet table
        /// <summary>
        /// 执行 SQL 指令，回传 DataSet。
        /// </summary>
        /// <param name="commandText">SQL 指令。</param>
        /// <param name="tableName">資料表名称。</param>
        /// <param name="parameters">SQL 参数阵。</param>
        /// <returns>DataSet 对象。</returns>
        public DataSet ExecuteDataSet(string commandText, string tableName, params SqlParameter[] parameters)
        {
            return ExecuteDataSet(CommandType.Text, commandText, tableName, parameters);
        }

        /// <summary>
        /// 执行 SQL 指令，回传 DataSet。
        /// </summary>
        /// <param name="commandType">指定 SQL 指令类型</param>
        /// <param name="commandText">SQL 指令。</param>
        /// <param name="tableName">資料表名称。</param>
        /// <param name="parameters">SQL 参数阵。</param>
        /// <returns>DataSet 对象。</returns>
        public DataSet ExecuteDataSet(CommandType commandType, string commandText, string tableName,
            params SqlParameter[] parameters)
        {
            // Unlike the overloads above, the fill names the first table itself instead of taking
            // the default name.
            if (commandText.Trim() == string.Empty) return null;

            DataSet dataSet = new DataSet();
            InitConnection();
            //开启资料池连接。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            //执行指令
            SqlCommand command = new SqlCommand();
            command.CommandText = commandText;
            command.CommandType = commandType;
            if (parameters != null)
            {
                ThenNullSetDbNull(ref parameters); 
                command.Parameters.AddRange(parameters);
            }
            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            SqlDataAdapter adpt = new SqlDataAdapter();
            adpt.SelectCommand = command;
            // The first result set goes into a table named tableName, and any further ones into
            // tableName1, tableName2 and so on. For example, tableName Orders with two SELECTs
            // yields Orders and Orders1.
            adpt.Fill(dataSet, tableName);

            return dataSet;
        }

        public DataSet ExecuteDataSet(string commandText, string tableName, List<SqlParameter> parameters)
        {
            return ExecuteDataSet(CommandType.Text, commandText, tableName, parameters);
        }

        public DataSet ExecuteDataSet(CommandType commandType, string commandText, string tableName,
            List<SqlParameter> parameters)
        {
            if (commandText.Trim() == string.Empty) return null;

            DataSet dataSet = new DataSet();
            InitConnection();
            //开启资料池连接。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            //执行指令
            SqlCommand command = new SqlCommand();
            command.CommandText = commandText;
            command.CommandType = commandType;
            if (parameters != null)
            {
                SqlParameter[] ps = parameters.ToArray();
                ThenNullSetDbNull(ref ps);
                command.Parameters.AddRange(ps);
            }
            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            SqlDataAdapter adpt = new SqlDataAdapter();
            adpt.SelectCommand = command;
            adpt.Fill(dataSet, tableName);

            return dataSet;
        }

        /// <summary>
        /// 执行 SQL 指令，回传 DataSet。
        /// </summary>
        /// <param name="commandText">SQL 指令。</param>
        /// <param name="tableName">資料表名称。</param>
        /// <returns>DataSet 对象。</returns>
        public DataSet ExecuteDataSet(string commandText, string tableName)
        {
            // An empty List selects the (string, string, List) overload, which forwards
            // CommandType.Text to the named-table List worker.
            return ExecuteDataSet(commandText, tableName, new List<SqlParameter>());
        }

        /// <summary>
        /// 执行 SQL 指令，回传 DataSet。
        /// </summary>
        /// <param name="commandType">指定 SQL 指令类型</param>
        /// <param name="commandText">SQL 指令。</param>
        /// <param name="tableName">資料表名称。</param>
        /// <returns>DataSet 对象。</returns>
        public DataSet ExecuteDataSet(CommandType commandType, string commandText, string tableName)
        {
            // Forwards an empty List, so the named-table List worker runs the command with no
            // parameters.
            return ExecuteDataSet(commandType, commandText, tableName, new List<SqlParameter>());
        }

        /// <summary>
        /// Named-table fill for a caller-built command. Connection and transaction are attached as
        /// in the other SqlCommand overloads.
        /// </summary>
        public DataSet ExecuteDataSet(SqlCommand command, string tableName)
        {
            if (command == null) return null;
            if (command.CommandText.Trim() == string.Empty) return null;

            InitConnection();
            DataSet dataSet = new DataSet();
            //开启资料池连接。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            SqlDataAdapter adpt = new SqlDataAdapter();
            adpt.SelectCommand = command;
            adpt.Fill(dataSet, tableName);

            return dataSet;
        }

        /// <summary>
        /// Paged fill. startRecord is zero-based, and maxRecords of 0 means all rows after the
        /// start.
        /// </summary>
        public DataSet ExecuteDataSet(SqlCommand command, string table, int startRecord, int maxRecords)
        {
            if (command == null) return null;
            if (command.CommandText.Trim() == string.Empty) return null;

            DataSet dataSet = new DataSet();
            InitConnection();
            //开启资料池连接。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            SqlDataAdapter adpt = new SqlDataAdapter();
            adpt.SelectCommand = command;

            // The server still returns every row, and the adapter skips and stops on the client
            // side. For example, startRecord 20 and maxRecords 10 keep the 21st through 30th rows
            // in the table named by table.
            adpt.Fill(dataSet, startRecord, maxRecords, table);

            return dataSet;
        }

        public DataSet ExecuteDataSet(string commandText, string table, int startRecord, int maxRecords)
        {
            // An empty List selects the (string, string, int, int, List) overload, which forwards
            // CommandType.Text to the paged List worker.
            return ExecuteDataSet(commandText, table, startRecord, maxRecords, new List<SqlParameter>());
        }

        public DataSet ExecuteDataSet(CommandType commandType, string commandText, string table, int startRecord,
            int maxRecords)
        {
            // Forwards an empty List so the paged List worker runs without parameters.
            return ExecuteDataSet(commandType, commandText, table, startRecord, maxRecords,
                new List<SqlParameter>());
        }

        public DataSet ExecuteDataSet(string commandText, string table, int startRecord, int maxRecords,
            params SqlParameter[] parameters)
        {
            return ExecuteDataSet(CommandType.Text, commandText, table, startRecord, maxRecords, parameters);
        }

        /// <summary>
        /// Paged worker for parameter arrays. The same zero-based start and row limit apply to the
        /// result that the named table receives.
        /// </summary>
        public DataSet ExecuteDataSet(CommandType commandType, string commandText, string table, int startRecord,
            int maxRecords, params SqlParameter[] parameters)
        {
            if (commandText.Trim() == string.Empty) return null;
            InitConnection();
            DataSet dataSet = new DataSet();
            //开启资料池连接。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            //执行指令
            SqlCommand command = new SqlCommand();
            command.CommandText = commandText;
            command.CommandType = commandType;
            if (parameters != null)
            {
                ThenNullSetDbNull(ref parameters); 
                command.Parameters.AddRange(parameters);
            }
            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            SqlDataAdapter adpt = new SqlDataAdapter();
            adpt.SelectCommand = command;

            // Only the rows inside the requested window are added. The return value of Fill is
            // dropped, so callers count rows through the table.
            adpt.Fill(dataSet, startRecord, maxRecords, table);

            return dataSet;
        }

        public DataSet ExecuteDataSet(string commandText, string table, int startRecord, int maxRecords,
            List<SqlParameter> parameters)
        {
            return ExecuteDataSet(CommandType.Text, commandText, table, startRecord, maxRecords, parameters);
        }

        /// <summary>
        /// Paged List worker. The list is copied to an array for ThenNullSetDbNull, then handled
        /// like the array version.
        /// </summary>
        public DataSet ExecuteDataSet(CommandType commandType, string commandText, string table, int startRecord,
            int maxRecords, List<SqlParameter> parameters)
        {
            if (commandText.Trim() == string.Empty) return null;
            InitConnection();
            DataSet dataSet = new DataSet();
            //开启资料池连接。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            //执行指令
            SqlCommand command = new SqlCommand();
            command.CommandText = commandText;
            command.CommandType = commandType;
            if (parameters != null)
            {
                SqlParameter[] ps = parameters.ToArray();
                ThenNullSetDbNull(ref ps);
                command.Parameters.AddRange(ps);
            }
            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            SqlDataAdapter adpt = new SqlDataAdapter();
            adpt.SelectCommand = command;

            adpt.Fill(dataSet, startRecord, maxRecords, table);

            return dataSet;
        }

        #endregion

        #region ExecuteFillDataSet method

        /// <summary>
        /// Fills the caller's DataSet instead of a new one and returns the number of rows added or
        /// refreshed. Existing rows stay. When the target table has a primary key, Fill refreshes
        /// matching rows instead of adding duplicates.
        /// </summary>
        public int ExecuteFillDataSet(SqlCommand command, DataSet dataSet, string tableName)
        {
            if (command == null) return -1;
            // -1 signals a null command or blank text. It cannot be a real row count, which is
            // zero or more.
            if (command.CommandText.Trim() == string.Empty) return -1;

            InitConnection();
            //开启资料池连接。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            SqlDataAdapter adpt = new SqlDataAdapter();
            adpt.SelectCommand = command;

            return adpt.Fill(dataSet, tableName);
        }

        /// <summary>
        /// Forwards CommandType.Text to the worker below, which attaches no parameters.
        /// </summary>
        public int ExecuteFillDataSet(string commandText, DataSet dataSet, string tableName)
        {
            return ExecuteFillDataSet(CommandType.Text, commandText, dataSet , tableName);
        }

        /// <summary>
        /// Builds its command without parameters, so queries with placeholders must go through an
        /// overload that takes them.
        /// </summary>
        public int ExecuteFillDataSet(CommandType commandType, string commandText, DataSet dataSet,string tableName)
        {
            if (commandText.Trim() == string.Empty) return -1;

            InitConnection();
            //开启资料池连接。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            //执行指令
            SqlCommand command = new SqlCommand();
            command.CommandText = commandText;
            command.CommandType = commandType;
            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            SqlDataAdapter adpt = new SqlDataAdapter();
            adpt.SelectCommand = command;

            return adpt.Fill(dataSet, tableName);
        }

        /// <summary>
        /// Forwards CommandType.Text. The list is handled by the worker below.
        /// </summary>
        public int ExecuteFillDataSet(string commandText, List<SqlParameter> parameters, int startRecord, int maxRecords, params DataTable[] dataTables)
        {
            return ExecuteFillDataSet(CommandType.Text, commandText, parameters, startRecord, maxRecords, dataTables);
        }

        /// <summary>
        /// Fills the caller's DataTable objects instead of a DataSet and returns the number of rows
        /// added or refreshed.
        /// </summary>
        public int ExecuteFillDataSet(CommandType commandType, string commandText, List<SqlParameter> parameters, int startRecord, int maxRecords, params DataTable[] dataTables)
        {
            if (commandText.Trim() == string.Empty) return -1;

            InitConnection();
            //开启资料池连接。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            //执行指令
            SqlCommand command = new SqlCommand();
            command.CommandText = commandText;
            command.CommandType = commandType;
            if (parameters != null)
            {
                SqlParameter[] ps = parameters.ToArray();
                ThenNullSetDbNull(ref ps);
                command.Parameters.AddRange(ps);
            }
            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            SqlDataAdapter adpt = new SqlDataAdapter();
            adpt.SelectCommand = command;

            // startRecord and maxRecords bound the rows taken from the result as in the paged
            // DataSet fill, with maxRecords 0 meaning no limit.
            return adpt.Fill(startRecord,maxRecords,dataTables);
        }

        public int ExecuteFillDataSet(string commandText, int startRecord, int maxRecords, params DataTable[] dataTables)
        {
            return ExecuteFillDataSet(CommandType.Text, commandText, startRecord, maxRecords, dataTables);
        }

        /// <summary>
        /// Same table fill as above but with no parameters attached.
        /// </summary>
        public int ExecuteFillDataSet(CommandType commandType, string commandText, int startRecord, int maxRecords, params DataTable[] dataTables)
        {
            if (commandText.Trim() == string.Empty) return -1;

            InitConnection();
            //开启资料池连接。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            //执行指令
            SqlCommand command = new SqlCommand();
            command.CommandText = commandText;
            command.CommandType = commandType;
            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            SqlDataAdapter adpt = new SqlDataAdapter();
            adpt.SelectCommand = command;

            return adpt.Fill(startRecord, maxRecords, dataTables);
        }

        /// <summary>
        /// Table fill for a caller-built command, whose parameters are used unchanged.
        /// </summary>
        public int ExecuteFillDataSet(SqlCommand command, int startRecord, int maxRecords, params DataTable[] dataTables)
        {
            if (command == null) return -1;
            if (command.CommandText.Trim() == string.Empty) return -1;

            InitConnection();
            //开启资料池连接。
            if (Connection.State == ConnectionState.Closed) this.Connection.Open();

            command.Connection = this._Connection;
            if (SqlTransaction != null) command.Transaction = SqlTransaction;

            SqlDataAdapter adpt = new SqlDataAdapter();
            adpt.SelectCommand = command;

            return adpt.Fill(startRecord, maxRecords, dataTables);
        }
        #endregion


        #region CreateReturnDbParameter method
        /// <summary>
        /// 建立一个预设参数。
        /// </summary>
        /// <returns>回传建立完成的SqlParameter。</returns>
        public SqlParameter CreateDbParameter()
        {
            // Returns a SqlParameter with nothing set. The caller fills in name, value and type.
            return new SqlParameter();
        }

        /// <summary>
        /// 建立一个预设Return参数。
        /// </summary>
        public SqlParameter CreateReturnDbParameter(SqlCommand command, string prName)
        {
            // An Int32 parameter with ReturnValue direction. The ExecuteNonQuery overloads use it
            // under the name RETURN_VALUE to read a stored procedure's RETURN code after
            // execution.
            SqlParameter returnParameter = new SqlParameter();
            returnParameter.ParameterName = prName;
            returnParameter.DbType = DbType.Int32;
            returnParameter.Direction = ParameterDirection.ReturnValue;
            return returnParameter;
        }

        /// <summary>
        /// 建立一个已设定参数名称与参数实值的SqlParameter。
        /// </summary>
        /// <param name="parameterName">参数名称。</param>
        /// <param name="value">参数实值。</param>
        /// <returns>回传建立完成的SqlParameter。</returns>
        public virtual SqlParameter CreateDbParameter(string parameterName, object value)
        {
            // With no DbType set, SqlParameter infers the type from value. A null value stays null
            // here and becomes DBNull.Value only when it passes through an execute method that
            // takes a parameter array or list.
            SqlParameter dbParameter = new SqlParameter();
            dbParameter.ParameterName = parameterName;
            dbParameter.Value = value;

            return dbParameter;
        }

        /// <summary>
        /// 建立一个已设定参数名称、参数实值与资料型态的SqlParameter。
        /// </summary>
        /// <param name="parameterName">参数名称。</param>
        /// <param name="value">参数实值。</param>
        /// <param name="dbType">参数资料型态。</param>
        /// <returns>回传建立完成的SqlParameter。</returns>
        public virtual SqlParameter CreateDbParameter(string parameterName, object value, DbType dbType)
        {
            SqlParameter dbParameter = new SqlParameter();

            dbParameter.ParameterName = parameterName;
            dbParameter.Value = value;
            // Setting DbType fixes the server type instead of inferring it from value. This
            // matters for null values, where nothing can be inferred.
            dbParameter.DbType = dbType;
            // Input is also SqlParameter's default direction, so this only makes the choice
            // explicit.
            dbParameter.Direction = ParameterDirection.Input;

            return dbParameter;
        }


        /// <summary>
        /// 建立一个已设定参数名称、参数实值、资料型态及参数的方向性的SqlParameter
        /// </summary>
        /// <param name="parameterName">参数名称。</param>
        /// <param name="value">参数实值。</param>
        /// <param name="dbType">参数资料型态。</param>
        /// <param name="parameterDirection">指定参数的方向性(Input/Output/ReturnValue)</param>
        /// <returns>回传建立完成的SqlParameter。</returns>
        public virtual SqlParameter CreateDbParameter(string parameterName, object value, DbType dbType, ParameterDirection parameterDirection)
        {
            SqlParameter dbParameter = new SqlParameter();

            dbParameter.ParameterName = parameterName;
            dbParameter.Value = value;
            dbParameter.DbType = dbType;
            // Output and InputOutput parameters are written back after execution. Their Value can
            // be read from the parameter object once the command has run.
            dbParameter.Direction = parameterDirection;

            return dbParameter;
        }

        /// <summary>
        /// 建立一个详细设定好参数名称、参数实值、资料型态、参数的方向性的SqlParameter
        /// </summary>
        /// <param name="parameterName">参数名称。</param>
        /// <param name="value">参数实值。</param>
        /// <param name="dbType">参数资料型态。</param>
        /// <param name="parameterDirection">指定参数的方向性(Input/Output/ReturnValue)</param>
        /// <param name="size">长度</param>
        /// <param name="sourceColumn">对应栏位名称。</param>
        /// <param name="sourceColumnNullMapping">栏位值是否允许为Null</param>
        /// <param name="dataRowVersion">栏位的资料版本</param>
        /// <returns>回传建立完成的SqlParameter。</returns>
        public virtual SqlParameter CreateDbParameter(string parameterName, object value, DbType dbType, ParameterDirection parameterDirection, int size, string sourceColumn, bool sourceColumnNullMapping, DataRowVersion dataRowVersion)
        {
            SqlParameter dbParameter = new SqlParameter();

            dbParameter.ParameterName = parameterName;
            dbParameter.Value = value;
            dbParameter.DbType = dbType;
            dbParameter.Direction = parameterDirection;
            // For strings and binary data, Size is the maximum length sent and, for Output
            // parameters, the length read back.
            dbParameter.Size = size;
            // SourceColumn, SourceColumnNullMapping and SourceVersion are used when a data adapter
            // builds values from DataRow columns. The execute methods here do not read them.
            dbParameter.SourceColumn = sourceColumn;
            dbParameter.SourceColumnNullMapping = sourceColumnNullMapping;
            dbParameter.SourceVersion = dataRowVersion;

            return dbParameter;
        }

        #endregion

        #region GetSqlParameterMethod

        /// <summary>
        /// 建立一个预设参数。
        /// </summary>
        /// <returns>回传建立完成的SqlParameter。</returns>
        public static SqlParameter GetDbParameter()
        {
            // Static counterparts of the instance factories, callable without an instance. Unlike
            // the virtual instance methods, they cannot be overridden.
            return new SqlParameter();
        }

        /// <summary>
        /// 建立一个预设Return参数。
        /// </summary>
        public static SqlParameter GetReturnDbParameter(SqlCommand command, string prName)
        {
            // Builds the same Int32 ReturnValue parameter as CreateReturnDbParameter. The caller
            // must add it to the command and read it after execution.
            SqlParameter returnParameter = new SqlParameter();
            returnParameter.ParameterName = prName;
            returnParameter.DbType = DbType.Int32;
            returnParameter.Direction = ParameterDirection.ReturnValue;
            return returnParameter;
        }

        /// <summary>
        /// 建立一个已设定参数名称与参数实值的SqlParameter。
        /// </summary>
        /// <param name="parameterName">参数名称。</param>
        /// <param name="value">参数实值。</param>
        /// <returns>回传建立完成的SqlParameter。</returns>
        public static SqlParameter GetDbParameter(string parameterName, object value)
        {
            // Type is inferred from value, as in the matching instance factory.
            SqlParameter dbParameter = new SqlParameter();
            dbParameter.ParameterName = parameterName;
            dbParameter.Value = value;

            return dbParameter;
        }

        /// <summary>
        /// 建立一个已设定参数名称、参数实值与资料型态的SqlParameter。
        /// </summary>
        /// <param name="parameterName">参数名称。</param>
        /// <param name="value">参数实值。</param>
        /// <param name="dbType">参数资料型态。</param>
        /// <returns>回传建立完成的SqlParameter。</returns>
        public static SqlParameter GetDbParameter(string parameterName, object value, DbType dbType)
        {
            // Fixed DbType with Input direction, mirroring the instance version.
            SqlParameter dbParameter = new SqlParameter();

            dbParameter.ParameterName = parameterName;
            dbParameter.Value = value;
            dbParameter.DbType = dbType;
            dbParameter.Direction = ParameterDirection.Input;

            return dbParameter;
        }


        /// <summary>
        /// 建立一个已设定参数名称、参数实值、资料型态及参数的方向性的SqlParameter
        /// </summary>
        /// <param name="parameterName">参数名称。</param>
        /// <param name="value">参数实值。</param>
        /// <param name="dbType">参数资料型态。</param>
        /// <param name="parameterDirection">指定参数的方向性(Input/Output/ReturnValue)</param>
        /// <returns>回传建立完成的SqlParameter。</returns>
        public static SqlParameter GetDbParameter(string parameterName, object value, DbType dbType,
            ParameterDirection parameterDirection)
        {
            // The direction is passed through, so Output parameters built here can be read back
            // after execution.
            SqlParameter dbParameter = new SqlParameter();

            dbParameter.ParameterName = parameterName;
            dbParameter.Value = value;
            dbParameter.DbType = dbType;
            dbParameter.Direction = parameterDirection;

            return dbParameter;
        }

        /// <summary>
        /// 建立一个详细设定好参数名称、参数实值、资料型态、参数的方向性的SqlParameter
        /// </summary>
        /// <param name="parameterName">参数名称。</param>
        /// <param name="value">参数实值。</param>
        /// <param name="dbType">参数资料型态。</param>
        /// <param name="parameterDirection">指定参数的方向性(Input/Output/ReturnValue)</param>
        /// <param name="size">长度</param>
        /// <param name="sourceColumn">对应栏位名称。</param>
        /// <param name="sourceColumnNullMapping">栏位值是否允许为Null</param>
        /// <param name="dataRowVersion">栏位的资料版本</param>
        /// <returns>回传建立完成的SqlParameter。</returns>
        public static SqlParameter GetDbParameter(string parameterName, object value, DbType dbType,
            ParameterDirection parameterDirection, int size, string sourceColumn, bool sourceColumnNullMapping,
            DataRowVersion dataRowVersion)
        {
            // Fully specified parameter, mirroring the instance factory with the same
            // column-mapping fields.
            SqlParameter dbParameter = new SqlParameter();

            dbParameter.ParameterName = parameterName;
            dbParameter.Value = value;
            dbParameter.DbType = dbType;
            dbParameter.Direction = parameterDirection;
            dbParameter.Size = size;
            dbParameter.SourceColumn = sourceColumn;
            dbParameter.SourceColumnNullMapping = sourceColumnNullMapping;
            dbParameter.SourceVersion = dataRowVersion;

            return dbParameter;
        }
        #endregion

        //处理无法用参数传入NULL问题。
        public void RemoveDbNullParams(ref SqlParameter[] ps)
        {
            // Passes the index of each parameter whose Value is null to
            // ArrayHelper.ForIndexRemove, instead of sending DBNull. After each call the scan
            // restarts at index 0 rather than continuing, so every position ps holds after the
            // call is checked again. The outer loop ends only when a full pass finds no null
            // Value. ps must not be null.
            if (ps.Length <= 0) return;
            while (true)
            {
                int c = 0;
                for (int i = 0; i < ps.Length; i++)
                {
                    if (ps[i].Value == null)
                    {
                        ArrayHelper.ForIndexRemove(ref ps, i);
                        c = 1;
                        break;
                    }
                }

                if (c == 0) break;
            }
        }

        //处理无法用参数传入NULL问题。
        public void RemoveDbNullParams(ref IDataParameter[] ps)
        {
            // Same restart-from-zero removal as the SqlParameter overload, for any IDataParameter
            // array. ps must not be null.
            if (ps.Length <= 0) return;
            while (true)
            {
                int c = 0;
                for (int i = 0; i < ps.Length; i++)
                {
                    if (ps[i].Value == null)
                    {
                        ArrayHelper.ForIndexRemove(ref ps, i);
                        c = 1;
                        break;
                    }
                }

                if (c == 0) break;
            }
        }

        public void ThenNullSetDbNull(ref SqlParameter[] ps)
        {
            if (ps.Length <= 0) return;

            for (int i = 0; i < ps.Length; i++)
            {
                if (ps[i].Value == null) ps[i].Value = DBNull.Value;
            }
        }

        /// <summary>
        /// IDataParameter version of the same in-place replacement. No execute method here calls
        /// it, since they all hold SqlParameter arrays.
        /// </summary>
        public void ThenNullSetDbNull(ref IDataParameter[] ps)
        {
            if (ps.Length <= 0) return;

            for (int i = 0; i < ps.Length; i++)
            {
                if (ps[i].Value == null) ps[i].Value = DBNull.Value;
            }
        }

        //sql语法
        protected virtual string CreateIsExistsSQL(string sql)
        {
            // Wraps the query so the server returns a single bit. For example, select 1 from T
            // where Id=@id becomes if (Exists(select 1 from T where Id=@id)) select cast(1 as bit)
            // else select cast(0 as bit);. Parameters inside the query still bind, because the
            // wrapped text runs as one batch. Subclasses can override the wrapper.
            return string.Format("if (Exists({0})) select cast(1 as bit) else select cast(0 as bit);", sql);
        }

        //资料是否存在
        public bool IsExists(string sql, params SqlParameter[] sqlParameters)
        {
            // A null sql throws NullReferenceException. Whitespace-only sql passes this check, and
            // the wrapped text is not blank, so it is still sent to the server.
            if (sql.Length <= 0) return false;
            // Uses the array ExecuteScaler, so null parameter values become DBNull.Value.
            // Convert.ToBoolean turns the returned bit into true or false.
            return Convert.ToBoolean(ExecuteScaler(this.CreateIsExistsSQL(sql), sqlParameters));
        }

        public bool IsExists(string sql)
        {
            if (sql.Length <= 0) return false;
            // Runs through the parameterless ExecuteScaler, so the query cannot contain parameter
            // placeholders.
            return Convert.ToBoolean(ExecuteScaler(this.CreateIsExistsSQL(sql)));
        }

        public void Dispose()
        {
            // Acts only on a connection that is not closed. An already closed connection keeps its
            // reference in Connection.
            if (Connection != null && Connection.State != ConnectionState.Closed)
            {
                // SqlConnection.Close rolls back a transaction from BeginTransaction that was
                // never committed, and it ends any open reader's use of the connection.
                Connection.Close();
                // With Connection null, the next execute call has InitConnection create a new
                // SqlConnection from the stored ConnectionString.
                Connection = null;
            }
        }

    }
}
