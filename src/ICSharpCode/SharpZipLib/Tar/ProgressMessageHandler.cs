/*
 * Delegate for tar progress callbacks carrying the archive, current entry and message text.
 */
namespace ICSharpCode.SharpZipLib.Tar
{
    public delegate void ProgressMessageHandler(TarArchive archive, TarEntry entry, string message);
}
