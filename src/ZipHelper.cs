/*
 * Wraps SharpZipLib to compress and extract data in three ways: a single payload stored as one zip
 * entry (from files, byte arrays or a mix), a directory tree packed into one archive, and an
 * archive extracted into a directory. The public single-payload overloads only open the matching
 * file or memory streams and pass them to the private stream Compress and DeCompress, which share
 * the BufferSize chunk size. That single-payload format writes one entry and reads back only the
 * first entry, so its two halves pair with each other. Directory extraction resolves each entry's
 * path with IsUnderTarget and skips entries that would land outside the target directory.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
///  C#使用SharpZipLib.dll进行压缩与解压接口封装
/// </summary>
public class ZIPHelper
{
    /// <summary>
    ///  文件压缩缓冲区大小
    /// </summary>
    public const int BufferSize = 4096;

    /// <summary>
    ///  默认压缩等级
    /// </summary>
    public const int CompressionLevel = 9;

    #region file operate

    /// <summary>
    ///  文件压缩
    /// </summary>
    /// <param name="inpath">要压缩的文件路径</param>
    /// <param name="outpath">压缩后的文件路径</param>
    /// <returns>原文件大小</returns>
    public static long Compress(string inpath, string outpath)
    {
        // The returned value is the input file's length before compression.
        long size = 0;
        using (FileStream inputFS = new FileStream(inpath, FileMode.Open))
        {
            size = inputFS.Length;
            using (FileStream outputFS = new FileStream(outpath, FileMode.Create))
            {
                Compress(inputFS, outputFS);
            }
        }

        return size;
    }

    /// <summary>
    ///  文件解压缩
    /// </summary>
    /// <param name="inpath">要解压缩的文件路径</param>
    /// <param name="outpath">解压缩后输出文件的路径</param>
    public static void DeCompress(string inpath, string outpath)
    {
        // FileMode.Create truncates any existing output file, so it is replaced by the extracted
        // data.
        using (FileStream inputFS = new FileStream(inpath, FileMode.Open))
        {
            using (FileStream outputFS = new FileStream(outpath, FileMode.Create))
            {
                DeCompress(inputFS, outputFS);
            }
        }
    }

    /// <summary>
    ///  文件压缩
    /// </summary>
    /// <param name="inputFS">要压缩的文件流</param>
    /// <param name="outputFS">压缩后的文件流</param>
    private static void Compress(Stream inputFS, Stream outputFS)
    {
        // When this stream is disposed, the archive is finished. With SharpZipLib's default
        // ownership, outputFS is closed as well, and MemoryStream.ToArray still works on a closed
        // stream, which the byte-array callers rely on.
        using (ZipOutputStream zos = new ZipOutputStream(outputFS))
        {
            ////压缩配置
            zos.SetLevel(CompressionLevel);

            ////一些写入缓冲
            int bufferSize = BufferSize;
            byte[] buffer = new byte[bufferSize];

            ////写入压缩文件
            ZipEntry fileEntry = new ZipEntry("___");
            // All input goes into one entry under a fixed name. DeCompress ignores that name and
            // reads whatever the first entry holds.
            zos.PutNextEntry(fileEntry);

            // Chunks are copied until Read returns 0 at the end of the input.
            bufferSize = inputFS.Read(buffer, 0, bufferSize);
            while (bufferSize > 0)
            {
                zos.Write(buffer, 0, bufferSize);
                bufferSize = inputFS.Read(buffer, 0, bufferSize);
            }

            zos.Flush();
        }
    }

    /// <summary>
    ///  文件解压缩
    /// </summary>
    /// <param name="inputFS">要解压缩的文件流</param>
    /// <param name="outputFS">解压缩后的文件流</param>
    private static void DeCompress(Stream inputFS, Stream outputFS)
    {
        // Only the first entry is read. GetNextEntry positions the stream at its data, and any
        // later entries are ignored.
        using (ZipInputStream zis = new ZipInputStream(inputFS))
        {
            ////一些读取缓冲
            int bufferSize = BufferSize;
            byte[] buffer = new byte[bufferSize];

            ////文件解压
            zis.GetNextEntry();
            ////输出文件
            bufferSize = zis.Read(buffer, 0, bufferSize);
            while (bufferSize > 0)
            {
                outputFS.Write(buffer, 0, bufferSize);
                bufferSize = zis.Read(buffer, 0, bufferSize);
            }

            outputFS.Flush();
        }
    }

    #endregion

    #region data operate

    /// <summary>
    ///  文件压缩
    /// </summary>
    /// <param name="inData">要压缩的文件流</param>
    /// <returns>压缩后的文件流Buffer</returns>
    public static byte[] Compress(byte[] inData)
    {
        // The result is a complete zip container rather than raw deflate data, so it must be read
        // back with DeCompress.
        byte[] Buffer = null;
        using (MemoryStream inputFS = new MemoryStream(inData))
        {
            using (MemoryStream outputFS = new MemoryStream())
            {
                Compress(inputFS, outputFS);
                Buffer = outputFS.ToArray();
            }
        }

        return Buffer;
    }

    /// <summary>
    ///  文件解压缩
    /// </summary>
    /// <param name="inData">要解压缩的数据</param>
    /// <param name="sourcesSize">解压缩后的源数据大小</param>
    /// <returns>解压缩后的文件流Buffer</returns>
    public static byte[] DeCompress(byte[] inData, int sourcesSize)
    {
        // The result array is allocated up front and wrapped by a MemoryStream that cannot grow,
        // so sourcesSize must be at least the decompressed length. If the data is shorter, the
        // trailing bytes stay zero.
        byte[] buffer = new byte[sourcesSize];
        using (MemoryStream inputFS = new MemoryStream(inData))
        {
            using (MemoryStream outputFS = new MemoryStream(buffer))
            {
                DeCompress(inputFS, outputFS);
            }
        }

        return buffer;
    }

    /// <summary>
    ///  文件压缩
    /// </summary>
    /// <param name="inpath">要压缩的文件流</param>
    /// <returns>压缩后的文件流Buffer</returns>
    public static byte[] Compress(string inpath)
    {
        byte[] Buffer = null;
        using (FileStream inputFS = new FileStream(inpath, FileMode.Open))
        {
            using (MemoryStream outputFS = new MemoryStream(1024))
            {
                Compress(inputFS, outputFS);
                Buffer = outputFS.ToArray();
            }
        }

        return Buffer;
    }

    /// <summary>
    ///  文件解压缩
    /// </summary>
    /// <param name="inData">要解压缩的数据</param>
    /// <param name="outpath">解压缩后的输出路径</param>
    public static void DeCompress(byte[] inData, string outpath)
    {
        // Extracts the first entry of an in-memory single-entry archive to outpath, replacing any
        // existing file.
        using (MemoryStream inputFS = new MemoryStream(inData))
        {
            using (FileStream outputFS = new FileStream(outpath, FileMode.Create))
            {
                DeCompress(inputFS, outputFS);
            }
        }
    }

    #endregion

    #region zip file operate

    /// <summary>
    ///  压缩文件到一个单文件
    /// </summary>
    /// <param name="dir">要压缩的文件夹</param>
    /// <param name="toFileName">最终压缩成的文件</param>
    /// <param name="searchPattern">指定指定目录下的子目录的字符串</param>
    /// <param name="CompressionLevel">压缩等级</param>
    public static void ZipCompress(string dir, string toFileName, string searchPattern, int CompressionLevel)
    {
        // Files are gathered recursively with searchPattern. dir is then normalized to a full path
        // so its length can be stripped from each file's full name.
        FileInfo[] fileInts = new DirectoryInfo(dir).GetFiles(searchPattern, SearchOption.AllDirectories);
        byte[] buffer = new byte[BufferSize];
        dir = Path.GetFullPath(dir.Replace('/', Path.DirectorySeparatorChar));
        using (ZipOutputStream zos = new ZipOutputStream(File.Create(toFileName)))
        {
            zos.SetLevel(CompressionLevel);

            foreach (FileInfo fi in fileInts)
            {
                using (FileStream fileStream = fi.Open(FileMode.Open, FileAccess.Read))
                {
                    // Entry names are paths relative to dir, with the leading separator kept: for
                    // dir "data" and file "data/a/b.txt" the name is "/a/b.txt". The entry time is
                    // the earlier of the creation and last-write times.
                    ZipEntry ze = new ZipEntry(fi.FullName.Substring(dir.Length))
                    {
                        DateTime = fi.CreationTime > fi.LastWriteTime ? fi.LastWriteTime : fi.CreationTime
                    };

                    zos.PutNextEntry(ze);
                    int bufferSize = BufferSize;
                    while ((bufferSize = fileStream.Read(buffer, 0, bufferSize)) > 0)
                    {
                        zos.Write(buffer, 0, bufferSize);
                    }
                }
            }

            // Finish writes the archive's central directory before the using block closes the
            // file.
            zos.Finish();
        }
    }

    /// <summary>
    ///  解压一个压缩文件到指定目录
    /// </summary>
    /// <param name="zipFile">被解压的文件路径</param>
    /// <param name="targetPath">解压缩输出目录</param>
    public static void ZipDecompress(string zipFile, string targetPath)
    {
        // Entry names are appended to targetPath with no separator added. For example, "out/" plus
        // entry "a/b.txt" gives "out/a/b.txt", while "out" would give "outa/b.txt".
        if (!Directory.Exists(targetPath))
        {
            Directory.CreateDirectory(targetPath);
        }

        byte[] buffer = new byte[BufferSize];
        using (ZipInputStream zis = new ZipInputStream(File.OpenRead(zipFile)))
        {
            ZipEntry theEntry;
            while ((theEntry = zis.GetNextEntry()) != null)
            {
                string fileName = targetPath + theEntry.Name;
                // Entries that resolve outside targetPath are skipped silently and extraction
                // continues.
                if (!IsUnderTarget(targetPath, fileName))
                {
                    continue;
                }

                // Parent folders are created for every entry, including directory entries, which
                // then write no file.
                string fileDirectory = Path.GetDirectoryName(fileName);
                if (!Directory.Exists(fileDirectory))
                {
                    Directory.CreateDirectory(fileDirectory);
                }

                if (theEntry.IsDirectory)
                {
                    continue;
                }

                // FileMode.Create replaces existing files. The loop copies the entry's data until
                // Read returns 0 at the entry's end.
                using (FileStream fileStream = new FileStream(fileName, FileMode.Create))
                {
                    while (true)
                    {
                        int size = zis.Read(buffer, 0, buffer.Length);
                        if (size > 0)
                        {
                            fileStream.Write(buffer, 0, size);
                        }
                        else
                        {
                            break;
                        }
                    }

                    fileStream.Flush();
                }
            }
        }
    }

    /// <summary>
    ///  判断解压路径是否位于输出目录之下
    /// </summary>
    /// <param name="targetPath">解压缩输出目录</param>
    /// <param name="fileName">解压后的文件路径</param>
    private static bool IsUnderTarget(string targetPath, string fileName)
    {
        // First, the part appended after targetPath must not be rooted. Then both paths are
        // resolved with GetFullPath, so segments such as ".." are applied before the comparison.
        if (Path.IsPathRooted(fileName.Substring(targetPath.Length)))
        {
            return false;
        }

        string root = Path.GetFullPath(targetPath);
        string full = Path.GetFullPath(fileName);
        // The resolved file must start with the resolved target and be strictly longer, so the
        // target directory itself does not count. Entry "../x.txt" under "out/" resolves beside
        // "out" and returns false.
        return full.StartsWith(root, StringComparison.Ordinal) && full.Length > root.Length;
    }

    /// <summary>
    ///  解压一个压缩文件到指定目录
    /// </summary>
    /// <param name="inData">数据</param>
    /// <param name="targetPath">解压缩输出目录</param>
    public static void ZipDecompress(byte[] inData, string targetPath)
    {
        // Same steps as the file-based ZipDecompress, but the archive is read from an in-memory
        // array. Each entry path is built, checked and written the same way.
        if (!Directory.Exists(targetPath))
        {
            Directory.CreateDirectory(targetPath);
        }

        byte[] buffer = new byte[BufferSize];
        using (MemoryStream ms = new MemoryStream(inData))
        {
            using (ZipInputStream zis = new ZipInputStream(ms))
            {
                ZipEntry theEntry;
                while ((theEntry = zis.GetNextEntry()) != null)
                {
                    string fileName = targetPath + theEntry.Name;
                    if (!IsUnderTarget(targetPath, fileName))
                    {
                        continue;
                    }

                    string fileDirectory = Path.GetDirectoryName(fileName);
                    if (!Directory.Exists(fileDirectory))
                    {
                        Directory.CreateDirectory(fileDirectory);
                    }

                    if (theEntry.IsDirectory)
                    {
                        continue;
                    }

                    using (FileStream fileStream = new FileStream(fileName, FileMode.Create))
                    {
                        while (true)
                        {
                            int size = zis.Read(buffer, 0, buffer.Length);
                            if (size > 0)
                            {
                                fileStream.Write(buffer, 0, size);
                            }
                            else
                            {
                                break;
                            }
                        }

                        fileStream.Flush();
                    }
                }
            }
        }
    }
    #endregion
}
