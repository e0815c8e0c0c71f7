/*
 * Converts between DatabaseType and text in both directions. Neither direction raises an error on
 * an unknown value; both fall back to SQL Server. Each name ConvertToString produces lower-cases
 * to a case ToDatabaseType accepts, so every member survives a round trip.
 */
using System;

namespace Garvavia.Database
{
    public static class DatabaseTypeConverter
    {
        /// <summary>
        /// An undefined value, such as an arbitrary integer cast to DatabaseType, falls through to
        /// default and is printed as "SQL Server".
        /// </summary>
        public static string ConvertToString(this DatabaseType type)
        {
            switch (type)
            {
                case DatabaseType.Access:
                    return "Access";
                case DatabaseType.Simulation:
                    return "Simulation";
                case DatabaseType.Oracle:
                    return "Oracle";

                case DatabaseType.SQLServer:
                default:
                    return "SQL Server";
            }
        }

        /// <summary>
        /// Lower-cases with the current culture before matching, so "ACCESS" returns Access. Spaces
        /// are not trimmed, so " access" falls to the SQLServer default. A null text throws at
        /// ToLower.
        /// </summary>
        public static DatabaseType ToDatabaseType(string text)
        {
            switch (text.ToLower())
            {
                case "sql":
                case "sql server":
                    return DatabaseType.SQLServer;
                case "access":
                    return DatabaseType.Access;
                case "oracle":
                    return DatabaseType.Oracle;
                // Six aliases all select Simulation; for example, "JSON" lower-cases to "json" and
                // matches here.
                case "json":
                case "javascript object notation":
                case "jsonsimulation":
                case "simulation":
                case "simulatedatabase":
                case "sim":
                    return DatabaseType.Simulation;
                default:
                    return DatabaseType.SQLServer;
            }
        }
    }
}
