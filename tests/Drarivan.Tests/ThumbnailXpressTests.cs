/*
 * Tests the ThumbnailXpress control on a shown Windows Forms form. Each test puts a fresh control
 * on a form, adds entries from one shared folder, and checks items, thumbnails, events, filters,
 * selection, layout and errors. The folder is an IClassFixture, built before the class's first
 * test and disposed after its last, so every test sees the same five entries plus anything an
 * earlier test wrote. The ThumbnailXpress5 alias reaches a second assembly with the same type
 * names for the last two tests. The SelectionMode alias picks the SDK's enum over the Windows
 * Forms one.
 */
extern alias ThumbnailXpress5;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Drarivan.ThumbnailXpressSdk;
using Xunit;
using SelectionMode = Drarivan.ThumbnailXpressSdk.SelectionMode;

namespace Drarivan.Tests
{
    /// <summary>
    /// The folder the ThumbnailXpress tests show: sub/, a.png (160 x 120), b.jpg (40 x 30),
    /// notes.txt and two.tif, whose pages are 2 x 2 and 4 x 2.
    /// </summary>
    public sealed class ThumbnailXpressFolder : IDisposable
    {
        /// <summary>
        /// Inside this class the Path field hides System.IO.Path and the File method hides
        /// System.IO.File, so both classes are written out in full here.
        /// </summary>
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "thumbnailxpress-" + Guid.NewGuid().ToString("N"));

        public ThumbnailXpressFolder()
        {
            // CreateDirectory also makes the root folder, since File only joins the names.
            Directory.CreateDirectory(File("sub"));
            // A new Bitmap is blank; only its size matters, 160 x 120, which halves to 80 x 60 in
            // an 80 x 80 cell.
            using (var png = new Bitmap(160, 120))
                png.Save(File("a.png"), ImageFormat.Png);
            using (var jpeg = new Bitmap(40, 30))
                jpeg.Save(File("b.jpg"), ImageFormat.Jpeg);
            System.IO.File.WriteAllText(File("notes.txt"), "not an image");
            System.IO.File.WriteAllBytes(File("two.tif"), TwoPageTiff());
        }

        public string File(string name)
        {
            return System.IO.Path.Combine(Path, name);
        }

        // Mono cannot save a multi-page TIFF, so it is written by hand: little-endian, one
        // uncompressed 8-bit grey strip per page, each page's directory followed by its pixels.
        static byte[] TwoPageTiff()
        {
            var bytes = new MemoryStream();
            var writer = new BinaryWriter(bytes);
            writer.Write(new byte[] { 0x49, 0x49, 42, 0 });
            writer.Write(8);
            for (int page = 0; page < 2; page++)
            {
                // pixels is where this page's strip starts: the current position, plus the 2-byte
                // entry count, 8 entries of 12 bytes and the 4-byte next offset. Page 0's
                // directory starts at 8, so its pixels sit at 8 + 2 + 96 + 4 = 110. Page 1's
                // directory starts at 114, so its pixels sit at 216.
                int width = 2 * (page + 1), pixels = (int)bytes.Position + 2 + 8 * 12 + 4;
                // Each pair is a TIFF tag and its value. The width is 2 or 4, the height 2, and
                // the strip holds width * 2 bytes, one per pixel.
                int[] entries = { 256, width, 257, 2, 258, 8, 259, 1, 262, 1, 273, pixels, 278, 2, 279, width * 2 };
                writer.Write((short)(entries.Length / 2));
                for (int i = 0; i < entries.Length; i += 2)
                {
                    writer.Write((short)entries[i]);
                    // Every entry is type 3 with count 1, and its value goes into the 4-byte value
                    // field as an int. In little-endian order the low two bytes come first, which
                    // is where a single 16-bit value is read, and every value here stays below
                    // 65536.
                    writer.Write((short)3);
                    writer.Write(1);
                    writer.Write(entries[i + 1]);
                }
                // This is the next-directory offset: page 0 points just past its own pixels, 110 +
                // 4 = 114, where page 1's directory is written, and page 1 writes 0 to end the
                // chain.
                writer.Write(page == 0 ? pixels + width * 2 : 0);
                writer.Write(Enumerable.Repeat((byte)200, width * 2).ToArray());
            }
            return bytes.ToArray();
        }

