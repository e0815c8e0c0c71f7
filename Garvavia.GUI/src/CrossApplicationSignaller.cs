using System;
using System.Windows.Forms;
using System.Threading;

namespace Garvavia.GUI
{
    /// <summary>
    /// Signaller class to bring a single instance application to front or to signal it
    /// </summary>
    public class CrossApplicationSignaller
    {
        private Mutex m_SingleInstanceMutex;

        /// <summary>
        /// Initializes a new instance of the <see cref="CrossApplicationSignaller"/> class.
        /// </summary>
        /// <param name="newMutex">A system wide Mutex. Will be shared across sessions.</param>
        public CrossApplicationSignaller(Mutex newMutex)
        {
            m_SingleInstanceMutex = newMutex;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrossApplicationSignaller"/> class.
        /// </summary>
        /// <param name="guid_name">The GUID associated with this session instance.</param>
        public CrossApplicationSignaller(string guid_name)
        {
            // Requests initial ownership. If the named mutex already exists, ownership is not
            // granted, so IsAnotherInstance decides by waiting on it.
            m_SingleInstanceMutex = new Mutex(true, guid_name);
        }

        /// <summary>
        /// Determines whether another instance of the application is running.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if another instance is running; otherwise, <c>false</c>.
        /// </returns>
        public bool IsAnotherInstance()
        {
            // A zero timeout returns at once. The mutex is re-entrant, so the owning instance gets
            // true and only another holder makes this fail.
            return !m_SingleInstanceMutex.WaitOne(TimeSpan.Zero, true);
        }

        /// <summary>
        /// Tells the other instance to bring itself to front. 
        /// </summary>
        public void SendBringToFront()
        {
            // Broadcasts only when another process holds the mutex. A lone instance sends nothing.
            if(IsAnotherInstance() == false) return;

            // PostMessage --> Windows PostMessage
            // SendMessage --> Windows SendMessage
            NativeMethods.PostMessage(
                (IntPtr)0xFFFF, // HWND_BROADCAST: send to all 
                WMMessages.WM_SHOWME, // message code that will be sent
                (System.IntPtr)0, // we don't need no param as we send to all instances
                (System.IntPtr)0 // we don't need no param as we send to all instances
                );
        }
    }
}
