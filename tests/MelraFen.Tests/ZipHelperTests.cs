/*
 * Writes 5000 random bytes to a file in a unique temp folder and zips that folder with ZipHelper.
 * It then unzips the archive into a sibling folder and checks that the extracted file has exactly
 * the original bytes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelraFen.Common;
using Xunit;

namespace MelraFen.Tests
{
    public class ZipHelperTests
    {
        [Fact]
        public void ZipThenUnZipGivesBackTheSameBytes()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string inDir = Path.Combine(dir, "in");
            Directory.CreateDirectory(inDir);
            byte[] bytes = new byte[5000];
            // The fixed seed 7 gives the same data on every run.
            new Random(7).NextBytes(bytes);
            File.WriteAllBytes(Path.Combine(inDir, "data.bin"), bytes);
            string zip = Path.Combine(dir, "data.zip");
            string msg = null;

            // On failure, the message filled in through ref msg becomes the assertion text. The
            // empty ArrayList is passed as the second argument.
            Assert.True(ZipHelper.ZipFile(inDir, new ArrayList(), zip, ref msg), msg);
            Assert.True(ZipHelper.UnZipFile(zip, Path.Combine(dir, "out"), out string err, out List<string> files, (i, name) => { }), err);

            // Searches all subfolders in case extraction keeps a folder level. Single fails if
            // there is not exactly one match.
            string unzipped = Directory.GetFiles(Path.Combine(dir, "out"), "data.bin", SearchOption.AllDirectories).Single();
            Assert.Equal(bytes, File.ReadAllBytes(unzipped));
            Directory.Delete(dir, true);
        }
    }
}
