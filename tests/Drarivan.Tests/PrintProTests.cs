/*
 * Drives the PrintPro SDK end to end. Each test builds a PrintPro, picks or makes a printer, runs
 * a print or preview job, and then checks the text record the job leaves, read from the spool
 * folder or from the output file. The constructor points DRARIVAN_PRINTPRO_SPOOL at a fresh
 * per-test folder before the test makes its PrintPro, and Dispose clears the variable and deletes
 * the folder. The PrintPro7 alias lets one test reach a second assembly whose namespace and type
 * names are the same. The test that changes the default printer puts it back, since that setting
 * outlives the test.
 */
extern alias PrintPro7;

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Drarivan.PrintProSdk;
using Xunit;

namespace Drarivan.Tests
{
    /// <summary>
    /// PrintPro 8 (and one PrintPro 7 job) on the worker stand-in. Each test has its own folder
    /// and spool; the tests share the loaded workers, the default printer and the environment.
    /// </summary>
    [Collection("PrintPro")]
    public class PrintProTests : IDisposable
    {
        /// <summary>
        /// These are the names and order the printer list must report, and Laser is the default the
        /// default-printer test restores.
        /// </summary>
        const string Laser = "Drarivan Stand-in Laser", Inkjet = "Drarivan Stand-in Inkjet";
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own folder named by a fresh
        /// GUID.
        /// </summary>
        readonly string _folder = Path.Combine(Path.GetTempPath(), "printpro-" + Guid.NewGuid().ToString("N"));
        readonly string _spool;

        public PrintProTests()
        {
            // The spool folder is only named here, not created; the file and preview tests rely on
            // it staying absent when nothing went to a printer.
            _spool = Path.Combine(_folder, "spool");
            Directory.CreateDirectory(_folder);
            // This is set before the test makes its PrintPro, so the job records land under this
            // test's folder, where Record looks for them.
            Environment.SetEnvironmentVariable("DRARIVAN_PRINTPRO_SPOOL", _spool);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("DRARIVAN_PRINTPRO_SPOOL", null);
            // The delete is recursive, so the spool and any saved output files go with the folder.
            Directory.Delete(_folder, true);
        }

        /// <summary>The one record in the spool.</summary>
        string Record()
        {
            // Single() throws unless exactly one .txt file exists anywhere below the spool, so
            // each test that reads it also checks that its job left one record and no more.
            return File.ReadAllText(Directory.GetFiles(_spool, "*.txt", SearchOption.AllDirectories).Single());
        }

        [Fact]
        public void ListsThePrintersAndChoosesOneByNumberAndByName()
        {
            using (PrintPro printPro = new PrintPro())
            {
                PrinterCollection printers = printPro.Printers;
                // The collection enumerates as non-generic items, hence Cast, and the order must
                // be Laser then Inkjet.
                Assert.Equal(new[] { Laser, Inkjet }, printers.Cast<Printer>().Select(printer => printer.Name));
                // Indexing by number starts at zero, so 1 is Inkjet, the second entry.
                using (Printer byNumber = printers[1])
                using (Printer byName = Printer.SelectPrinter(printPro, Inkjet))
                {
                    Assert.Equal(Inkjet, byNumber.Name);
                    Assert.Equal("STANDIN2:", byName.PortName);
                }
            }
            // The loader extracted the worker and loaded it from there.
            Assert.Contains("/x64/Drarivan.PrintPro8.Common.8.4.0.29.ssm", File.ReadAllText("/proc/self/maps"));
        }

        [Fact]
        public void AnUnknownPrinterNameOrNumberThrowsAndTheSelectionStays()
        {
            using (PrintPro printPro = new PrintPro())
            {
                // A lookup by name selects the printer on the workspace; the dialog returns that selection.
                printPro.Printers[Inkjet].Dispose();
                // StartsWith rather than Equal, because ArgumentException can append the parameter
                // name to its message.
                Assert.StartsWith("Printer not found in the collection.", Assert.Throws<ArgumentException>(() => printPro.Printers["No Such Printer"]).Message);
                // Only indexes 0 and 1 exist, so 2 is one past the end.
                Assert.Throws<ArgumentOutOfRangeException>(() => printPro.Printers[2]);
                // Neither failed lookup disturbed the selection that the Inkjet lookup above made.
                using (Printer chosen = Printer.SelectPrinter(printPro, true))
                    Assert.Equal(Inkjet, chosen.Name);
            }
        }

