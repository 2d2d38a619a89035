/*
 * Checks how the dialog's file list takes and loses files: listing in drop order, the running
 * total in totalFilesize, deleting the selection or everything, and the limits on size and count.
 * Files come from DialogTest.File in the test's own folder, and the 2 GB ones are sparse, so no
 * real 2 GB is written.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    public class FileListTests : DialogTest
    {
        [Fact]
        public void DroppedFilesAreListedAndCounted()
        {
            string a = File("a.txt", 10), b = File("b.txt", 20);
            using (Dialog dialog = new Dialog())
            {
                dialog.Drop(a, b);
                // Items are full paths in drop order; the total is 10 + 20 = 30.
                Assert.Equal(new[] { a, b }, dialog.Items);
                Assert.Equal(30, dialog.Total);
            }
        }

        [Fact]
        public void SelectDeleteRemovesExactlyTheSelectedFiles()
        {
            // Sizes 100 to 104 make the total show which files remain.
            string[] files = new[] { "a", "b", "c", "d", "e" }.Select((name, i) => File(name, 100 + i)).ToArray();
            using (Dialog dialog = new Dialog())
            {
                dialog.Drop(files);
                // Posted actions run on the UI thread in queue order, so the selection of a and c
                // is made before the click runs.
                dialog.Post(() => { dialog.List.SetSelected(0, true); dialog.List.SetSelected(2, true); });
                dialog.Click("btn_select_del");
                Assert.Equal(new[] { files[1], files[3], files[4] }, dialog.Items);
                // b, d and e remain: 101 + 103 + 104 = 308.
                Assert.Equal(101 + 103 + 104, dialog.Total);

                // Nothing is selected any more, so a message box appears instead.
                dialog.Click("btn_select_del");
                Assert.Equal("삭제할 파일이 없습니다.", Dialog.Answer("OK"));

                // A file gone from disk is reported and stays listed, its size still counted.
                System.IO.File.Delete(files[3]);
                // Index 1 is now d, whose file was just deleted.
                dialog.Post(() => dialog.List.SetSelected(1, true));
                dialog.Click("btn_select_del");
                Assert.StartsWith("파일을 삭제 하는 도중 오류가 발생하였습니다.", Dialog.Answer("No"));
                Assert.Equal(new[] { files[1], files[3], files[4] }, dialog.Items);
                Assert.Equal(101 + 103 + 104, dialog.Total);
            }
        }

        [Fact]
        public void DeleteAllEmptiesTheListAndTheTotal()
        {
            string a = File("a.txt", 10), b = File("b.txt", 20);
            using (Dialog dialog = new Dialog())
            {
                dialog.Drop(a, b);
                dialog.Click("btn_all_del");
                Assert.Empty(dialog.Items);
                Assert.Equal(0, dialog.Total);
            }
        }

        [Fact]
        public void FilesOutsideTheLimitsAreSkipped()
        {
            // 2 GB is 2^31 bytes.
            const long twoGB = 2147483648;
            string empty = File("empty", 0), over = File("over", twoGB + 1, true);
            string big1 = File("big1", twoGB, true), big2 = File("big2", twoGB, true), big3 = File("big3", twoGB, true);
            // 49 one-byte files, one more than the list has room for.
            string[] small = Enumerable.Range(0, 49).Select(i => File("small" + i, 1)).ToArray();
            using (Dialog dialog = new Dialog())
            {
                // Empty and over 2 GB are skipped; the third 2 GB file would pass 5 GB in all.
                dialog.Drop(empty, over, big1, big2, big3);
                Assert.Equal(new[] { big1, big2 }, dialog.Items);
                // 2 × 2147483648 = 4294967296 bytes.
                Assert.Equal(2 * twoGB, dialog.Total);

                // 48 more fill the list to 50; the rest of the same drop is skipped.
                dialog.Drop(small);
                Assert.Equal(50, dialog.Items.Length);
                // Only the 48 listed one-byte files add to the total.
                Assert.Equal(2 * twoGB + 48, dialog.Total);

                // A drop onto a full list is refused with a message box and the count stays at 50.
                dialog.Drop(File("51st", 1));
                Assert.Equal("첨부 파일은 50개까지만 가능합니다.", Dialog.Answer("OK"));
                Assert.Equal(50, dialog.Items.Length);
            }
        }
    }
}
