using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Garvavia.EmailService.Framework.Database.SQL
{
    /// <summary>
    /// One SQL Server connection, opened by Connect and released by Disconnect; failures are
    /// reported through LogError instead of being thrown.
    /// </summary>
    public class Database : IDatabase
    {
        #region Helper Definitions
        /// <summary>
        /// SQL connection instance.
        /// </summary>
        private SqlConnection m_SQLConnection;
        #endregion Helper Definitions

        #region Event Declarations
        private event EventHandler<DatabaseLogEventArgs> m_UnderlyingLogError;
        /// <summary>
        /// Trace and error messages both go out through this event, told apart by LogSeverity.
        /// </summary>
        public event EventHandler<DatabaseLogEventArgs> LogError
        {
            add { m_UnderlyingLogError += value; }
            remove { m_UnderlyingLogError -= value; }
        }
        #endregion Event Declarations

        /// <summary>
        /// Constructor.
        /// </summary>
        public Database()
            : base()
        {
        }

        #region Properties
        /// <summary>
        /// Gets and Sets the connection string associated with database.
        /// </summary>
        public String ConnectionString { get; set; }
        /// <summary>
        /// Connecting and Broken states count as not connected.
        /// </summary>
        public bool isConnected 
        {
            get
            {
                if (m_SQLConnection == null)
                    return false;
                return m_SQLConnection.State == System.Data.ConnectionState.Open
                    || m_SQLConnection.State == System.Data.ConnectionState.Executing
                    || m_SQLConnection.State == System.Data.ConnectionState.Fetching;
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// This is the internal generic error logger.
        /// </summary>
        /// <param name="message">Supplies the message to log.</param>
        private void OnLogError(string message)
        {
            if (m_UnderlyingLogError == null)
                return;

            // Empty messages are dropped.
            if (string.IsNullOrEmpty(message))
                return;

            m_UnderlyingLogError(this, new DatabaseLogEventArgs(message) { Message = message, LogSeverity = "Error" });
        }

        /// <summary>
        /// This is the internal general information logger.
        /// </summary>
        /// <param name="message">Supplies the message to log.</param>
        private void OnLogTrace(string message)
        {
            if (m_UnderlyingLogError == null)
                return;

            if (string.IsNullOrEmpty(message))
                return;

            m_UnderlyingLogError(this, new DatabaseLogEventArgs(message) { Message = message, LogSeverity = "Trace" });
        }

        /// <summary>
        /// Opens a connection to the database. 
        /// </summary>
        /// <returns>true if the connection is opened, false otherwise.</returns>
        public bool Connect()
        {
            bool success = false;
            try
            {
                if (m_SQLConnection == null)
                {
                    // Tries to create a new SQL connection.
                    OnLogTrace("Trying to load SQL connection configuration.");
                    m_SQLConnection = new SqlConnection(this.ConnectionString);
                    OnLogTrace("SQL Connection configuration loaded.");
                }
            }
            catch (Exception e)
            {
                // Malformed connection string exception.
                OnLogError(string.Format("Connection string malformed. Check server name, database name, user name, and password.\r\nException: {0}", e.ToString()));
                return false;
            }

            try
            {
                // Depending on the SQL connection's state, opens it.
                switch (m_SQLConnection.State)
                {
                    // A closed connection is opened.
                    case System.Data.ConnectionState.Closed:
                        OnLogTrace("Openining connection.");
                        m_SQLConnection.Open();
                        OnLogTrace("Connection Open.");
                        break;
                    // A connection may be broken in the case of a mid-stream connect operation, if the connection is not closed
                    // the broken connection will not be able to be re-opened as is.
                    case System.Data.ConnectionState.Broken:
                        OnLogTrace("Connection is broken. Closing then Opening.");
                        // A broken connection must be closed before it can be opened again.
                        m_SQLConnection.Close();
                        OnLogTrace("Connection Closed.");
                        m_SQLConnection.Open();
                        OnLogTrace("Connection Open.");
                        break;
                }
                // If we didn't return already the method is successful.
                success = true;
            }
            catch (SqlException e)
            {
                OnLogError(string.Format("SQL Error code: {0}\r\nError while opening connection: {1}.\r\nException: {2}", e.ErrorCode, e.Message, e.ToString()));
            }
            catch (Exception e)
            {
                // If we didn't catch a SqlException we should try and catch the base exception.
                OnLogError(string.Format("Error while opening connection.\r\nException: {0}", e.ToString()));
            }

            // After any failure the connection is dropped, so the next Connect builds a new one
            // from the connection string.
            if (!success && m_SQLConnection != null)
            {
                m_SQLConnection.Close();
                m_SQLConnection = null;
            }

            return success;
        }

        /// <summary>
        /// Performs a SQL query.
        /// </summary>
        /// <param name="query">The SQL query to perform.</param>
        /// <returns>A list of all the rows from a specified query.</returns>
        public List<List<string>> Query(string query)
        {
            SqlDataReader reader = null;
            SqlCommand cmd = null;
            List<List<string>> queryRows = new List<List<string>>();
            OnLogTrace(string.Format("Starting SQL Query: '{0}'", query));
            // Performs the query.
            try
            {
                // Constructs the query.
                cmd = new SqlCommand(query, m_SQLConnection);
                OnLogTrace("SQL Query Command Created");
                // Does the query.
                reader = cmd.ExecuteReader();
                OnLogTrace("SQL Query Reader Created");                // Process the results.
                OnLogTrace("Reading Query Results");
                int rownum = 0;
                while (reader.Read())
                {
                    OnLogTrace(string.Format("Reading Row: '{0}'", rownum));
                    List<string> columns = new List<string>();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        OnLogTrace(string.Format("Reading Column: '{0}'", i));
                        object value = reader.GetValue(i);
                        string valueString = value.ToString();
                        columns.Add(valueString);
                    }
                    queryRows.Add(columns);
                    rownum++;
                }
                OnLogTrace("SQL Custom Command read finished.");
            }
            catch (Exception e)
            {
                OnLogError(string.Format("Failed to process query: '{0}'\r\nError:{1}", query, e.ToString()));
            }
            finally
            {
                // Post process cleanup:
                // Destroys the query.
                if (cmd != null)
                {
                    // Cancel runs before the reader is closed so closing does not wait to read the
                    // rest of the results.
                    cmd.Cancel();
                    cmd.Dispose();
                    cmd = null;
                }
                // Destroys query results.
                if (reader != null)
                {
                    if (!reader.IsClosed)
                        reader.Close();
                    reader.Dispose();
                    reader = null;
                }
            }
            return queryRows;
        }

        /// <summary>
        /// Closes the connection to the database.
        /// </summary>
        /// <returns>true if the connection is closed, false otherwise.</returns>
        public bool Disconnect()
        {
            try
            {
                if (m_SQLConnection != null)
                {
                    OnLogTrace("Closing connection.");
                    m_SQLConnection.Close();
                    OnLogTrace("Connection closed.");
                }
            }
            catch (SqlException e)
            {
                // catch SQL specific exceptions.
                OnLogError(string.Format("SQL Error code: {0}\r\nError while closing connection: {1}.\r\nException: {2}", e.ErrorCode, e.Message, e.ToString()));
                return false;
            }
            catch (Exception e)
            {
                // if we catch something else, something worse has happened.
                OnLogError(string.Format("Error attempting to disconnect from database. {0}\r\n", e.Message));
                return false;
            }
            finally
            {
                m_SQLConnection = null;
            }
            return true;
        }
        #endregion Methods
    }
}
