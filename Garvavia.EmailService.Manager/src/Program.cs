using System;
using System.Windows.Forms;

namespace Garvavia.EmailService.Manager
{
    public static class Program
    {
        /// <summary>
        /// Opens the main window, which loads the settings file the engine reads.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new EmailServiceManagerForm());
        }
    }
}
