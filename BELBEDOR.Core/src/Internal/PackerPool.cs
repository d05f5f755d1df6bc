/*
 * Reuses MessagePack packers across calls. PackerPool hands one MsgPacker to a caller at a time.
 * MsgPacker writes through its Packer into a private MemoryStream and returns a copy of the bytes
 * written. It then empties the stream, so the next user starts from zero bytes.
 */
using System;
using MsgPack;
using System.Linq;
using System.IO;
using System.Collections.Concurrent;

namespace BELBEDOR.Core.Internal
{
    internal class PackerPool
    {
        private readonly ObjectPool<MsgPacker> _packers = new ObjectPool<MsgPacker>(
            () =>
            {
                return new MsgPacker();
            });

        public byte[] Use(Action<Packer> action)
        {
            var packer = _packers.GetObject();
            try
            {
                // The packer goes back to the pool whether or not action throws.
                return packer.WithPacker(action);
            }
            finally
            {
                _packers.ReturnObject(packer);
            }
        }
    }

    internal class MsgPacker
    {
        private readonly Packer _packer;

        private readonly MemoryStream stream = new MemoryStream();

        internal MsgPacker()
        {
            this._packer = Packer.Create(this.stream, PackerCompatibilityOptions.None);
        }

        internal Packer Packer
        {
            get
            {
                return this._packer;
            }
        }

        /// <summary>
        /// Flush comes before ToArray so that buffered output reaches the stream; the returned
        /// array is a copy and stays valid after the reset.
        /// </summary>
        public byte[] WithPacker(Action<Packer> action)
        {
            try
            {
                action(Packer);
                Packer.Flush();
                return stream.ToArray();
            }
            finally
            {
                // The rewind and truncation also run after an exception, so partial output never
                // leaks into the next call.
                stream.Position = 0;
                stream.SetLength(0);
            }
        }

    }

}
