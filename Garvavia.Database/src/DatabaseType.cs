/*
 * Enumerates the supported database kinds: SQL Server, Access, Oracle, plus a Simulation kind.
 */
namespace Garvavia.Database
{
    public enum DatabaseType
    {
        SQLServer,
        Access,
        Oracle,
        Simulation
    }
}
