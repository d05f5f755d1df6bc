// Stands in for MsgPack.Cli (not served): Packer, writing standard MessagePack through the
// MessagePack package's MessagePackWriter.
using System;
using System.Buffers;
using System.Collections.Generic;
using System.IO;
using MessagePack;
using MsgPack.Serialization;

namespace MsgPack
{
    /// <summary>
    /// Writes MessagePack values to a stream, each in its most compact form. Calls chain.
    /// </summary>
    public class Packer
    {
        private readonly Stream _stream;
        private readonly StreamBufferWriter _buffer;

        private Packer(Stream stream)
        {
            _stream = stream ?? throw new ArgumentNullException(nameof(stream));
            _buffer = new StreamBufferWriter(stream);
        }

        public static Packer Create(Stream stream, PackerCompatibilityOptions compatibilityOptions)
        {
            return new Packer(stream);
        }

        public Packer Pack(int value)
        {
            return Write((ref MessagePackWriter writer) => writer.Write(value));
        }

        public Packer Pack(byte value)
        {
            return Write((ref MessagePackWriter writer) => writer.Write(value));
        }

        /// <summary>
        /// Packs the value by its type; see PrimitiveSerializer for the types handled.
        /// </summary>
        public Packer Pack<T>(T value)
        {
            return Write((ref MessagePackWriter writer) => PrimitiveSerializer.Pack(ref writer, value));
        }

        /// <summary>
        /// UTF-8 str; null packs as nil.
        /// </summary>
        public Packer PackString(string value)
        {
            return Write((ref MessagePackWriter writer) => writer.Write(value));
        }

        public Packer PackArrayHeader(int count)
        {
            return Write((ref MessagePackWriter writer) => writer.WriteArrayHeader(count));
        }

        /// <summary>
        /// Packs the list's count as an array header; a null list packs as nil.
        /// </summary>
        public Packer PackArrayHeader<T>(IList<T> array)
        {
            return array == null
                ? Write((ref MessagePackWriter writer) => writer.WriteNil())
                : PackArrayHeader(array.Count);
        }

        public void Flush()
        {
            _stream.Flush();
        }

        private delegate void WriteAction(ref MessagePackWriter writer);

        private Packer Write(WriteAction action)
        {
            var writer = new MessagePackWriter(_buffer) { OldSpec = false };
            action(ref writer);
            writer.Flush();
            return this;
        }

        /// <summary>
        /// Hands every advanced span straight on to the stream.
        /// </summary>
        private class StreamBufferWriter : IBufferWriter<byte>
        {
            private readonly Stream _stream;
            private byte[] _array = new byte[256];

            internal StreamBufferWriter(Stream stream)
            {
                _stream = stream;
            }

            public void Advance(int count)
            {
                _stream.Write(_array, 0, count);
            }

            public Memory<byte> GetMemory(int sizeHint = 0)
            {
                if (sizeHint > _array.Length)
                {
                    _array = new byte[sizeHint];
                }

                return _array;
            }

            public Span<byte> GetSpan(int sizeHint = 0)
            {
                return GetMemory(sizeHint).Span;
            }
        }
    }
}
