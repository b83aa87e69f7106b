/*
 * Exercises small shared helpers against the real file system. ConfigFile is checked for reading
 * booleans and for not saving over a file it could not open, and Utils_File.Zip_CheckIntegrity is
 * tried on a valid, a byte-flipped, a truncated and an absent archive. Utils_File's wildcard
 * delete and filename listings are checked too. Each test creates its own files, in a fresh temp
 * folder or in the program's config folder, and removes them in a finally block so a failed
 * assertion leaves nothing behind.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

// The small shared rules: config booleans, zip integrity before an upload, file lists and deletes.
public class SharedTests
{
    [Fact]
    public void ConfigFile_ReadKeyBool_SavedValueOrDefault()
    {
        const string name = "SharedTests_ReadKeyBool";
        // Built the same way in both config tests, as the name.cfg path that ConfigFile is
        // expected to write; the finally deletes it so the next run starts without the saved key.
        string cfg = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Priledor\dordaTo\", @"Config\") + name + ".cfg";
        try
        {
            using (var cfg_file = new ConfigFile(name)) { cfg_file.WriteKeyBool("saved", true); }   // Dispose saves

            // A second instance reads the file back, so the first assert proves the value went
            // through the disk and not through the first object.
            using (var cfg_file = new ConfigFile(name))
            {
                Assert.True(cfg_file.ReadKeyBool("saved", false));
                // An absent key returns the caller's default. Both true and false are tried, so a
                // fixed fallback value could not pass.
                Assert.True(cfg_file.ReadKeyBool("missing", true));
                Assert.False(cfg_file.ReadKeyBool("missing_too", false));
            }
        }
        finally { File.Delete(cfg); }
    }

    [Fact]
    public void ConfigFile_BusyWhenOpened_IsNotOverwritten()
    {
        const string name = "SharedTests_Busy";
        string cfg = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Priledor\dordaTo\", @"Config\") + name + ".cfg";
        Directory.CreateDirectory(Path.GetDirectoryName(cfg));
        // The file is seeded with a known line before it is locked, so the final compare shows
        // whether anything rewrote it.
        File.WriteAllText(cfg, "saved=True\r\n");
        try
        {
            ConfigFile cfg_file;
            using (var ok_timer = new Timer { Interval = 100 })     // closes the "Unable to OPEN" message
            {
                // The timer ticks inside the message box's own modal loop, which is what lets this
                // thread get past the constructor.
                ok_timer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.Close(); };
                ok_timer.Start();
                // FileShare.None holds the lock only while the constructor runs and is released
                // before Dispose, so the unchanged contents afterwards show that the failed open,
                // not a lock, kept Dispose from saving.
                using (new FileStream(cfg, FileMode.Open, FileAccess.Read, FileShare.None)) { cfg_file = new ConfigFile(name); }
            }
            cfg_file.Dispose();
            Assert.Equal("saved=True", File.ReadAllText(cfg).Trim());
        }
        finally { File.Delete(cfg); }
    }

    [Fact]
    public void Zip_CheckIntegrity_GoodZipPasses_CorruptOrTruncatedFails()
    {
        string dir = Path.Combine(Path.GetTempPath(), "SharedTests_zip_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        try
        {
            string good = Path.Combine(dir, "good.zip");
            using (var zip = new Ionic.Zip.ZipFile())
            {
                var data = new byte[4000];
                new Random(1).NextBytes(data);                  // incompressible, so byte 1000 is entry data
                zip.AddEntry("website.bin", data);
                zip.Save(good);
            }
            Assert.True(Utils_File.Zip_CheckIntegrity(good));

            // a flipped byte inside the compressed data: the entry's CRC no longer matches
            byte[] bytes = File.ReadAllBytes(good);
            bytes[1000] ^= 0xFF;
            File.WriteAllBytes(Path.Combine(dir, "corrupt.zip"), bytes);
            Assert.False(Utils_File.Zip_CheckIntegrity(Path.Combine(dir, "corrupt.zip")));

            // cut short: no central directory
            byte[] half = new byte[bytes.Length / 2];
            // Copies from a fresh read of the good file, not the flipped bytes, so truncation is
            // the only fault in this case.
            Array.Copy(File.ReadAllBytes(good), half, half.Length);
            File.WriteAllBytes(Path.Combine(dir, "short.zip"), half);
            Assert.False(Utils_File.Zip_CheckIntegrity(Path.Combine(dir, "short.zip")));

            // A path that does not exist gives false rather than an exception.
            Assert.False(Utils_File.Zip_CheckIntegrity(Path.Combine(dir, "missing.zip")));
        }
        finally { Directory.Delete(dir, true); }
    }

    [Fact]
    public void File_Delete_RemovesOnlyTheSpec_AndListsKeepOrDropPathAndExtension()
    {
        // The trailing separator matters, because files are created and expected paths are built
        // below by joining dir and a name with plain concatenation.
        string dir = Path.Combine(Path.GetTempPath(), "SharedTests_files_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        Utils_File.Directory_Create(dir);
        try
        {
            // The names sit around the wildcard: PK120 and PK13 start alike but lack "PK12 V", and
            // the .txt file shares the prefix but not the pattern's extension.
            foreach (string f in new[] { "PK12 V1 Manual.pdf", "PK12 V2 Manual.pdf", "PK120 V1 Guide.pdf", "PK13 V1 Manual.pdf", "PK12 notes.txt" })
            { File.WriteAllText(dir + f, f); }

            // as ProductDocsForm.MasterFile_Replace: every "PK12 V*.pdf" goes, the rest stays
            Utils_File.File_Delete(dir, "PK12 V*.pdf");

            // The expected order puts "PK12 notes.txt" before "PK120 V1 Guide.pdf" because a space
            // sorts before '0'.
            Assert.Equal(new[] { "PK12 notes.txt", "PK120 V1 Guide.pdf", "PK13 V1 Manual.pdf" }, Utils_File.Filename_GetList(dir, FileKeepPath.NO, FileKeepExt.YES));
            // As asserted, this overload returns names without path or extension, and the pattern
            // leaves only the two remaining PDFs.
            Assert.Equal(new[] { "PK120 V1 Guide", "PK13 V1 Manual" }, Utils_File.Filename_GetList(dir, "*.pdf"));
            // FileKeepPath.YES returns the path as dir was passed, and the expected name keeps its
            // .txt.
            Assert.Equal(new[] { dir + "PK12 notes.txt" }, Utils_File.Filename_GetList(dir, "*.txt", FileKeepPath.YES, 0));
            // A folder that does not exist yields an empty list, not an exception.
            Assert.Empty(Utils_File.Filename_GetList(dir + "nothing_here", "*"));
        }
        finally { Directory.Delete(dir, true); }
    }
}
