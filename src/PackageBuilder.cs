/*
 * Converts objects to and from byte arrays in two formats. Encode and Decode use protobuf-net,
 * while Encode2 and Decode2 use BinaryFormatter and need types marked Serializable. Both decoders
 * return the type's default value for null input.
 */
using UnityEngine;
using System.IO;
using ProtoBuf;
using System.Runtime.Serialization.Formatters.Binary;

public class PackageBuilder  {
    /// <summary>
    /// 序列化
    /// </summary>
    /// <param name="request"></param>
    public static byte[] Encode<T>(T request)
    {
        byte[] bt;
        using (MemoryStream mStream = new MemoryStream())
        {
            // A new RuntimeTypeModel is built on each call with UseImplicitZeroDefaults off, so
            // zero and default field values are written explicitly. Decode reads with the default
            // Serializer model.
            var pb = ProtoBuf.Meta.RuntimeTypeModel.Create();
            pb.UseImplicitZeroDefaults = false;
            pb.Serialize(mStream, request);
            bt = mStream.ToArray();
        }

        return bt;
    }

    /// <summary>
    /// 反序列化
    /// </summary>
    public static T Decode<T>(byte[] data)
    {
        if (data != null)
        {
            MemoryStream mStream = new MemoryStream(data);
            return Serializer.Deserialize<T>(mStream);
        }
        return default(T);
    }

    public static byte[] Encode2<T>(T request)
    {
        byte[] bt;
        using (MemoryStream mStream = new MemoryStream())
        {
            ToBinary(mStream, request);
            bt = mStream.ToArray();
            mStream.Close();
        }
        return bt;
    }

    public static void ToBinary(Stream stream, object obj)
    {
        var bformatter = new BinaryFormatter();
        bformatter.Serialize(stream, obj);
    }

    public static T Decode2<T>(byte[] data) where T : class
    {
        if (data != null)
        {
            MemoryStream mStream = new MemoryStream(data);
            // The "as T" cast gives null if the bytes deserialize to some other type.
            return new BinaryFormatter().Deserialize(mStream) as T;
        }
        return default(T);
    }
}
