/*
 * Round-trips ZIPHelper for a single file, a byte array and a folder tree, and feeds the folder
 * unzip a hand-built archive with unusual entries. Each test instance gets a fresh temporary
 * folder from the field initializer and constructor. Dispose deletes that folder with everything
 * inside after the test.
 */
using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

public class ZipHelperTests : IDisposable
{
    /// <summary>
    /// The GUID in N format, 32 hex digits without hyphens, keeps repeated or parallel runs from
    /// sharing a folder.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), "ziphelper_" + Guid.NewGuid().ToString("N"));

    public ZipHelperTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    [Fact]
    public void FileRoundTripKeepsContentAndReturnsSourceSize()
    {
        string source = Path.Combine(dir, "a.txt"), packed = Path.Combine(dir, "a.zip"), unpacked = Path.Combine(dir, "b.txt");
        File.WriteAllText(source, "hello zip, hello zip, hello zip");

        long size = ZIPHelper.Compress(source, packed);
        ZIPHelper.DeCompress(packed, unpacked);

        // Compress returns the size of the source file, not of the archive.
        Assert.Equal(new FileInfo(source).Length, size);
        Assert.Equal(File.ReadAllText(source), File.ReadAllText(unpacked));
    }

    [Fact]
    public void ByteArrayRoundTripNeedsTheSourceSize()
    {
        byte[] data = Encoding.UTF8.GetBytes(new string('x', 5000) + "end");

        byte[] packed = ZIPHelper.Compress(data);

        // DeCompress must be given the exact source length, 5000 x characters plus end, so 5003
        // bytes here.
        Assert.Equal(data, ZIPHelper.DeCompress(packed, data.Length));
        // One byte short fails with an exception of the NotSupportedException family, which
        // ThrowsAny accepts.
        Assert.ThrowsAny<NotSupportedException>(() => ZIPHelper.DeCompress(packed, data.Length - 1));
    }

    [Fact]
    public void FolderRoundTripKeepsSubfoldersAndSkipsEntriesOutsideTheTarget()
    {
        string source = Path.Combine(dir, "src");
        Directory.CreateDirectory(Path.Combine(source, "sub"));
        File.WriteAllText(Path.Combine(source, "one.txt"), "1");
        File.WriteAllText(Path.Combine(source, "sub", "two.txt"), "2");
        // The target path ends in a directory separator.
        string zip = Path.Combine(dir, "folder.zip"), target = Path.Combine(dir, "out") + Path.DirectorySeparatorChar;

        ZIPHelper.ZipCompress(source, zip, "*.*", ZIPHelper.CompressionLevel);
        ZIPHelper.ZipDecompress(zip, target);

        Assert.Equal("1", File.ReadAllText(Path.Combine(target, "one.txt")));
        Assert.Equal("2", File.ReadAllText(Path.Combine(target, "sub", "two.txt")));

        using (MemoryStream ms = new MemoryStream())
        {
            // Disposing the ZipOutputStream writes the archive's end and closes the MemoryStream,
            // whose ToArray still works after closing.
            using (ZipOutputStream zos = new ZipOutputStream(ms))
            {
                // An entry climbing one level would land in dir, beside the target, if it were
                // extracted.
                zos.PutNextEntry(new ZipEntry("../escaped.txt"));
                zos.Write(new byte[] { 1 }, 0, 1);
                // A name ending in a slash is a directory entry with no data.
                zos.PutNextEntry(new ZipEntry("folder/"));
                zos.PutNextEntry(new ZipEntry("kept.txt"));
                zos.Write(new byte[] { 2 }, 0, 1);
            }
            ZIPHelper.ZipDecompress(ms.ToArray(), target);
        }

        // The escaping entry is skipped, while the folder entry and kept.txt are still extracted.
        Assert.False(File.Exists(Path.Combine(dir, "escaped.txt")));
        Assert.True(Directory.Exists(Path.Combine(target, "folder")));
        Assert.True(File.Exists(Path.Combine(target, "kept.txt")));
    }
}
