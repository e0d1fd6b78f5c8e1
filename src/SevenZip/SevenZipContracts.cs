/*
 * Coder contracts for the LZMA codecs: a progress callback taking input and output sizes, setters
 * for coder properties by ID and for decoder properties from bytes, and writing properties to a
 * stream; SwitchType lists the parser's switch kinds.
 */
using System.IO;

namespace SevenZip
{
    public interface ICodeProgress
    {
        void SetProgress(long inSize, long outSize);
    }

    public interface ISetCoderProperties
    {
        void SetCoderProperties(CoderPropID[] propIDs, object[] properties);
    }

    public interface ISetDecoderProperties
    {
        void SetDecoderProperties(byte[] properties);
    }

    public interface IWriteCoderProperties
    {
        void WriteCoderProperties(Stream outStream);
    }
}

namespace SevenZip.CommandLineParser
{
    public enum SwitchType
    {
        Simple = 0,
        PostMinus = 1,
        LimitedPostString = 2,
        UnLimitedPostString = 3,
        PostChar = 4,
    }
}