        public void Dispose()
        {
            // This also removes whatever tests added to the folder, such as sub/a.xml.
            Directory.Delete(Path, true);
        }
    }

    /// <summary>
    /// xUnit hands the shared folder to the constructor because of the IClassFixture declaration.
    /// </summary>
    [Collection("ThumbnailXpress")]
    public class ThumbnailXpressTests : IClassFixture<ThumbnailXpressFolder>
    {
        readonly ThumbnailXpressFolder folder;

        public ThumbnailXpressTests(ThumbnailXpressFolder folder)
        {
            this.folder = folder;
        }

        // The control on a shown form, made on the test's thread as a program makes it: its Load
        // registers the event callback. Its cells are 80 x 80, 5 apart, in a 200 x 200 view.
        static ThumbnailXpress Show(Form form)
        {
            var thumbnails = new ThumbnailXpress();
            form.Controls.Add(thumbnails);
            // The caller's using block disposes the form, and the control with it.
            form.Show();
            return thumbnails;
        }

        static string Name(ThumbnailItem item)
        {
            // Only the file name is kept, so assertions don't depend on the temporary folder's
            // path.
            return Path.GetFileName(item.Filename);
        }

        static string[] Names(ThumbnailItemCollection items)
        {
            return Enumerable.Range(0, items.Count).Select(i => Name(items[i])).ToArray();
        }

        [Fact]
        public void AFolderGivesAnItemPerEntryWithItsTypePagesAndStatusAndEventsForCompleteAndFailedItems()
        {
            using (var form = new Form())
            {
                var thumbnails = Show(form);
                var complete = new List<int>();
                var errors = new List<string>();
                thumbnails.ItemComplete += (sender, e) => complete.Add(e.ItemIndex);
                thumbnails.Error += (sender, e) => errors.Add(e.ItemIndex + " " + e.Number);

                // The count includes the sub folder entry and the unsupported text file.
                Assert.Equal(5, thumbnails.Items.AddItemsFromDirectory(folder.Path, -1));

                Assert.Equal(new[]
                {
                    "sub SubDirectory 0 Validated", "a.png Image 1 Generated", "b.jpg Image 1 Generated",
                    "notes.txt Unsupported 0 FailedWithError", "two.tif Image 2 Generated",
                }, Enumerable.Range(0, 5).Select(i => thumbnails.Items[i]).Select(item =>
                    Name(item) + " " + item.Type + " " + item.PageCount + " " + item.Status));
                // ItemComplete fires only for the three images, at indexes 1, 2 and 4; the folder
                // entry is only validated and raises no event.
                Assert.Equal(new[] { 1, 2, 4 }, complete);
                // notes.txt at index 3 raises Error instead.
                Assert.Equal(new[] { "3 16007" }, errors);
            }
        }

        [Fact]
        public void AFileGivesOneItemOrOnePerPageAtTheGivenPosition()
        {
            using (var form = new Form())
            {
                var thumbnails = Show(form);

                // With false the two-page TIFF adds one item, and with true it adds one item per
                // page.
                Assert.Equal(1, thumbnails.Items.AddItemsFromFile(folder.File("two.tif"), -1, false));
                Assert.Equal(2, thumbnails.Items.AddItemsFromFile(folder.File("two.tif"), -1, true));
                // Position 1 inserts a.png before the item already at that index, while -1
                // appends.
                Assert.Equal(1, thumbnails.Items.AddItemsFromFile(folder.File("a.png"), 1, false));

                Assert.Equal(new[] { "two.tif", "a.png", "two.tif", "two.tif" }, Names(thumbnails.Items));
                // Pages count from 1: the single-item TIFF shows page 1, and the per-page items
                // show 1 and 2.
                Assert.Equal(new[] { 1, 1, 1, 2 }, Enumerable.Range(0, 4).Select(i => thumbnails.Items[i].Page));
            }
        }

        [Fact]
        public void ItemsAreInsertedRemovedClearedAndRefreshedThroughTheFilters()
        {
            using (var form = new Form())
            {
                var thumbnails = Show(form);
                thumbnails.Items.AddItemsFromDirectory(folder.Path, -1);
                var inserted = thumbnails.CreateThumbnailItem(folder.File("b.jpg"), 1, ThumbnailType.Image);

                // Inserting at 1 moves a.png and every later entry one place on.
                thumbnails.Items.Insert(1, inserted);
                Assert.Equal(new[] { "sub", "b.jpg", "a.png", "b.jpg", "notes.txt", "two.tif" }, Names(thumbnails.Items));
                Assert.Equal(ThumbnailStatus.Generated, thumbnails.Items[1].Status);
                // Remove takes out this very item, not the b.jpg that came from the folder, as the
                // remaining order shows.
                thumbnails.Items.Remove(inserted);
                // RemoveAt(0) drops the sub entry.
                thumbnails.Items.RemoveAt(0);
                Assert.Equal(new[] { "a.png", "b.jpg", "notes.txt", "two.tif" }, Names(thumbnails.Items));

                // Refresh returns false with no filter. Once the supported-type filter is added it
                // returns true and drops notes.txt.
                Assert.False(thumbnails.Items.Refresh());
                var images = thumbnails.CreateFilter("images");
                images.Type = FilterType.SupportedFileType;
                thumbnails.Filters.Add(images);
                Assert.True(thumbnails.Items.Refresh());
                Assert.Equal(new[] { "a.png", "b.jpg", "two.tif" }, Names(thumbnails.Items));

                thumbnails.Items.Clear();
                Assert.Equal(0, thumbnails.Items.Count);
            }
        }

        [Fact]
        public void StreamItemsShowTheBytesGivenBeforeTheyAreAddedOrAskedForByLoadFromStream()
        {
            using (var form = new Form())
            {
                var thumbnails = Show(form);
                var asked = new List<string>();
                thumbnails.LoadFromStream += (sender, e) =>
                {
                    // Only an item that reaches the list without bytes is asked for here, and the
                    // handler fills it with a.png's bytes.
                    asked.Add(e.Item.Filename);
                    e.Item.FromStream(new MemoryStream(File.ReadAllBytes(folder.File("a.png"))));
                };
                var given = thumbnails.CreateThumbnailItem("given", 1, ThumbnailType.Unknown);
                given.FromStream(new MemoryStream(File.ReadAllBytes(folder.File("b.jpg"))));

                thumbnails.Items.AddItemFromStream(thumbnails.CreateThumbnailItem("waiting", 1, ThumbnailType.Unknown));
                // given already holds b.jpg's bytes, so inserting it at 0 raises no
                // LoadFromStream.
                thumbnails.Items.InsertItemFromStream(0, given);

                Assert.Equal(new[] { "waiting" }, asked);
                Assert.Equal(new[] { "given", "waiting" }, Names(thumbnails.Items));
                // Both items were made with type Unknown and read as images once their bytes
                // loaded.
                Assert.Equal(new[] { ThumbnailType.Image, ThumbnailType.Image }, new[] { thumbnails.Items[0].Type, thumbnails.Items[1].Type });
                // b.jpg at 40 x 30 already fits the 80 x 80 cell and keeps its size, while a.png
                // at 160 x 120 is halved to 80 x 60.
                Assert.Equal(new Size(40, 30), thumbnails.Items[0].Bitmap.Size);
                Assert.Equal(new Size(80, 60), thumbnails.Items[1].Bitmap.Size);
            }
        }

        [Fact]
        public void AThumbnailComesAsBitmapHbitmapAndDibOfTheCellSizeAndPageAndNoneForAFolder()
        {
            using (var form = new Form())
            {
                var thumbnails = Show(form);
                thumbnails.Items.AddItemsFromDirectory(folder.Path, -1);
                var png = thumbnails.Items[1];

                Assert.Equal(new Size(80, 60), png.Bitmap.Size);
                // The handle goes back through DisposeHbitmap once FromHbitmap has built its own
                // bitmap from it.
                IntPtr hbitmap = png.ToHbitmap();
                using (var image = Image.FromHbitmap(hbitmap))
                    Assert.Equal(new Size(80, 60), image.Size);
                png.DisposeHbitmap(hbitmap);
                // ReturnDuplicate gives a copy this test owns, which it frees with
                // Marshal.FreeHGlobal. Offsets 4 and 8 hold the header's width and height.
                IntPtr dib = png.ToHdib(ToHdibMethod.ReturnDuplicate);
                Assert.Equal(new[] { 80, 60 }, new[] { Marshal.ReadInt32(dib, 4), Marshal.ReadInt32(dib, 8) });
                Marshal.FreeHGlobal(dib);

                var tiff = thumbnails.Items[4];
                Assert.True(tiff.MultiPage);
                Assert.Equal(new Size(2, 2), tiff.Bitmap.Size);
                // Setting Page to 2 switches the thumbnail to the 4 x 2 second page.
                tiff.Page = 2;
                Assert.Equal(new Size(4, 2), thumbnails.Items[4].Bitmap.Size);

                // The folder entry has no thumbnail: its Bitmap is null and its DIB pointer is
                // zero.
                Assert.Null(thumbnails.Items[0].Bitmap);
                Assert.Equal(IntPtr.Zero, thumbnails.Items[0].ToHdib(ToHdibMethod.ReturnDuplicate));
            }
        }

        [Fact]
        public void SelectionFollowsTheModeRaisesSelectedIndexChangedAndIsCountedIndexedAndEnumerated()
        {
            using (var form = new Form())
            {
                var thumbnails = Show(form);
                thumbnails.Items.AddItemsFromDirectory(folder.Path, -1);
                int changes = 0;
                thumbnails.SelectedIndexChanged += (sender, e) => changes++;

                thumbnails.SelectionMode = SelectionMode.Single;
                thumbnails.SelectedItems.Add(thumbnails.Items[1]);
                // In Single mode this Add replaces the first, so only item 2 stays selected.
                thumbnails.SelectedItems.Add(thumbnails.Items[2]);
                Assert.Equal(1, thumbnails.SelectedItems.Count);
                thumbnails.SelectionMode = SelectionMode.MultiSimple;
                thumbnails.SelectedItems.Add(thumbnails.Items[4]);

                // Each of the three Add calls raised one change, the replacing one included.
                Assert.Equal(3, changes);
                // Selection order puts item 2 first and item 4 second, and item 1, dropped in
                // Single mode, gives -1.
                Assert.Equal(new[] { 0, 1, -1 }, new[] { 2, 4, 1 }.Select(i => thumbnails.SelectedItems.IndexOf(thumbnails.Items[i])));
                var selected = new List<string>();
                var enumerator = thumbnails.SelectedItems.GetEnumerator();
                // Lock holds the selection fixed during the walk, so Clear throws until Unlock
                // releases it.
                enumerator.Lock();
                while (enumerator.MoveNext())
                    selected.Add(Name(enumerator.Current));
                Assert.Throws<InvalidOperationException>(() => thumbnails.SelectedItems.Clear());
                enumerator.Unlock();
                Assert.Equal(new[] { "b.jpg", "two.tif" }, selected);
            }
        }

        [Fact]
        public void AFilenamePatternOrATypeFilterChangesWhatAFolderAdds()
        {
            using (var form = new Form())
            {
                var thumbnails = Show(form);
                var pattern = thumbnails.CreateFilter("pattern");
                // ? matches one character, so only two.tif passes, regardless of case; sub, a.png,
                // b.jpg and notes.txt do not.
                pattern.FilenamePattern = "*.?IF";
                thumbnails.Filters.Add(pattern);
                thumbnails.Items.AddItemsFromDirectory(folder.Path, -1);
                Assert.Equal(new[] { "two.tif" }, Names(thumbnails.Items));

                // Filters apply as items are added, so the pattern is removed and the list emptied
                // before adding again.
                thumbnails.Filters.Clear();
                var images = thumbnails.CreateFilter("images");
                images.Type = FilterType.SupportedFileType;
                // With IncludeSubDirectory the sub entry passes along with the image files, and
                // notes.txt is still left out.
                images.IncludeSubDirectory = true;
                thumbnails.Filters.Add(images);
                thumbnails.Items.Clear();
                thumbnails.Items.AddItemsFromDirectory(folder.Path, -1);
                Assert.Equal(new[] { "sub", "a.png", "b.jpg", "two.tif" }, Names(thumbnails.Items));
            }
        }

        [Fact]
        public void TheViewLaysItemsOnTheGridFindsThemByPointAndScrolls()
        {
            using (var form = new Form())
            {
                var thumbnails = Show(form);
                thumbnails.Items.AddItemsFromDirectory(folder.Path, -1);

                // Cells are 80 wide and 5 apart, so item 0 sits at x 5 and item 1 at 5 + 85 = 90.
                // A third cell would end at 255, past the 200-wide view.
                Assert.Equal(new Rectangle(90, 5, 80, 80), thumbnails.GetItemRectangle(1));
                Assert.Equal("a.png", Name(thumbnails.GetItemFromPoint(new Point(130, 45))));
                // x 87 lies in the gap between item 0's right edge at 85 and item 1 at 90, so no
                // item is hit.
                Assert.Null(thumbnails.GetItemFromPoint(new Point(87, 45)));
                // Rows follow the same spacing, so a third row would also end at 255 and only two
                // rows fit.
                Assert.Equal(new[] { 2, 2 }, new[] { thumbnails.VisibleColumnCount, thumbnails.VisibleRowCount });

                // One small step scrolls a row of two, so item 2, b.jpg, becomes the top item and
                // moves to 5,5.
                thumbnails.ScrollItems(ScrollItemsType.SmallIncrease, 1);
                Assert.Equal("b.jpg", Name(thumbnails.TopVisibleItem));
                Assert.Equal(new Rectangle(5, 5, 80, 80), thumbnails.GetItemRectangle(2));
                // EnsureVisible(0) scrolls back to the first row.
                thumbnails.EnsureVisible(0);
                Assert.Equal("sub", Name(thumbnails.TopVisibleItem));
            }
        }

        [Fact]
        public void BadIndexesValuesFilesAndSelectionsBecomeTheDocumentedExceptions()
        {
            using (var form = new Form())
            {
                var thumbnails = Show(form);

                // The control starts empty, so index 0 and its rectangle are out of range.
                Assert.Throws<ArgumentOutOfRangeException>(() => thumbnails.Items[0]);
                Assert.Throws<ArgumentOutOfRangeException>(() => thumbnails.GetItemRectangle(0));
                Assert.Throws<ArgumentException>(() => thumbnails.CellWidth = -1);
                // Adding a made item for a missing file throws, and so does adding from a missing
                // folder.
                Assert.Throws<IOException>(() => thumbnails.Items.Add(thumbnails.CreateThumbnailItem(folder.File("missing.png"), 1, ThumbnailType.Image)));
                Assert.Throws<IOException>(() => thumbnails.Items.AddItemsFromDirectory(folder.File("missing"), -1));
                // A missing file added by name becomes an item that failed.
                thumbnails.Items.AddItemsFromFile(folder.File("missing.png"), -1, false);
                Assert.Equal(new object[] { ThumbnailStatus.FailedWithError, 16005 }, new object[] { thumbnails.Items[0].Status, thumbnails.Items[0].ErrorNumber });
                thumbnails.SelectionMode = SelectionMode.None;
                // In None mode any selection is refused.
                Assert.Throws<InvalidOperationException>(() => thumbnails.SelectedItems.Add(thumbnails.Items[0]));
            }
        }

        [Fact]
        public void ARuleSetThroughTheIndexerOrRemovedThroughIListChangesWhereTheWorkerFindsAnnotations()
        {
            using (var form = new Form())
            {
                var thumbnails = Show(form);
                // This file stays in the shared folder for later tests until the fixture is
                // disposed, and the top-level listing still has five entries.
                File.WriteAllText(folder.File("sub/a.xml"), "<annotations/>");

                // Looks for a.png's annotations in sub/a.xml.
                thumbnails.AnnotationSearchOrder[0] = new ExternalAnnotationSearchRule(ExternalAnnotationType.NotateXpressXml, "sub/", ".xml", false);
                thumbnails.Items.AddItemsFromFile(folder.File("a.png"), -1, false);
                ((IList<AnnotationSearchRule>)thumbnails.AnnotationSearchOrder).RemoveAt(0);
                thumbnails.Items.AddItemsFromFile(folder.File("a.png"), -1, false);

                // The first item keeps the path found when it was added, even after the rule is
                // removed.
                Assert.Equal(new[] { folder.File("sub/a.xml"), "" }, new[] { thumbnails.Items[0].AnnotationsFilename, thumbnails.Items[1].AnnotationsFilename });
            }
        }

        [Fact]
        public void TheAboutBoxOpensWithTheAssemblysName()
        {
            using (var form = new Form())
            using (var timer = new Timer { Interval = 100 })
            {
                var thumbnails = Show(form);
                string title = null;
                // The timer ticks on this thread's message loop, which keeps running while the
                // modal box is up. The handler records the box's title and closes it, which lets
                // AboutBox return.
                timer.Tick += delegate
                {
                    // ToList copies the modal forms first, because closing one changes
                    // Application.OpenForms during the walk.
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(open => open.Modal).ToList())
                    {
                        title = open.Text;
                        open.Close();
                    }
                };
                timer.Start();

                thumbnails.AboutBox();

                Assert.Equal("About Drarivan.ThumbnailXpress6.Net", title);
            }
        }

        [Fact]
        public void Version5LoadsItsOwnWorkerAndListsAFolder()
        {
            using (var form = new Form())
            {
                // The control is set up the same way Show does it, but from the aliased assembly.
                var thumbnails = new ThumbnailXpress5::Drarivan.ThumbnailXpressSdk.ThumbnailXpress();
                form.Controls.Add(thumbnails);
                form.Show();

                // The older control lists the same five entries and reads both TIFF pages.
                Assert.Equal(5, thumbnails.Items.AddItemsFromDirectory(folder.Path, -1));
                Assert.Equal(2, thumbnails.Items[4].PageCount);
                // The loader extracted the version 5 worker into its own folder and loaded it.
                Assert.Contains("{57D407EA-36B1-4F8A-98B6-B127E46A8193}/x64/Drarivan.ThumbnailXpress5.Common.5.0.1.17.ssm", File.ReadAllText("/proc/self/maps"));
            }
        }

        [Fact]
        public void Version5SelectionAndItemsAreWalkedAgainAndInsideAnotherWalk()
        {
            using (var form = new Form())
            {
                var thumbnails = new ThumbnailXpress5::Drarivan.ThumbnailXpressSdk.ThumbnailXpress();
                form.Controls.Add(thumbnails);
                form.Show();
                thumbnails.Items.AddItemsFromDirectory(folder.Path, -1);
                thumbnails.SelectionMode = ThumbnailXpress5::Drarivan.ThumbnailXpressSdk.SelectionMode.MultiSimple;
                thumbnails.SelectedItems.Add(thumbnails.Items[1]);
                thumbnails.SelectedItems.Add(thumbnails.Items[2]);

                var pairs = new List<string>();
                var outer = thumbnails.SelectedItems.GetEnumerator();
                // The outer walk locks the selection, and each inner walk locks and unlocks it
                // again inside. Every outer item pairs with every inner one, giving 2 × 2 = 4
                // pairs.
                outer.Lock();
                while (outer.MoveNext())
                {
                    var inner = thumbnails.SelectedItems.GetEnumerator();
                    inner.Lock();
                    while (inner.MoveNext())
                        pairs.Add(Path.GetFileName(outer.Current.Filename) + " " + Path.GetFileName(inner.Current.Filename));
                    inner.Unlock();
                }
                // The outer walk still holds the selection.
                Assert.Throws<InvalidOperationException>(() => thumbnails.SelectedItems.Clear());
                outer.Unlock();
                Assert.Equal(new[] { "a.png a.png", "a.png b.jpg", "b.jpg a.png", "b.jpg b.jpg" }, pairs);

                var counts = new List<int>();
                // Two fresh enumerators walk the items one after the other, and each sees all
                // five, so a finished, unlocked walk does not shorten the next.
                for (int walk = 0; walk < 2; walk++)
                {
                    var items = thumbnails.Items.GetEnumerator();
                    items.Lock();
                    int count = 0;
                    while (items.MoveNext())
                        count++;
                    items.Unlock();
                    counts.Add(count);
                }
                Assert.Equal(new[] { 5, 5 }, counts);
            }
        }
    }
}
