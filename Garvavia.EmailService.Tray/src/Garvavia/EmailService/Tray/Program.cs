/*
 * Entry point that runs the hidden tray form. If the first argument contains "simplemdc" in any
 * letter case, the form first gets an in-process ServiceController, which starts the mail engine
 * right away.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Garvavia.EmailService.Tray
{
    public class Program
    {
        /// <summary>
        /// Created during static initialization so ProcessArguments can set its controller before
        /// Application.Run.
        /// </summary>
        private static MailServiceTrayForm m_MainForm = new MailServiceTrayForm();

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            List<string> list = new List<string>();
            list.AddRange(args);
            if (list.Count > 0)
            {
                ProcessArguments(list);
            }
            Application.Run(m_MainForm);
        }

        public static void ProcessArguments(List<string> args)
        {
            // Only the first argument is examined.
            if (args[0].ToLower().Contains("simplemdc"))
            {
                m_MainForm.ServiceController = new Garvavia.EmailService.Tray.ServiceController(Application.StartupPath);
            }
        }
    }
}
