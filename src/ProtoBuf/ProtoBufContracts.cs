/*
 * Enums, interfaces and delegates for protocol-buffer serialization: integer and field encodings,
 * extension storage read and appended through streams, implicit-field modes, length-prefix styles,
 * time-span scales, model event callbacks, and serializer contracts with lifecycle callbacks and
 * instance creation.
 */
using System.IO;

namespace ProtoBuf
{
    /// <summary>
    /// ZigZag and TwosComplement choose the varint encoding of signed integers; FixedSize writes
    /// fixed 32- or 64-bit values.
    /// </summary>
    public enum DataFormat
    {
        Default = 0,
        ZigZag = 1,
        TwosComplement = 2,
        FixedSize = 3,
        Group = 4,
    }

    public interface IExtensible
    {
        IExtension GetExtensionObject(bool createIfMissing);
    }

    public interface IExtension
    {
        Stream BeginAppend();
        void EndAppend(Stream stream, bool commit);
        Stream BeginQuery();
        void EndQuery(Stream stream);
        int GetLength();
    }

    public enum ImplicitFields
    {
        None = 0,
        AllPublic = 1,
        AllFields = 2,
    }

    /// <summary>
    /// Base128 prefixes a message with a varint length, and the Fixed32 styles with a 4-byte length
    /// in little- or big-endian order.
    /// </summary>
    public enum PrefixStyle
    {
        None = 0,
        Base128 = 1,
        Fixed32 = 2,
        Fixed32BigEndian = 3,
    }

    internal enum TimeSpanScale
    {
        Days = 0,
        Hours = 1,
        Minutes = 2,
        Seconds = 3,
        Milliseconds = 4,
        Ticks = 5,
        /// <summary>
        /// MinMax 15 stands apart from the 0 to 5 units.
        /// </summary>
        MinMax = 15,
    }
}

namespace ProtoBuf.Meta
{
    public delegate void LockContentedEventHandler(object sender, LockContentedEventArgs args);

    public delegate void TypeFormatEventHandler(object sender, TypeFormatEventArgs args);
}

namespace ProtoBuf.Serializers
{
    internal interface IProtoTypeSerializer : IProtoSerializer
    {
        bool HasCallbacks(ProtoBuf.Meta.TypeModel.CallbackType callbackType);
        bool CanCreateInstance();
        object CreateInstance(ProtoReader source);
        void Callback(object value, ProtoBuf.Meta.TypeModel.CallbackType callbackType, SerializationContext context);
    }

    internal interface ISerializerProxy
    {
        IProtoSerializer Serializer { get; }
    }
}
