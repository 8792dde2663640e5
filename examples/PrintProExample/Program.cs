using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Drarivan.PrintProSdk;

namespace PrintProExample
{
	/// <summary>
	/// Lists the printers, prints a two-page job to the default printer, saves a job to a file and
	/// previews a page to a PNG. Usage: PrintPro8Example.exe (or PrintPro7Example.exe) [output folder] (default: the current folder).
	/// </summary>
	internal static class Program
	{
		private static void Main(string[] args)
		{
			string folder = args.Length > 0 ? args[0] : Environment.CurrentDirectory;
			Directory.CreateDirectory(folder);
			using (PrintPro printPro = new PrintPro())
			{
				Console.WriteLine("Printers:");
				foreach (Printer printer in printPro.Printers)
				{
					Console.WriteLine("  {0} ({1}, {2}), duplex: {3}", printer.Name, printer.DriverName,
						printer.PortName, printer.DuplexAvailable);
				}

				using (Bitmap picture = MakePicture())
				{
					using (PrintJob job = new PrintJob(printPro, "PrintPro example"))
					{
						DrawPage(job, 1, picture);
						job.NewPage();
						DrawPage(job, 2, picture);
						job.Finish();
						Console.WriteLine("Printed \"{0}\", {1} pages, on {2}", job.Name, job.Page, job.Printer.Name);
					}

					string fileName = Path.Combine(folder, "PrintProExample.tif");
					using (Printer filePrinter = Printer.CreateFilePrinter(printPro, fileName, SaveFileType.Tif))
					using (PrintJob job = new PrintJob(filePrinter))
					{
						DrawPage(job, 1, picture);
						job.Finish();
					}
					Console.WriteLine("Saved a job to {0}", fileName);

					string pngName = Path.Combine(folder, "PrintProExample-page1.png");
					using (PrintPreviewJob preview = new PrintPreviewJob(printPro))
					{
						DrawPage(preview, 1, picture);
						using (Graphics graphics = preview.GetGraphics())
						{
							graphics.DrawEllipse(Pens.Blue, 200, 200, 400, 250);
						}
						preview.Finish();
						using (Bitmap page = preview.GetPrintPreviewBitmap(1))
						{
							page.Save(pngName, ImageFormat.Png);
							Console.WriteLine("Previewed page 1 ({0} x {1} pixels) to {2}", page.Width, page.Height, pngName);
						}
					}
				}
			}
		}

		/// <summary>
		/// A heading, a framed box, a line and the picture, in twips (1440 to the inch).
		/// </summary>
		private static void DrawPage(PrintJob job, int page, Bitmap picture)
		{
			job.Draw.CurrentX = 1440;
			job.Draw.CurrentY = 1440;
			job.Draw.Text("PrintPro example, page " + page);
			job.Draw.Line(1440, 2160, 7200, 4320, Color.Navy, true, false);
			job.Draw.Line(1440, 4680, 7200, 4680, Color.Red, false, false);
			job.PrintBitmap(picture, 1440, 5040, 2880, 2880, true);
		}

		/// <summary>
		/// A small picture made in code: a colour gradient with a white cross.
		/// </summary>
		private static Bitmap MakePicture()
		{
			Bitmap picture = new Bitmap(64, 64, PixelFormat.Format24bppRgb);
			for (int y = 0; y < 64; y++)
				for (int x = 0; x < 64; x++)
					picture.SetPixel(x, y, x == y || x == 63 - y ? Color.White : Color.FromArgb(x * 4, y * 4, 128));
			return picture;
		}
	}
}
