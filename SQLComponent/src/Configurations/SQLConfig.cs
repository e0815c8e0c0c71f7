/*
 * Exposes a DeviceConfiguration as typed plugin settings: a poll speed, a trigger query, a data
 * query and an EmailTemplate built from the same held configuration. The query properties convert
 * carriage returns and line feeds to the literal text \13 and \10 on write, and back on read, so
 * multiline SQL is stored as a single-line string.
 */
using Garvavia.EmailService.Plugins;
using Garvavia.EmailService.Plugins.Configurations;
using System.Text;

namespace SQLComponent.Configurations
{
    public class SQLConfig
    {
        private DeviceConfiguration m_InternalConfig;

        private EmailTemplate m_Email;
        public EmailTemplate Email
        {
            get {return m_Email; }
            set { m_Email = value; }
        }

        /// <summary>
        /// The EmailTemplate gets a reference to the m_InternalConfig field, not to the parameter.
        /// </summary>
        public SQLConfig(ref DeviceConfiguration deviceConfig)
        {
            m_InternalConfig = deviceConfig;
            m_Email = new EmailTemplate(ref m_InternalConfig);
        }

        /// <summary>
        /// Read in seconds: the terminal multiplies this by 1000 to get PollTimeoutInMilliSeconds.
        /// </summary>
        public uint PollSpeed
        {
            // Returns 10 when the key is absent, within the full uint range.
            get { return m_InternalConfig.GetUInt(TemplateKeys.PollSpeedKey, 10u, 0u, uint.MaxValue); }
            set { m_InternalConfig.SetUInt(TemplateKeys.PollSpeedKey, value); }
        }

        public string TriggerQuery
        {
            get
            {
                // An absent key yields an empty query.
                string query = m_InternalConfig.GetString(TemplateKeys.TriggerQueryKey, string.Empty);
                // For example, stored "SELECT 1\13\10FROM t" comes back as "SELECT 1", CR, LF,
                // "FROM t".
                query = query.Replace(@"\13", "\r").Replace(@"\10", "\n");
                return query;
            }
            set
            {
                //Escapes CR and LF characters for storage
                m_InternalConfig.SetString(TemplateKeys.TriggerQueryKey, value.Replace("\r", @"\13").Replace("\n", @"\10"));
            }
        }

        public string DataQuery
        {
            get 
            {
                string query = m_InternalConfig.GetString(TemplateKeys.DataQueryKey, string.Empty);
                query = query.Replace(@"\13", "\r").Replace(@"\10", "\n");
                return query; 
            }
            set 
            { 
                //Escapes CR and LF characters for storage
                m_InternalConfig.SetString(TemplateKeys.DataQueryKey, value.Replace("\r", @"\13").Replace("\n", @"\10")); 
            }
        }
    }
}
