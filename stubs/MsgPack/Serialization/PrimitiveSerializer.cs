// Stands in for MsgPack.Cli (not served): the part of MsgPack.Serialization that Packer.Pack<T>
// uses to pack a value by its type.
using System;
using MessagePack;

namespace MsgPack.Serialization
{
    internal static class PrimitiveSerializer
    {
        internal static void Pack<T>(ref MessagePackWriter writer, T value)
        {
            switch (value)
            {
                case null:
                    writer.WriteNil();
                    break;
                case string s:
                    writer.Write(s);
                    break;
                case int i:
                    writer.Write(i);
                    break;
                case long l:
                    writer.Write(l);
                    break;
                case byte b:
                    writer.Write(b);
                    break;
                case bool flag:
                    writer.Write(flag);
                    break;
                case byte[] bytes:
                    writer.Write(bytes);
                    break;
                default:
                    throw new NotSupportedException("No packing for " + typeof(T));
            }
        }
    }
}