        [Fact]
        public void APrinterSetAsDefaultIsTheOneAJobPrintsOn()
        {
            using (PrintPro printPro = new PrintPro())
            {
                // The default printer is shared by every test, so the finally block puts Laser
                // back even when the assertion fails.
                printPro.Printers[Inkjet].SetAsDefault();
                try
                {
                    // A job made from the PrintPro alone takes the default printer.
                    using (PrintJob job = new PrintJob(printPro))
                        Assert.Equal(Inkjet, job.Printer.Name);
                }
                finally
                {
                    printPro.Printers[Laser].SetAsDefault();
                }
            }
        }

        [Fact]
        public void PrinterSettingsAreReadBackAndReachTheJob()
        {
            using (PrintPro printPro = new PrintPro())
            using (Printer printer = Printer.SelectPrinter(printPro))
            {
                printer.Copies = 3;
                printer.Orientation = Orientation.Landscape;
                printer.Duplex = PrintDuplex.Vertical;
                printer.PrintQuality = PrintQuality.FromDpi(600);
                printer.PrintUnits = PrintingUnit.Inch;
                // UserDefined keeps the driver's own media code.
                printer.UserMediaType = 300;
                printer.MediaType = MediaType.UserDefined;
                // PaperWidth is read in the inch units set above, and in landscape it reports the
                // long side, 11. PrintQuality is compared through Dpi() rather than as the value
                // itself.
                Assert.Equal(new object[] { 3, Orientation.Landscape, PrintDuplex.Vertical, 600, 11f, 300 },
                    new object[] { printer.Copies, printer.Orientation, printer.Duplex, printer.PrintQuality.Dpi(), printer.PaperWidth, printer.UserMediaType });
                // An empty job is enough: creating and disposing it writes the record with the
                // settings the printer held at that moment.
                using (new PrintJob(printer))
                {
                }
            }
            // The record prints enum settings as numbers, and it also lists collate and color
            // mode, which this test never set.
            Assert.Contains("Settings: copies 3, collate 0, color mode 1, duplex 2, orientation 2, print quality 600,", Record());
        }

        [Fact]
        public void SettingsThePrinterRefusesThrowTheirTypedExceptions()
        {
            using (PrintPro printPro = new PrintPro())
            using (Printer inkjet = printPro.Printers[Inkjet])
            {
                // The inkjet refuses vertical duplex with its own exception type.
                Assert.Throws<InvalidValueException>(() => inkjet.Duplex = PrintDuplex.Vertical);
                // One copy past MaxCopies is refused, and the check reads the typed exception's
                // ErrorNumber as well as its type.
                Assert.Equal(5012, Assert.Throws<InvalidParameterException>(() => inkjet.Copies = inkjet.MaxCopies + 1).ErrorNumber);
                using (PrintJob job = new PrintJob(inkjet))
                    Assert.Throws<DocumentAlreadyStartedException>(() => job.Printer.Copies = 2);
            }
        }

        [Fact]
        public void ListsPapersAndBinsAndChoosesOne()
        {
            using (PrintPro printPro = new PrintPro())
            using (Printer printer = Printer.SelectPrinter(printPro))
            {
                // Papers and bins support LINQ directly, unlike the printer collection, so Select
                // needs no Cast.
                Assert.Equal(new[] { "Letter", "Legal", "A4" }, printer.Papers.Select(paper => paper.Name));
                Assert.Equal(new[] { "Automatically Select", "Tray 1", "Manual Feed" }, printer.PaperBins.Select(bin => bin.Name));
                printer.Paper = printer.Papers["A4"];
                printer.PaperBin = printer.PaperBins["Manual Feed"];
                // With no unit set, widths come in twips, 1440 per inch: A4's 210 mm gives 210 /
                // 25.4 × 1440 ≈ 11906.
                Assert.Equal(new object[] { "A4", 11906f, "Manual Feed" }, new object[] { printer.Paper.Name, printer.PaperWidth, printer.PaperBin.Name });
            }
        }

        [Fact]
        public void UserPapersAreKeptAndUnknownPapersRefused()
        {
            using (PrintPro printPro = new PrintPro())
            using (Printer printer = Printer.SelectPrinter(printPro))
            {
                // An accepted user paper ID shows up as a paper named by its number. The lines
                // after check that ID 3 is refused with a typed exception, an unknown name throws,
                // and the bin list rejects Clear.
                printer.UserPaper = 300;
                Assert.Equal("UserPaper #300", printer.Paper.Name);
                Assert.Throws<InvalidPaperIDException>(() => printer.UserPaper = 3);
                Assert.Throws<ArgumentException>(() => printer.Papers["Tabloid"]);
                Assert.Throws<NotSupportedException>(() => printer.PaperBins.Clear());
            }
        }

