// Stands in for MsgPack.Cli (not served): Unpacker, reading standard MessagePack through the
// MessagePack package's MessagePackReader.
using System;
using MessagePack;

namespace MsgPack
{
    /// <summary>
    /// Reads values one after another from a byte array. Each Read returns false once the data
    /// is used up.
    /// </summary>
    public class Unpacker : IDisposable
    {
        private readonly ReadOnlyMemory<byte> _source;
        private int _position;

        private Unpacker(byte[] source)
        {
            _source = source ?? throw new ArgumentNullException(nameof(source));
        }

        public static Unpacker Create(byte[] source)
        {
            return new Unpacker(source);
        }

        public bool ReadArrayLength(out long result)
        {
            var length = 0L;
            var read = Read((ref MessagePackReader reader) => length = reader.ReadArrayHeader());
            result = length;
            return read;
        }

        public bool ReadByte(out byte result)
        {
            byte value = 0;
            var read = Read((ref MessagePackReader reader) => value = reader.ReadByte());
            result = value;
            return read;
        }

        public void Dispose()
        {
        }

        private delegate void ReadAction(ref MessagePackReader reader);

        private bool Read(ReadAction action)
        {
            if (_position >= _source.Length)
            {
                return false;
            }

            var reader = new MessagePackReader(_source.Slice(_position));
            action(ref reader);
            _position += (int) reader.Consumed;
            return true;
        }
    }
}
