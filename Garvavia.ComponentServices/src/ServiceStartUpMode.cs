/*
 * Service start modes; values 0 to 4 map directly to the registry Start value.
 */
#region Garvavia USING Directives


#endregion

namespace Garvavia.ComponentServices
{
    public enum ServiceStartUpMode
    {
        Boot,
        System,
        Automatic,
        Manual,
        Disabled
    };
}
