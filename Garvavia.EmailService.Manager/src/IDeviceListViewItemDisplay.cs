namespace Garvavia.EmailService.Manager {
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;


    /// <summary>
    /// This interface should be the contract to display the node.
    /// </summary>
    interface IDeviceListViewItemDisplay {
        /// <summary>
        /// The model is settable, so an implementation has to draw from whatever model is assigned
        /// at the time of each call, not from one captured earlier.
        /// </summary>
        EmailServiceManagerModel Model { get; set; }
        /// <summary>
        /// This is read-only through the contract; each implementation decides the tile size.
        /// </summary>
        Size TileSize { get; }


        /// <summary>
        /// The signature matches the ListView DrawItem event, so a method of this form can be
        /// attached as that event's handler. That drawing is used only when the ListView's
        /// OwnerDraw is true.
        /// </summary>
        void DrawItem(object sender, DrawListViewItemEventArgs e);
        /// <summary>
        /// These are indexes into the list returned by GetImageList. The two must describe the same
        /// ImageList, or the index points at the wrong image or past the end.
        /// </summary>
        int GetAddDeviceImageIndex();
        Font GetFont();
        int GetGeneralImageIndex();
        ImageList GetImageList();
        /// <summary>
        /// The width parameter is the space available for the text. The result is the text to show
        /// within that width.
        /// </summary>
        string GetTextBlock(string text, int width);

    }
}
