/*
 * Builds greyed copies of images for a disabled look. CreateGreyImage redraws a bitmap through a
 * colour matrix, and CreateDisabledIcon reuses it on an icon's bitmap to make a new icon.
 * BlackToGray separately swaps pure black pixels for gray on a copy of the image.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Garvavia.GUI.ComponentServices
{
	public class GreyImageMethods
	{
		public static Bitmap CreateGreyImage(Bitmap baseImage)
		{
			// The caller owns the returned bitmap and must dispose it.
			var Result = new Bitmap(baseImage.Width, baseImage.Height);

			using (var Graphic = Graphics.FromImage(Result))
			{
				// Each output channel becomes 0.3R + 0.59G + 0.11B, so pure red (255, 0, 0) gives
				// about 76 in R, G and B. The alpha row keeps transparency unchanged.
				var ColorMatrix = new ColorMatrix(new[]
				    {
				        new[] {0.3f, 0.3f, 0.3f, 0, 0},
				        new[] {0.59f, 0.59f, 0.59f, 0, 0},
				        new[] {0.11f, 0.11f, 0.11f, 0, 0},
				        new float[] {0, 0, 0, 1, 0},
				        new float[] {0, 0, 0, 0, 1}
				    });

				var Attributes = new ImageAttributes();
				Attributes.SetColorMatrix(ColorMatrix);

				Graphic.DrawImage(baseImage,
								  new Rectangle(0, 0, baseImage.Width, baseImage.Height),
								  0,
								  0,
								  baseImage.Width,
								  baseImage.Height,
								  GraphicsUnit.Pixel,
								  Attributes);
				Attributes.Dispose();
			}
			return Result;
		}

		public static Icon CreateDisabledIcon(Icon baseIcon)
		{
			using (var image = baseIcon.ToBitmap())
			using (var greyImage = CreateGreyImage(image))
			{
				// Icon.FromHandle does not own the handle, so an owning copy is returned and the
				// handle destroyed. Elsewhere (Mono) there is no user32.dll to destroy it with.
				var handle = greyImage.GetHicon();
				using (var icon = Icon.FromHandle(handle))
				{
					var ownedIcon = (Icon)icon.Clone();
					if (Environment.OSVersion.Platform == PlatformID.Win32NT)
						DestroyIcon(handle);
					return ownedIcon;
				}
			}
		}

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool DestroyIcon(IntPtr handle);

        public static Image BlackToGray(Image image)
        {
            // Pixels are changed on this copy, so the input image is left as it was.
            var bmp = new Bitmap(image);

            for (var i = 0; i < bmp.Width; i++)
            {
                for (var j = 0; j < bmp.Height; j++)
                {
                    Color PixelColor = bmp.GetPixel(i, j);
                    // FromArgb with three values is fully opaque, so transparent black pixels are
                    // not replaced.
                    if (PixelColor == Color.FromArgb(0, 0, 0))
                        bmp.SetPixel(i, j, Color.Gray);
                }
            }
                

            return bmp;
        }
	}
}
