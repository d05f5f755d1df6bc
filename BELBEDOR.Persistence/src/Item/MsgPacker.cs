/*
 * Wraps one MessagePack packer over a reusable memory stream and returns the bytes written by each
 * packing call.
 */
using System;
using System.IO;
using MsgPack;
using MsgPack.Serialization;

namespace BELBEDOR.Persistence.Item
{
    internal class MsgPacker
    {
        private readonly Packer _packer;
        private readonly MemoryStream stream = new MemoryStream();

        internal MsgPacker() {
            _packer = Packer.Create(stream, PackerCompatibilityOptions.None);
        }

        public byte[] WithPacker(Action<Packer> action)
        {
            try
            {
                action(_packer);
                _packer.Flush();
                return stream.ToArray();
            }
            finally
            {
                // The reset runs even if the action throws, so the next use starts with an empty
                // stream.
                stream.Position = 0;
                stream.SetLength(0);
            }
        }
    }
}
