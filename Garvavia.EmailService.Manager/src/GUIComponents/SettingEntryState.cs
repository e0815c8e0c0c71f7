namespace Garvavia.EmailService.Manager.GUIComponents {
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;

    /// <summary>
    /// Enum to keep track of current states for items.
    /// </summary>
    public enum SettingEntryState {
        /// <summary>
        /// Normal is 0, so a default-initialized SettingEntryState field reads as Normal.
        /// </summary>
        Normal,
        Edit,
        Invalid,
        Delete,
        /// <summary>
        /// The values follow declaration order, 0 to 4. Inserting or reordering members changes the
        /// numbers of the ones after them, which matters wherever these values are stored or
        /// compared as integers.
        /// </summary>
        Disabled
    }
}
