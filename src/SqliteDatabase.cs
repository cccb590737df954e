using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Data.SQLite;

/// <summary>
/// This class allows you to use the base funcitons available on the SQLite class. 
/// </summary>
public sealed partial class SqliteDatabase : IDisposable
{

    private string databasePath;

    private string password;

    private System.Data.SQLite.SQLiteConnection connection;

    /// <summary>
    /// Initializes the SQLite object.
    /// </summary>
    /// <param name="path">The database file.</param>
    /// <param name="pwd">The database password.</param>
    public SqliteDatabase(string path, string pwd = "")
    {
        // Nothing opens here; every command and query needs Open to have set connection.
        databasePath = path;

        password = pwd;
    }

    /// <summary>
    /// Instance a Connection object.
    /// </summary>
    public void Open()
    {
        System.Data.SQLite.SQLiteConnectionStringBuilder stringBuilder = new System.Data.SQLite.SQLiteConnectionStringBuilder();

        // Errors reach the caller, so a connection that did not open is not taken for one.
        try
        {
            stringBuilder.DataSource = databasePath;

            stringBuilder.Version = 3;

            if (!string.IsNullOrEmpty(password))
            {
                // The password is added only when one is given, so without one the database opens
                // without a password.
                stringBuilder.Password = password;
            }

            if (!FilePathResolver.FileExists(databasePath))
            {
                // CreateFile makes an empty database file before the connection opens it.
                SQLiteConnection.CreateFile(databasePath);
            }

            connection = new System.Data.SQLite.SQLiteConnection(stringBuilder.ConnectionString);

            connection.Open();
        }
        finally
        {
            stringBuilder = null;
        }
    }

    /// <summary>
    /// Closes the Connection object.
    /// </summary>
    public void Close()
    {
        // Errors, including a null connection, are swallowed, so Dispose can call this in any
        // state.
        try
        {
            connection.Close();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Executes a single SQL command. 
    /// </summary>
    /// <param name="commandString">The command to execute.</param>
    public void Execute(string commandString)
    {
        // Command errors reach the caller; the command is always disposed.
        System.Data.SQLite.SQLiteCommand newCommand = new System.Data.SQLite.SQLiteCommand(commandString, connection);
        try
        {
            newCommand.ExecuteNonQuery();
        }
        finally
        {
            newCommand.Dispose();
        }
    }

    /// <summary>
    /// Executes a single SQL command within a new transaction.
    /// </summary>
    /// <param name="commandString">The command to execute.</param>
    public void ExecuteInTransaction(string commandString)
    {
        System.Data.SQLite.SQLiteCommand newCommand = new System.Data.SQLite.SQLiteCommand(commandString, connection);

        System.Data.SQLite.SQLiteTransaction transaction;
        // BeginTransaction sits outside the try, so a null or closed connection throws to the
        // caller.
        transaction = connection.BeginTransaction();
        try
        {
            newCommand.ExecuteNonQuery();
            // Without Commit, disposing the transaction rolls it back, so a failed command leaves
            // no change, and its error reaches the caller.
            transaction.Commit();
        }
        finally
        {
            transaction.Dispose();
            newCommand.Dispose();
        }
    }

    /// <summary>
    /// Executes multiple SQL commands in parallel within one transaction.
    /// </summary>
    /// <param name="commands">The commands to execute.</param>
    public void ExecuteBatch(List<string> commands)
    {
        // All parallel calls share this one command on the one connection.
        CommandBatch batch = new CommandBatch();
        batch.command = new System.Data.SQLite.SQLiteCommand(connection);

        System.Data.SQLite.SQLiteTransaction transaction;
        transaction = connection.BeginTransaction();
        try
        {
            // Parallel.ForEach returns only after every command ran and gives no order, so
            // commands must not depend on one another. Any failure skips Commit, Dispose then
            // rolls back, and the failure reaches the caller.
            System.Threading.Tasks.Parallel.ForEach(commands, batch.ExecuteOne);
            transaction.Commit();
        }
        finally
        {
            transaction.Dispose();
            batch.command.Dispose();
        }
    }

    /// <summary>
    /// Executes a query, and then build a table containing the results.
    /// </summary>
    /// <param name="query">The SELECT clause. </param>
    /// <param name="numColumns">The number of columns in the selected table.</param>
    /// <returns>
    /// Returns a table built with an array of objects containing the row values.
    /// </returns>
    public List<object> QueryRows(string query, int numColumns)
    {
        int i;
        List<Object> dataset = new List<Object>();

        System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(query, connection);
        // Query errors and errors while reading rows reach the caller; no partial list is returned.
        System.Data.SQLite.SQLiteDataReader reader = command.ExecuteReader();

        try
        {
            while (reader.Read())
            {
                // Each row becomes a string array of numColumns. Asking for more columns than the
                // query returns throws to the caller.
                String[] data = new String[numColumns];

                for (i = 0; i < numColumns; i++)
                {
                    data[i] = reader[i].ToString();
                }

                dataset.Add(data);
            }
        }
        finally
        {
            reader.Close();
            command.Dispose();
        }

        return dataset;
    }

    /// <summary>
    /// Executes a query, and then returns the first row.
    /// </summary>
    /// <param name="query">The SELECT clause. </param>
    /// <returns>
    /// Returns the first row of the selected table converted to integer.
    /// </returns>
    public int QueryScalarInt(string query)
    {
        int count = 0;

        System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(query, connection);

        try
        {
            // No row gives 0 from Convert.ToInt32(null); a NULL value throws. Errors reach the
            // caller, so 0 is a real result.
            count = Convert.ToInt32(command.ExecuteScalar());
        }
        finally
        {

            command.Dispose();
        }

        return count;
    }

    /// <summary>
    /// Disposes the object, and frees the memory.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <param name="disposing">If false, it will not free the Connection object memory.</param>
    protected void Dispose(bool disposing)
    {
        if (disposing)
        {
            Close();

            connection = null;

            password = string.Empty;

            databasePath = string.Empty;
        }
    }

    /// <summary>
    /// Creates additional a variable for asyncronous use.
    /// </summary>
    private sealed partial class CommandBatch
    {
        /// <summary>
        /// One command instance is shared by all parallel workers of ExecuteBatch.
        /// </summary>
        public SQLiteCommand command;

        /// <summary>
        /// Runs one command of the batch. The parallel workers share the command, so each takes
        /// it in turn.
        /// </summary>
        public void ExecuteOne(string sql)
        {
            lock (command)
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }
    }
}
