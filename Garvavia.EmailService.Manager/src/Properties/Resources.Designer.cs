namespace Garvavia.EmailService.Manager.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null means lookups use the current UI culture of the calling thread; setting a culture
        /// here overrides that for every property in this class.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is created on first read and then reused. The check is not locked,
                // so two threads reading together may each build one; the last assignment wins and
                // both behave the same, because each loads the same embedded resource set.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the namespace and file name of the embedded
                    // .resources; if either is renamed, every GetString and GetObject call returns
                    // null or throws MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Garvavia.EmailService.Manager.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // A change affects only later reads. Strings and images already fetched are not
            // refreshed.
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AboutAboutBoxMessage {
            get {
                // GetString returns null when the key is missing from both the culture-specific
                // and the neutral resources, so callers that format or measure this text must
                // allow for null.
                return ResourceManager.GetString("AboutAboutBoxMessage", resourceCulture);
            }
        }
        
        internal static string AcceptLabel {
            get {
                return ResourceManager.GetString("AcceptLabel", resourceCulture);
            }
        }

        internal static string AddDeviceListItem {
            get {
                return ResourceManager.GetString("AddDeviceListItem", resourceCulture);
            }
        }

        internal static string AddDeviceNameListItem {
            get {
                return ResourceManager.GetString("AddDeviceNameListItem", resourceCulture);
            }
        }

        internal static string AlarmLabel {
            get {
                return ResourceManager.GetString("AlarmLabel", resourceCulture);
            }
        }

        internal static string AutoLabel {
            get {
                return ResourceManager.GetString("AutoLabel", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Bad_Setting_Overlay {
            get {
                // GetObject returns null for a missing key, and the cast then yields null. A
                // resource stored under this name with a type other than Bitmap throws
                // InvalidCastException.
                object obj = ResourceManager.GetObject("Bad_Setting_Overlay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string CancelLabel {
            get {
                return ResourceManager.GetString("CancelLabel", resourceCulture);
            }
        }

        internal static string ConfigurationSavePath {
            get {
                // The path is read through the resource manager, so a satellite assembly for the
                // current culture can supply a different value than the neutral resources.
                return ResourceManager.GetString("ConfigurationSavePath", resourceCulture);
            }
        }

        internal static string CycleLabel {
            get {
                return ResourceManager.GetString("CycleLabel", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap DefaultDevice {
            get {
                object obj = ResourceManager.GetObject("DefaultDevice", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Delete_Overlay {
            get {
                object obj = ResourceManager.GetObject("Delete_Overlay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string DeleteAcceptWarning {
            get {
                return ResourceManager.GetString("DeleteAcceptWarning", resourceCulture);
            }
        }

        internal static string DNCResultMessage {
            get {
                return ResourceManager.GetString("DNCResultMessage", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Edit_Overlay {
            get {
                object obj = ResourceManager.GetObject("Edit_Overlay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string EndLabel {
            get {
                return ResourceManager.GetString("EndLabel", resourceCulture);
            }
        }

        internal static string ErrorPluginLoad {
            get {
                return ResourceManager.GetString("ErrorPluginLoad", resourceCulture);
            }
        }

        internal static string ErrorUnableToConnectToGarvavia {
            get {
                return ResourceManager.GetString("ErrorUnableToConnectToGarvavia", resourceCulture);
            }
        }

        internal static string FailedMessage {
            get {
                return ResourceManager.GetString("FailedMessage", resourceCulture);
            }
        }
        
        internal static string FeedHoldLabel {
            get {
                return ResourceManager.GetString("FeedHoldLabel", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap General_Options {
            get {
                object obj = ResourceManager.GetObject("General_Options", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string GeneralSettingsListItem {
            get {
                return ResourceManager.GetString("GeneralSettingsListItem", resourceCulture);
            }
        }

        internal static string GeneralSettingsNameListItem {
            get {
                return ResourceManager.GetString("GeneralSettingsNameListItem", resourceCulture);
            }
        }

        internal static string HelpLabel {
            get {
                return ResourceManager.GetString("HelpLabel", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Invalid_DefaultDevice {
            get {
                object obj = ResourceManager.GetObject("Invalid_DefaultDevice", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string InvalidAddressError {
            get {
                return ResourceManager.GetString("InvalidAddressError", resourceCulture);
            }
        }

        internal static string InvalidConfigSaveError {
            get {
                return ResourceManager.GetString("InvalidConfigSaveError", resourceCulture);
            }
        }

        internal static string InvalidIPError {
            get {
                return ResourceManager.GetString("InvalidIPError", resourceCulture);
            }
        }

        internal static string IPAddressLabel {
            get {
                return ResourceManager.GetString("IPAddressLabel", resourceCulture);
            }
        }

        internal static string IPAddressNeededError {
            get {
                return ResourceManager.GetString("IPAddressNeededError", resourceCulture);
            }
        }

        internal static string LogErrorFormatMessage {
            get {
                return ResourceManager.GetString("LogErrorFormatMessage", resourceCulture);
            }
        }

        internal static string MachineSettingsToolTip {
            get {
                return ResourceManager.GetString("MachineSettingsToolTip", resourceCulture);
            }
        }
        
        internal static string ManualLabel {
            get {
                return ResourceManager.GetString("ManualLabel", resourceCulture);
            }
        }
        
        internal static string MDILabel {
            get {
                return ResourceManager.GetString("MDILabel", resourceCulture);
            }
        }

        internal static string NameOfCounterLabel {
            get {
                return ResourceManager.GetString("NameOfCounterLabel", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap New_Machine {
            get {
                object obj = ResourceManager.GetObject("New_Machine", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string NoErrorsMessage {
            get {
                return ResourceManager.GetString("NoErrorsMessage", resourceCulture);
            }
        }

        internal static string NoResponseLabel {
            get {
                return ResourceManager.GetString("NoResponseLabel", resourceCulture);
            }
        }
        
        internal static string PartCountLabel {
            get {
                return ResourceManager.GetString("PartCountLabel", resourceCulture);
            }
        }
        
        internal static string PartStartLabel {
            get {
                return ResourceManager.GetString("PartStartLabel", resourceCulture);
            }
        }

        internal static string PluginSentDataMessage {
            get {
                return ResourceManager.GetString("PluginSentDataMessage", resourceCulture);
            }
        }

        internal static string PluginSentLogMessage {
            get {
                return ResourceManager.GetString("PluginSentLogMessage", resourceCulture);
            }
        }

        internal static string PollMachineLabel {
            get {
                return ResourceManager.GetString("PollMachineLabel", resourceCulture);
            }
        }
        
        internal static string PortLabel {
            get {
                return ResourceManager.GetString("PortLabel", resourceCulture);
            }
        }

        internal static System.Drawing.Icon GarvaviaEmailService_16 {
            get {
                // The value is cast to Icon rather than Bitmap, so the resource has to be stored
                // as an icon file for the cast to succeed.
                object obj = ResourceManager.GetObject("GarvaviaEmailService_16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static string ProtocolUnloadMessage {
            get {
                return ResourceManager.GetString("ProtocolUnloadMessage", resourceCulture);
            }
        }

        internal static string QuitWithoutSaveWarning {
            get {
                return ResourceManager.GetString("QuitWithoutSaveWarning", resourceCulture);
            }
        }

        internal static string QuitWithoutSaveWarningText {
            get {
                return ResourceManager.GetString("QuitWithoutSaveWarningText", resourceCulture);
            }
        }

        internal static string SaveWithoutDeletedItemsWarning {
            get {
                return ResourceManager.GetString("SaveWithoutDeletedItemsWarning", resourceCulture);
            }
        }

        internal static string SecondsLabel {
            get {
                return ResourceManager.GetString("SecondsLabel", resourceCulture);
            }
        }

        internal static string SendToCNCLabel {
            get {
                return ResourceManager.GetString("SendToCNCLabel", resourceCulture);
            }
        }

        internal static string SentToDNCMessage {
            get {
                return ResourceManager.GetString("SentToDNCMessage", resourceCulture);
            }
        }
        
        internal static string ServiceName {
            get {
                return ResourceManager.GetString("ServiceName", resourceCulture);
            }
        }

        internal static string SettingsSaveError {
            get {
                return ResourceManager.GetString("SettingsSaveError", resourceCulture);
            }
        }

        internal static string SingleBlockLabel {
            get {
                return ResourceManager.GetString("SingleBlockLabel", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap SplashScreen {
            get {
                object obj = ResourceManager.GetObject("SplashScreen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string SuccededMessage {
            get {
                return ResourceManager.GetString("SuccededMessage", resourceCulture);
            }
        }

        internal static string TestReportMessage {
            get {
                return ResourceManager.GetString("TestReportMessage", resourceCulture);
            }
        }

        internal static string UncaughtErrorMessage {
            get {
                return ResourceManager.GetString("UncaughtErrorMessage", resourceCulture);
            }
        }

        internal static string UncaughtExceptionCaptionErrorMessage {
            get {
                return ResourceManager.GetString("UncaughtExceptionCaptionErrorMessage", resourceCulture);
            }
        }

        internal static string UnknownReportErrorMessage {
            get {
                return ResourceManager.GetString("UnknownReportErrorMessage", resourceCulture);
            }
        }

        internal static string UnknownReportEventNameErrorMessage {
            get {
                return ResourceManager.GetString("UnknownReportEventNameErrorMessage", resourceCulture);
            }
        }
        
        internal static string VersionAboutBoxMessage {
            get {
                return ResourceManager.GetString("VersionAboutBoxMessage", resourceCulture);
            }
        }
    }
}
