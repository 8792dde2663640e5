using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Drarivan.ThumbnailXpressSdk;

namespace ThumbnailXpressExample
{
	/// <summary>
	/// Shows the images of the folder named on the command line in a ThumbnailXpress control,
	/// selects the first two and prints each item and the selection. Closing the window ends it.
	/// </summary>
	static class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.Error.WriteLine("usage: ThumbnailXpressExample FOLDER");
				return 2;
			}
			Form form = new Form();
			form.Text = "ThumbnailXpress example";
			ThumbnailXpress thumbnails = new ThumbnailXpress();
			thumbnails.Dock = DockStyle.Fill;
			thumbnails.SelectionMode = Drarivan.ThumbnailXpressSdk.SelectionMode.MultiSimple;
			form.Controls.Add(thumbnails);
			// The control calls back only once it is loaded, so the folder is added when the form shows.
			form.Shown += delegate
			{
				thumbnails.Items.AddItemsFromDirectory(args[0], -1);
				for (int i = 0; i < 2 && i < thumbnails.Items.Count; i++)
					thumbnails.SelectedItems.Add(thumbnails.Items[i]);
				for (int i = 0; i < thumbnails.Items.Count; i++)
				{
					ThumbnailItem item = thumbnails.Items[i];
					Bitmap thumbnail = item.Bitmap;
					Console.WriteLine("{0}\t{1}\t{2} page(s)\t{3}\t{4}", Path.GetFileName(item.Filename), item.Type, item.PageCount, item.Status,
						thumbnail == null ? "no thumbnail" : thumbnail.Width + "x" + thumbnail.Height);
				}
				Console.Write("selected:");
				for (int i = 0; i < thumbnails.SelectedItems.Count; i++)
					Console.Write(" {0}", Path.GetFileName(thumbnails.SelectedItems[i].Filename));
				Console.WriteLine();
			};
			Application.Run(form);
			return 0;
		}
	}
}
