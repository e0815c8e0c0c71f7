/*
 * Names of the configuration keys under which SQLConfig stores the queries and poll speed.
 */
namespace SQLComponent.Configurations
{
    public static class TemplateKeys
    {
        public static readonly string TriggerQueryKey = "TriggerQuery";
        public static readonly string DataQueryKey = "DataQuery";
        public static readonly string PollSpeedKey = "PollSpeed";
    }
}