        [Fact]
        public void PrintsTextShapesAndImagesOnTwoPages()
        {
            using (PrintPro printPro = new PrintPro())
            using (Bitmap bitmap = new Bitmap(16, 8, PixelFormat.Format24bppRgb))
            using (Image image = new Bitmap(4, 2, PixelFormat.Format8bppIndexed))
            using (PrintJob job = new PrintJob(printPro, "Two pages"))
            {
                // Coordinates here are in twips, so 720,360 is half an inch across and a quarter
                // down, and 1440 is one inch.
                job.Draw.CurrentX = 720;
                job.Draw.CurrentY = 360;
                job.Draw.Text("Hello");
                job.Draw.Line(0, 0, 1440, 1440, Color.Red, true, false);
                // The bitmap is recorded as a DIB with its own size and depth, 16x8 at 24 bpp.
                job.PrintBitmap(bitmap, 1440, 1440, 2880, 1440, true);
                job.NewPage();
                job.Draw.Circle(2880, 2880, 720, Color.Blue, 1);
                job.Draw.Polygon(new[] { new PointF(0, 0), new PointF(1440, 0), new PointF(0, 1440) }, Color.Green);
                // The indexed image records as 8 bpp, so the depth written follows the source
                // image.
                job.PrintImage(image, 0, 2880, 1440, 720, false);
                job.Finish();
            }
            // Splitting on the page marker leaves page one's calls in pages[0] and page two's in
            // pages[1]. If the marker were missing, pages[1] would throw IndexOutOfRangeException.
            string[] pages = Record().Split(new[] { "Page 2" }, StringSplitOptions.None);
            Assert.Contains("Document: \"Two pages\"", pages[0]);
            // Color.Red records as 255, with its red byte in the lowest position.
            foreach (string call in new[] { "PrintText at 720,360", ": \"Hello\"", "DrawLine 0,0-1440,1440, color 255, box 1", "DIB 16x8, 24 bpp" })
                Assert.Contains(call, pages[0]);
            // The end-of-document line falls after the page marker and counts both pages.
            foreach (string call in new[] { "DrawCircle at 2880,2880, radius 720", "DrawPolygon 0,0 1440,0 0,1440", "DIB 4x2, 8 bpp", "End of document: 2 page(s)" })
                Assert.Contains(call, pages[1]);
        }

        [Fact]
        public void SavesAJobToAFile()
        {
            // The saved file sits inside the test's folder, so Dispose removes it.
            string file = Path.Combine(_folder, "saved.tif");
            using (PrintPro printPro = new PrintPro())
            using (Printer filePrinter = Printer.CreateFilePrinter(printPro, file, SaveFileType.Tif))
            using (PrintJob job = new PrintJob(filePrinter))
            {
                job.Draw.Text("Saved");
                job.Finish();
            }
            // A file printer writes the job's record into the output file itself, which is why the
            // spool folder is never created.
            string record = File.ReadAllText(file);
            Assert.Contains("Output: file \"" + file + "\", save file type 1", record);
            Assert.Contains(": \"Saved\"", record);
            Assert.False(Directory.Exists(_spool));
        }

        [Fact]
        public void AJobThatCannotBeEndedStillReleasesItsPrinter()
        {
            // The "missing" folder is never made, so writing the output has to fail.
            string file = Path.Combine(_folder, "missing", "saved.tif");
            using (PrintPro printPro = new PrintPro())
            using (Printer filePrinter = Printer.CreateFilePrinter(printPro, file, SaveFileType.Tif))
            {
                // The job is not in a using block, because Dispose is the call expected to throw.
                PrintJob job = new PrintJob(filePrinter);
                Assert.Throws<FileWriteException>(() => job.Dispose());
                // Printer is null after the failed Dispose, so the printer was released even
                // though ending the document threw.
                Assert.Null(job.Printer);
            }
        }

