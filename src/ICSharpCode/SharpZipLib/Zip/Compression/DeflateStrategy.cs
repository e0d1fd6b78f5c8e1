/*
 * Deflate strategy choices numbered 0 to 2, matching zlib's strategy constants.
 */
namespace ICSharpCode.SharpZipLib.Zip.Compression
{
    public enum DeflateStrategy
    {
        Default = 0,
        Filtered = 1,
        HuffmanOnly = 2,
    }
}
