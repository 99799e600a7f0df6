using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Valvinix.DL2.Management.Server.Control
{
	/// <summary>
	/// The icons of the tree and the lists, by index: the program, a folder, a file, a server.
	/// They are blank placeholders, one plain colour each.
	/// </summary>
	internal class IconImageListControl : Component
	{
		public static readonly int ValvinixIcon = 0;
		public static readonly int FolderIcon = 1;
		public static readonly int FileIcon = 2;
		private static readonly int FixtureIcon = 3;

		private readonly ImageList imageList = new ImageList();

		public IconImageListControl()
		{
			imageList.ColorDepth = ColorDepth.Depth24Bit;
			imageList.ImageSize = new Size(16, 16);
			foreach (Color color in new Color[] { Color.SteelBlue, Color.Goldenrod, Color.Silver, Color.SeaGreen })
			{
				Bitmap bitmap = new Bitmap(16, 16);
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.Clear(color);
				}
				imageList.Images.Add(bitmap);
			}
		}

		public ImageList ImageList
		{
			get { return imageList; }
		}

		/// <summary>
		/// Every model ("eMotion" is the one in use) shows the server icon.
		/// </summary>
		public static int GetFixtureIcon(string model)
		{
			return FixtureIcon;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				imageList.Dispose();
			base.Dispose(disposing);
		}
	}
}
