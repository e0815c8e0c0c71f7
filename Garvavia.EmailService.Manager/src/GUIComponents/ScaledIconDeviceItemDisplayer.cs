/*
 * Paints the entries of an owner-drawn ListView as square icons followed by text. The constructor
 * takes over the parent's SmallImageList, sizes it to the tile and loads eight standard images at
 * fixed indices 0 to 7. Assigning Model then appends five images per plugin protocol. DrawItem
 * resolves each item's image through GetImageToDraw and GetMachineImageToDraw, then draws it
 * either plain or with a light blue band behind the text. Until Model is set, GetImageToDraw
 * returns null, so DrawItem draws nothing.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Garvavia.EmailService.Plugins;
using Garvavia.EmailService.Manager.Properties;
namespace Garvavia.EmailService.Manager.GUIComponents
{
    public class ScaledIconDeviceItemDisplayer : IDeviceListViewItemDisplay
    {
        /// <summary>
        /// Standard layout: 0 is the general icon, 1 is general with the edit overlay, 2 is the
        /// new-machine icon, 3 is the invalid-device icon and 4 to 7 are its edit, bad-setting,
        /// delete and disabled variants.
        /// </summary>
        private const int m_GeneralSettingImageIndex = 0;
        private const int m_NewDeviceImageIndex = 2;
        private const int m_InvalidDeviceImageIndex = 3;

        private readonly System.Windows.Forms.ImageList m_DeviceSettingImages;
        private EmailServiceManagerModel m_Model;
        /// <summary>
        /// Replaced by squareSide in the constructor; it also serves as the icon width subtracted
        /// when padding text.
        /// </summary>
        private int m_Height = 64;
        private System.Windows.Forms.ListView m_Parent;
        private readonly System.Drawing.Size m_TileSize = new System.Drawing.Size(64, 64);
        private readonly Font m_ListViewItemsFont = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        /// <summary>
        /// Maps a plugin key to the index of its plain icon; the four following indices hold its
        /// edit, bad-setting, delete and disabled variants, in the same order as indices 3 to 7.
        /// </summary>
        private readonly Dictionary<string, int> m_ProtocolImageIndex = new Dictionary<string, int>();

        public ScaledIconDeviceItemDisplayer(System.Windows.Forms.ListView parent, int squareSide = 64)
        {
            m_Parent = parent;
            // Moves the last existing item to the end of the collection again, before any image
            // work; with no items it does nothing.
            ApplyOddUIFixHack();

            m_Height = squareSide;
            m_TileSize = new System.Drawing.Size(m_Height, m_Height);
            // The images are added to the control's own list, so the ListView and this class share
            // one ImageList.
            m_DeviceSettingImages = parent.SmallImageList;

            LoadStandardImages();
        }

        Size IDeviceListViewItemDisplay.TileSize => m_TileSize;

        EmailServiceManagerModel IDeviceListViewItemDisplay.Model
        {
            get => m_Model;
            set
            {
                m_Model = value;
                // The value must not be null, because Plugins is read at once. Assigning a model
                // whose plugin keys are already registered makes Dictionary.Add throw.
                if (m_Model.Plugins.Count != 0)
                {
                    LoadProtocolBasedImages(m_Model.Plugins);
                }
            }
        }

        ImageList IDeviceListViewItemDisplay.GetImageList()
        {
            return m_DeviceSettingImages;
        }

        Font IDeviceListViewItemDisplay.GetFont()
        {
            return m_ListViewItemsFont;
        }

        string IDeviceListViewItemDisplay.GetTextBlock(string text, int width)
        {
            // A Graphics object is taken from the parent control only for measuring and is
            // disposed right after.
            var g = m_Parent.CreateGraphics();
            var nameSize = g.MeasureString(text, m_ListViewItemsFont);
            var spaceSize = g.MeasureString(" ", m_ListViewItemsFont);
            g.Dispose();

            // Counts the spaces needed so the text plus the icon fills the width. For example,
            // width 300, text 100, side 64 and space 4 give (300-100-64)/4 = 34 spaces. The cast
            // truncates, and zero or a negative count adds no padding.
            var numSpaces = (int)((width - nameSize.Width - m_Height) / spaceSize.Width);
            var paddingString = string.Empty;
            if (numSpaces > 0)
            {
                paddingString = new string(' ', numSpaces);
            }

            return text + paddingString;
        }

        int IDeviceListViewItemDisplay.GetGeneralImageIndex()
        {
            return m_GeneralSettingImageIndex;
        }

        int IDeviceListViewItemDisplay.GetAddDeviceImageIndex()
        {
            return m_NewDeviceImageIndex;
        }

        void IDeviceListViewItemDisplay.DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // The handler paints the whole item itself.
            e.DrawDefault = false;
            // The cast runs before the name checks, so every item's Tag must be a DeviceEntry or
            // null.
            var machine = (DeviceEntry)e.Item.Tag;
            var textToDisplay = e.Item.Text;
            var itemImage = GetImageToDraw(e.Item);
            // Null means no model, an empty image list or a null Tag on an ordinary item.
            if (itemImage == null)
            {
                return;
            }

            if (e.Item.Name == Resources.GeneralSettingsNameListItem)
            {
                DrawGeneralSettingListItem(e);
            }
            else if (e.Item.Name == Resources.AddDeviceNameListItem)
            {
                DrawListItem(e, textToDisplay, itemImage);
            }
            else if (machine == m_Model.CurrentDeviceSelection)
            {
                DrawHighlightedListItem(e, textToDisplay, itemImage);
            }
            else
            {
                DrawListItem(e, textToDisplay, itemImage);
            }
        }

        private void ApplyOddUIFixHack()
        {
            if (m_Parent.Items.Count == 0) { return; }
            var lastItem = m_Parent.Items[m_Parent.Items.Count - 1];
            lastItem.Remove();
            m_Parent.Items.Add(lastItem);
        }

        private void LoadProtocolBasedImages(Dictionary<string, IPluginFactory> plugins)
        {
            foreach (KeyValuePair<string, IPluginFactory> plugin in plugins)
            {
                var protocolInfo = plugin.Value.GetProtocolInformation();
                // Falls back to the default device icon when the plugin supplies none.
                var protocolImage = protocolInfo.Icon ?? Resources.DefaultDevice;

                // The index is recorded before the adds, so it points at the plain icon. With the
                // eight standard images, the first plugin gets 8 with variants 9 to 12, and the
                // next gets 13.
                m_ProtocolImageIndex.Add(plugin.Key, m_DeviceSettingImages.Images.Count);
                m_DeviceSettingImages.Images.Add(protocolImage);
                m_DeviceSettingImages.Images.Add(CreateOverlayImage(protocolImage, Resources.Edit_Overlay));
                m_DeviceSettingImages.Images.Add(CreateOverlayImage(protocolImage, Resources.Bad_Setting_Overlay));
                m_DeviceSettingImages.Images.Add(CreateOverlayImage(protocolImage, Resources.Delete_Overlay));
                m_DeviceSettingImages.Images.Add(CreateDisabledImage(protocolImage));
            }
        }

        private void LoadStandardImages()
        {
            // Every added image is rendered at the tile size with 32-bit colour.
            m_DeviceSettingImages.ImageSize = m_TileSize;
            m_DeviceSettingImages.ColorDepth = ColorDepth.Depth32Bit;
            m_DeviceSettingImages.Images.Add(Resources.General_Options);
            m_DeviceSettingImages.Images.Add(CreateOverlayImage(Resources.General_Options, Resources.Edit_Overlay));
            m_DeviceSettingImages.Images.Add(Resources.New_Machine);

            m_DeviceSettingImages.Images.Add(Resources.Invalid_DefaultDevice);
            m_DeviceSettingImages.Images.Add(CreateOverlayImage(Resources.Invalid_DefaultDevice, Resources.Edit_Overlay));
            m_DeviceSettingImages.Images.Add(CreateOverlayImage(Resources.Invalid_DefaultDevice, Resources.Bad_Setting_Overlay));
            m_DeviceSettingImages.Images.Add(CreateOverlayImage(Resources.Invalid_DefaultDevice, Resources.Delete_Overlay));
            m_DeviceSettingImages.Images.Add(CreateDisabledImage(Resources.Invalid_DefaultDevice));
        }

        private static Image CreateOverlayImage(Image baseImage, Image overlayImage)
        {
            // Draws on a clone, so the base image stays unchanged.
            var createImage = (Image)baseImage.Clone();
            using (var graphics = Graphics.FromImage(createImage))
            {
                var srcRect = new Rectangle { X = 0, Y = 0, Size = overlayImage.Size };
                var dstRect = new Rectangle { X = 0, Y = 0, Size = createImage.Size };

                // The whole overlay is stretched over the whole base image from the origin.
                graphics.DrawImage(overlayImage, dstRect, srcRect, GraphicsUnit.Pixel);
            }

            return createImage;
        }

        private static Image CreateDisabledImage(Image baseImage)
        {
            Image resultBitmap = new Bitmap(baseImage.Width, baseImage.Height);

            using (var g = Graphics.FromImage(resultBitmap))
            {
                // Each output R, G and B becomes 0.3R + 0.59G + 0.11B, and alpha is kept; pure red
                // (255,0,0) turns into grey 76.5 on every channel.
                var colorMatrix = new System.Drawing.Imaging.ColorMatrix(new[] { new[] { .3F, .3F, .3F, 0, 0 }, new[] { .59F, .59F, .59F, 0, 0 }, new[] { .11F, .11F, .11F, 0, 0 }, new float[] { 0, 0, 0, 1, 0 }, new float[] { 0, 0, 0, 0, 1 } });
                var attributes = new System.Drawing.Imaging.ImageAttributes();
                attributes.SetColorMatrix(colorMatrix);

                g.DrawImage(baseImage, new Rectangle(0, 0, baseImage.Width, baseImage.Height), 0, 0, baseImage.Width, baseImage.Height, GraphicsUnit.Pixel, attributes);
            }

            return resultBitmap;
        }

        private Image GetMachineImageToDraw(DeviceEntry machine)
        {
            if (machine == null)
            {
                return null;
            }

            // An entry with an invalid protocol always gets the plain invalid icon, with no
            // variant.
            if (machine.InvalidProtocol)
            {
                return m_DeviceSettingImages.Images[m_InvalidDeviceImageIndex];
            }

            var baseImageIndex = 0;
            if (m_ProtocolImageIndex.ContainsKey(machine.Protocol))
            {
                baseImageIndex = m_ProtocolImageIndex[machine.Protocol];
            }
            else
            {
                // An unknown protocol uses base 3, so the offsets below select the invalid-device
                // variants at 4 to 7.
                baseImageIndex = m_InvalidDeviceImageIndex;
            }

            // Offsets are 0 plain, 1 edit, 2 bad setting, 3 delete and 4 disabled. Later checks
            // overwrite earlier ones, giving the order Deleted over Disabled over InvalidName over
            // selection. A selected, disabled entry with base 8 gets 8+4 = 12.
            var offsetImageIndex = 0;

            if (machine == m_Model.CurrentDeviceSelection)
            {
                offsetImageIndex = 1;
            }

            if (machine.InvalidName)
            {
                offsetImageIndex = 2;
            }

            if (machine.Disabled)
            {
                offsetImageIndex = 4;
            }

            if (machine.Deleted)
            {
                offsetImageIndex = 3;
            }

            return m_DeviceSettingImages.Images[baseImageIndex + offsetImageIndex];
        }

        private Image GetImageToDraw(ListViewItem item)
        {
            if (m_Model == null) { return null; }
            if (m_DeviceSettingImages.Images.Count == 0) { return null; }

            if (item.Name == Resources.AddDeviceNameListItem)
            {
                return m_DeviceSettingImages.Images[m_NewDeviceImageIndex];
            }

            if (item.Name == Resources.GeneralSettingsNameListItem)
            {
                var imageIndex = m_GeneralSettingImageIndex;
                if (m_Model.CurrentDeviceSelection == null)
                {
                    // With no device selected, the general item counts as current and shows its
                    // edit-overlay icon.
                    imageIndex = 1;
                }

                return m_DeviceSettingImages.Images[imageIndex];
            }

            return GetMachineImageToDraw((DeviceEntry)item.Tag);
        }

        private void DrawGeneralSettingListItem(DrawListViewItemEventArgs e)
        {
            var itemImage = GetImageToDraw(e.Item);
            // Highlighting follows the same rule as the image choice: the general item is
            // highlighted only when no device is selected.
            if (m_Model.CurrentDeviceSelection != null)
            {
                DrawListItem(e, e.Item.Text, itemImage);
            }
            else
            {
                DrawHighlightedListItem(e, e.Item.Text, itemImage);
            }
        }

        private static void DrawHighlightedListItem(DrawListViewItemEventArgs e, string textToDisplay, Image itemImage)
        {
            var textSize = e.Graphics.MeasureString(textToDisplay, e.Item.Font);
            // The band starts 2 pixels right of the icon, at the item's vertical middle minus 10,
            // which is the same y at which DrawListItem writes the text. It is as large as the
            // measured text.
            e.Graphics.FillRectangle(Brushes.LightBlue, e.Bounds.X + itemImage.Width + 2, e.Item.Bounds.Top + (e.Item.Bounds.Bottom - e.Item.Bounds.Top) / 2 - 10, textSize.Width, textSize.Height);

            DrawListItem(e, textToDisplay, itemImage);
        }

        private static void DrawListItem(DrawListViewItemEventArgs e, string textToDisplay, Image itemImage)
        {
            // The icon sits at the top-left of the item bounds at its own size; the text is drawn
            // directly to its right.
            e.Graphics.DrawImage(itemImage, e.Item.Bounds.Left, e.Item.Bounds.Top, itemImage.Width, itemImage.Height);
            // A fresh brush in the item's fore colour is made and disposed for each draw.
            using (var textBrush = new SolidBrush(e.Item.ForeColor))
                e.Graphics.DrawString(textToDisplay, e.Item.Font, textBrush, e.Bounds.X + itemImage.Width, e.Item.Bounds.Top + (e.Item.Bounds.Bottom - e.Item.Bounds.Top) / 2 - 10);
        }
    }
}