        [Fact]
        public void PreviewsPagesAsBitmapImageAndDib()
        {
            using (PrintPro printPro = new PrintPro())
            using (PrintPreviewJob preview = new PrintPreviewJob(printPro))
            {
                using (Graphics graphics = preview.GetGraphics())
                    graphics.FillRectangle(Brushes.Red, 10, 10, 50, 50);
                preview.NewPage();
                preview.Draw.Text("Page two");
                // Page two can be previewed before Finish is called.
                using (Image page2 = preview.GetPrintPreviewImage(2))
                {
                    // Letter at 300 dpi, previewed at 1:2.
                    Assert.Equal(new Size(1275, 1650), page2.Size);
                    // The red square was drawn on page one, and the page-two text does not reach
                    // pixel 30,30, so it stays white.
                    Assert.Equal(Color.White.ToArgb(), ((Bitmap)page2).GetPixel(30, 30).ToArgb());
                }
                preview.Finish();
                // After Finish, page one's pixel at 30,30 lies inside the square filled from 10,10
                // to 60,60.
                using (Bitmap page1 = preview.GetPrintPreviewBitmap(1))
                    Assert.Equal(Color.Red.ToArgb(), page1.GetPixel(30, 30).ToArgb());
                // A packed 24-bpp DIB: its header, then bottom-up rows of 1275 * 3 bytes rounded up to 3828.
                IntPtr dib = preview.GetPrintPreviewDib(1);
                // The header size 40 sits at offset 0, the width at 4 and the height at 8. Rows
                // run bottom-up, so pixel row 30 from the top is stored row 1650 - 1 - 30 = 1619.
                // Within that row, pixel 30 starts at byte 30 * 3 = 90, and +2 picks the red byte
                // of its blue-green-red triple.
                Assert.Equal(new[] { 40, 1275, 1650, 255 }, new[] { Marshal.ReadInt32(dib), Marshal.ReadInt32(dib, 4),
                    Marshal.ReadInt32(dib, 8), (int)Marshal.ReadByte(dib, 40 + (1650 - 1 - 30) * 3828 + 30 * 3 + 2) });
            }
            // Preview jobs write nothing to the spool, so the folder never appears.
            Assert.False(Directory.Exists(_spool));
        }

        [Fact]
        public void APreviewRefusesAMissingPageAndAFilePrinter()
        {
            using (PrintPro printPro = new PrintPro())
            {
                using (PrintPreviewJob preview = new PrintPreviewJob(printPro))
                    Assert.Throws<InvalidPageNumberException>(() => preview.GetPrintPreviewBitmap(2));
                using (Printer filePrinter = Printer.CreateFilePrinter(printPro, Path.Combine(_folder, "saved.tif"), SaveFileType.Tif))
                    Assert.Throws<ArgumentException>(() => new PrintPreviewJob(filePrinter));
            }
        }

        [Fact]
        public void IcmAndLicensingValuesReachEachNewWorker()
        {
            using (PrintPro printPro = new PrintPro())
            {
                // The licensing values are set before the printer and job exist, and the record
                // shows that the worker started for the job received them.
                printPro.Licensing.SetSolutionName("Test Solution");
                printPro.Licensing.SetSolutionKey(1, 2, 3, 4);
                printPro.Licensing.SetOEMLicenseKey("OEM key");
                printPro.Licensing.EvaluationMode = EvaluationMode.Timeout;
                // The object initializer runs after the constructor, so WantProof and Intent
                // replace whatever the constructor set.
                Icm icm = new Icm("monitor.icm", "printer.icm", IcmRenderIntent.Images) { WantProof = true, Intent = IcmIntent.Contrast };
                using (Printer printer = Printer.SelectPrinter(printPro))
                using (PrintJob job = new PrintJob(printer, icm))
                    Assert.Throws<InvalidOperationException>(() => job.Icm.WantProof = false);
            }
            string record = Record();
            Assert.StartsWith("Made unlicensed, in evaluation mode Timeout", record);
            Assert.Contains("solution name \"Test Solution\", solution key 1-2-3-4, OEM key \"OEM key\"", record);
            Assert.Contains("ICM: method 5, intent 2, render intent 0, proof 1, monitor profile \"monitor.icm\", printer profile \"printer.icm\"", record);
        }

        [Fact]
        public void PrintPro7LoadsItsOwnWorkerAndPrints()
        {
            // The PrintPro7:: prefix takes the types from the aliased assembly, whose namespace
            // and type names match the default one.
            using (var printPro = new PrintPro7::Drarivan.PrintProSdk.PrintPro())
            using (var job = new PrintPro7::Drarivan.PrintProSdk.PrintJob(printPro))
            {
                job.Draw.Text("PrintPro 7");
                job.Finish();
            }
            // The record names the assembly that made the job, which tells the two assemblies
            // apart.
            Assert.Contains("Drarivan.PrintPro7.Net.dll\"", Record());
            // This worker must be mapped from its own extracted path, apart from the other
            // assembly's worker.
            Assert.Contains("/x64/Drarivan.PrintPro7.Common.7.0.1.6.ssm", File.ReadAllText("/proc/self/maps"));
        }
    }
}
