using Garvavia.EmailService.Plugins;
using Garvavia.EmailService.Plugins.Configurations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SQLComponent
{
    public class Terminal : PollBasedTerminal
    {
        /// <summary>
        /// These identifiers tag each enqueued query so ProtocolDatabaseResponse can route its
        /// result, so the two values must differ.
        /// </summary>
        private static readonly int m_TriggerQueryID = 20;
        private static readonly int m_DataQueryID = 30;

        private Configurations.SQLConfig m_InternalConfiguration;

        protected override bool ProtocolConnect() { return true; }
        protected override bool ProtocolDisconnect() { return true; }

        /// <summary>
        /// Each poll sends only the trigger query. The data query is queued later from its result.
        /// </summary>
        protected override void ProtocolPoll()
        {
            //Enqueue Trigger Query
            base.EnqueueQuery(m_TriggerQueryID, m_InternalConfiguration.TriggerQuery);
        }

        /// <summary>
        /// Retrieves the results of a database query.
        /// </summary>
        /// <param name="queryIdentifier">Query identifier of the query that was originally sent via EnqueueQuery.</param>
        /// <param name="result">The result of the query.</param>
        /// <returns>Always returns true.</returns>
        protected override bool ProtocolDatabaseResponse(Int32 queryIdentifier, List<List<string>> result)
        {
            if (queryIdentifier == m_TriggerQueryID)
            {
                ProcessTriggerQuery(result);
                return true;
            }
            if (queryIdentifier == m_DataQueryID)
            {
                ProcessDataQuery(result);
                return true;
            }

            // Results carrying any other identifier are ignored.
            return true;
        }

        /// <summary>
        /// Starts empty, so the first trigger result that is not false counts as a change.
        /// </summary>
        private List<List<string>> m_PreviousTriggerState = new List<List<string>>();
        protected override bool ProtocolLoadSettings(DeviceConfiguration machineConfig)
        {
            m_InternalConfiguration = new Configurations.SQLConfig(ref machineConfig);
            // PollSpeed is in seconds, so the default 10 gives 10000 ms.
            base.PollTimeoutInMilliSeconds = m_InternalConfiguration.PollSpeed * 1000;
            return true;
        }

        protected override bool isProtocolResponding() 
        {
            return true;
        }

        private void ProcessDataQuery(List<List<string>> results)
        {
            // Replace any variables before compiling email and sending
            string body = m_InternalConfiguration.Email.Body;
            // A running count across all rows, unlike the per-row row and column numbers.
            int columnIndex = 0;

            //Values, rows and columns are numbered starting at 1
            for (int row = 0; row < results.Count; row++)
            {
                //This will be executed for every column in every row until all values have been replaced
                for (int column = 0; column < results[row].Count; column++)
                {
                    columnIndex++;
                    // For example, with rows [a,b] and [c], both \Value3 and \Row2Column1 become
                    // c.
                    string columnID = string.Format(@"\Value{0}", columnIndex);
                    string rowcolumnID = string.Format(@"\Row{0}Column{1}", row + 1, column + 1);

                    // A placeholder followed by a digit is a longer one (\Value1 in \Value10) and is left
                    // for its own value.
                    body = Regex.Replace(body, Regex.Escape(columnID) + @"(?!\d)", match => results[row][column]);
                    body = Regex.Replace(body, Regex.Escape(rowcolumnID) + @"(?!\d)", match => results[row][column]);
                }
            }

            Garvavia.EmailService.Plugins.Email email = new Garvavia.EmailService.Plugins.Email();
            email.To = m_InternalConfiguration.Email.To;
            email.BCC = m_InternalConfiguration.Email.BCC;
            email.CC = m_InternalConfiguration.Email.CC;
            email.Body = body;
            email.Subject = m_InternalConfiguration.Email.Subject;

            base.OnSendEmail(email);
        }


        private void ProcessTriggerQuery(List<List<string>> result)
        {
            //Test valid results and see if trigger has been changed
            if (!CompareTriggerToState(result))
            { 
                // Log and nothing else.
                base.OnLogTrace("Trigger query resulted in no results, a result of false, or the result was equivalent to the previous state. No data query will be sent.");    //Send to Debug Log
                return;
            }
            //If there is no db query, send email only
            if (string.IsNullOrWhiteSpace(m_InternalConfiguration.DataQuery))
            {
                // Log and send email with no values replaced.
                base.OnLogTrace("Trigger query resulted in a true result, but the data query was empty. Sending a data query free email.");    //Send to Debug Log
                // An empty result list sends the body with its placeholders left as written.
                ProcessDataQuery(new List<List<string>>());
                return;
            }
            
            base.OnLogTrace("Trigger query resulted in a true result. Queuing a data query.");    //Send to Debug Log
            base.EnqueueQuery(m_DataQueryID, m_InternalConfiguration.DataQuery);
            return;
        }


        private bool CompareTriggerToState(List<List<string>> result)
        {
            //If there is no results return false
            if (result.Count == 0 || result[0].Count == 0 || result[0][0].ToLowerInvariant() == "false")
            {
                return false;
            }

            //If the row counts don't match, return true and save the state
            if (m_PreviousTriggerState.Count != result.Count)
            {
                // The result list itself becomes the stored state.
                m_PreviousTriggerState = result;
                return true;
            } 

            //if they do match, iterate the rows and compare to state, save if not equal
            for (int i = 0; i< m_PreviousTriggerState.Count; i++)
            {
                bool match = m_PreviousTriggerState[i].SequenceEqual(result[i]);
                if (!match) 
                {
                    m_PreviousTriggerState = result;
                    return true;
                } 
            }
            // When the row count matches and every row is equal, nothing has changed and no email
            // is sent.
            return false;
        }

    }
}
