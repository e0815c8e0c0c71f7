/*
 * Turns connection details into a SQL Database object with its connection string set, using the
 * custom string when it is enabled and otherwise one assembled from source, catalog name, user and
 * password; no connection is opened here.
 */
using System;
using Garvavia.Database;
using Garvavia.EmailService.Framework.Database.SQL;

namespace Garvavia.EmailService.Framework.Database
{
    public class Builder
    {
        public static IDatabase Build(IConnectionDetails connectInfo)
        {
            var customConnectString = string.Empty;
            if (connectInfo.CustomConnectEnabled)
                customConnectString = connectInfo.CustomConnectString;

            DatabaseType type = DatabaseTypeConverter.ToDatabaseType(connectInfo.Type);

            Database.SQL.Database database = new Database.SQL.Database();
            // An enabled but empty custom string also falls through to the assembled form.
            if (string.IsNullOrEmpty(customConnectString))
            {
                // Connect Timeout is in seconds, so 120 gives two minutes.
                database.ConnectionString = 
                    string.Format("Data Source={0};" + "Initial Catalog={1};" + "Persist Security Info=True;" 
                    + "User ID={2};" + "Password={3};" 
                        + "Connect Timeout=120", connectInfo.Source, connectInfo.Name, connectInfo.UserName, connectInfo.Password);
            }
            else
            {
                database.ConnectionString = customConnectString;
            }

            return database;
        }
    }
}
