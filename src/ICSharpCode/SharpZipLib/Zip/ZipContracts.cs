/*
 * Enums, interfaces and a delegate for ZIP handling: compression method codes, update and Zip64
 * modes, archive storage for rewriting files, data sources for entry contents, and test-progress
 * reporting.
 */
using System.IO;

namespace ICSharpCode.SharpZipLib.Zip
{
    /// <summary>
    /// The numbers are the method codes written to ZIP headers, so renumbering them breaks reading
    /// and writing archives.
    /// </summary>
    public enum CompressionMethod
    {
        Stored = 0,
        Deflated = 8,
        Deflate64 = 9,
        BZip2 = 12,
        WinZipAES = 99,
    }

    public enum FileUpdateMode
    {
        Safe = 0,
        Direct = 1,
    }

    public interface IArchiveStorage
    {
        FileUpdateMode UpdateMode { get; }
        Stream GetTemporaryOutput();
        Stream ConvertTemporaryToFinal();
        Stream MakeTemporaryCopy(Stream stream);
        Stream OpenForDirectUpdate(Stream stream);
        void Dispose();
    }

    public interface IDynamicDataSource
    {
        Stream GetSource(ZipEntry entry, string name);
    }

    public interface IStaticDataSource
    {
        Stream GetSource();
    }

    internal interface ITaggedDataFactory
    {
        /// <summary>
        /// Builds a tagged-data object from a tag and the count bytes at offset in data.
        /// </summary>
        ITaggedData Create(short tag, byte[] data, int offset, int count);
    }

    public enum TestOperation
    {
        Initialising = 0,
        EntryHeader = 1,
        EntryData = 2,
        EntryComplete = 3,
        MiscellaneousTests = 4,
        Complete = 5,
    }

    public enum TestStrategy
    {
        FindFirstError = 0,
        FindAllErrors = 1,
    }

    public enum UseZip64
    {
        Off = 0,
        On = 1,
        Dynamic = 2,
    }

    public delegate void ZipTestResultHandler(TestStatus status, string message);
}
