/*
 * Callback and filter contracts for file-system scanning: delegates that receive scan, failure,
 * directory and progress event arguments, a name transform with separate file and directory
 * methods, and a filter that decides by name whether an entry matches.
 */
namespace ICSharpCode.SharpZipLib.Core
{
    public delegate void CompletedFileHandler(object sender, ScanEventArgs e);

    public delegate void DirectoryFailureHandler(object sender, ScanFailureEventArgs e);

    public delegate void FileFailureHandler(object sender, ScanFailureEventArgs e);

    public delegate void ProcessDirectoryHandler(object sender, DirectoryEventArgs e);

    public delegate void ProcessFileHandler(object sender, ScanEventArgs e);

    public delegate void ProgressHandler(object sender, ProgressEventArgs e);

    public interface INameTransform
    {
        string TransformFile(string name);
        string TransformDirectory(string name);
    }

    public interface IScanFilter
    {
        bool IsMatch(string name);
    }
}
