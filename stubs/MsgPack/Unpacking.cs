// Stands in for MsgPack.Cli (not served): Unpacking, reading standard MessagePack through the
// MessagePack package's MessagePackReader.
using System;
using System.IO;
using MessagePack;

namespace MsgPack
{
    /// <summary>
    /// Reads single values. The stream overloads consume exactly the bytes of one value, so what
    /// follows it can be read from the stream next.
    /// </summary>
    public static class Unpacking
    {
        /// <summary>
        /// Reads the int at the start of the bytes; other leading types throw
        /// MessagePackSerializationException.
        /// </summary>
        public static UnpackingResult<int> UnpackInt32(byte[] source)
        {
            var reader = new MessagePackReader(source);
            var value = reader.ReadInt32();
            return new UnpackingResult<int>(value);
        }

        public static int UnpackInt32(Stream source)
        {
            var reader = new MessagePackReader(ReadValueBytes(source));
            return reader.ReadInt32();
        }

        /// <summary>
        /// A nil gives null.
        /// </summary>
        public static string UnpackString(Stream source)
        {
            var reader = new MessagePackReader(ReadValueBytes(source));
            return reader.ReadString();
        }

        /// <summary>
        /// Reads an array header (fixarray, array 16 or array 32) and gives the element count.
        /// </summary>
        public static long UnpackArrayLength(Stream source)
        {
            var code = source.ReadByte();
            if (code >= MessagePackCode.MinFixArray && code <= MessagePackCode.MaxFixArray)
            {
                return code & 0x0f;
            }

            switch (code)
            {
                case MessagePackCode.Array16:
                    return ReadBigEndian(source, 2);
                case MessagePackCode.Array32:
                    return ReadBigEndian(source, 4);
                case -1:
                    throw new EndOfStreamException();
                default:
                    throw new MessagePackSerializationException("Expected an array header, found code " + code);
            }
        }

        /// <summary>
        /// Reads the header byte, works out the length of an int or str value from it, and reads
        /// that many bytes more.
        /// </summary>
        private static byte[] ReadValueBytes(Stream source)
        {
            var header = source.ReadByte();
            if (header < 0)
            {
                throw new EndOfStreamException();
            }

            var code = (byte) header;
            long length;
            if (code <= MessagePackCode.MaxFixInt || code >= MessagePackCode.MinNegativeFixInt || code == MessagePackCode.Nil)
            {
                length = 0;
            }
            else if (code >= MessagePackCode.MinFixStr && code <= MessagePackCode.MaxFixStr)
            {
                length = code & 0x1f;
            }
            else
            {
                switch (code)
                {
                    case MessagePackCode.UInt8:
                    case MessagePackCode.Int8:
                        length = 1;
                        break;
                    case MessagePackCode.UInt16:
                    case MessagePackCode.Int16:
                        length = 2;
                        break;
                    case MessagePackCode.UInt32:
                    case MessagePackCode.Int32:
                        length = 4;
                        break;
                    case MessagePackCode.UInt64:
                    case MessagePackCode.Int64:
                        length = 8;
                        break;
                    case MessagePackCode.Str8:
                        length = ReadBigEndian(source, 1);
                        return Concat(code, source, 1, length);
                    case MessagePackCode.Str16:
                        length = ReadBigEndian(source, 2);
                        return Concat(code, source, 2, length);
                    case MessagePackCode.Str32:
                        length = ReadBigEndian(source, 4);
                        return Concat(code, source, 4, length);
                    default:
                        throw new MessagePackSerializationException("Unexpected MessagePack code " + code);
                }
            }

            var bytes = new byte[1 + length];
            bytes[0] = code;
            ReadFully(source, bytes, 1, (int) length);
            return bytes;
        }

        private static long ReadBigEndian(Stream source, int size)
        {
            var bytes = new byte[size];
            ReadFully(source, bytes, 0, size);
            long value = 0;
            foreach (var b in bytes)
            {
                value = (value << 8) | b;
            }

            return value;
        }

        /// <summary>
        /// Rebuilds a str value: code, big-endian length, then the length's bytes from the stream.
        /// </summary>
        private static byte[] Concat(byte code, Stream source, int sizeOfLength, long length)
        {
            var bytes = new byte[1 + sizeOfLength + length];
            bytes[0] = code;
            for (var i = 0; i < sizeOfLength; i++)
            {
                bytes[sizeOfLength - i] = (byte) (length >> (8 * i));
            }

            ReadFully(source, bytes, 1 + sizeOfLength, (int) length);
            return bytes;
        }

        private static void ReadFully(Stream source, byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                var read = source.Read(buffer, offset, count);
                if (read <= 0)
                {
                    throw new EndOfStreamException();
                }

                offset += read;
                count -= read;
            }
        }
    }
}
