using System.Drawing;

namespace Garvavia.GUI
{
    /// <summary>
    /// Utility structure used as the target type to specify content for tabs.
    /// </summary>
    public class FormTitleImagePair
    {
        /// <summary>
        /// Tab content form's images
        /// </summary>
        public Image FormImage = null;

        /// <summary>
        ///  Content form's text
        /// </summary>
        public string Title;
    }
}
