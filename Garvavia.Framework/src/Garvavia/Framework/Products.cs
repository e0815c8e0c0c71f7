using System.ComponentModel;

namespace Garvavia.Framework
{
    /// <summary>
    /// Members after None take implicit sequential values, DNC = 1 through ACNC = 18. Inserting a
    /// member in the middle renumbers every later one.
    /// </summary>
    public enum Products
    {
        None = 0, // None
        DNC, // DNC
        Editor, // Editor
        VCNC, // VCNC
        MDC, // MDC
        Traveler, // Traveler
        PDM, // PDM
        Tracker, // Tracker
        RCM,
        VCNCCTL, // Virtual CNC Control
        FLM, // FactoryLogix Manager
        IIOT,

        EmailService, // Email Service

        ImportService, // Import Service

        ReversePost, // ReversePost Service

        MDCExportService, // Export Service

        PDMExportService, // Export Service

        Oven, // Oven
        ACNC, // ACNC
        /// <summary>
        /// Fixed values keep these two apart from the sequential range.
        /// </summary>
        RESERVED = 999,
        PING = 1000,
    }
}
