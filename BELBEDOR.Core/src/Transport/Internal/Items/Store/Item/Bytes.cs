/*
 * Wraps a byte array so it can serve as a hash key. Equality compares contents, and the hash code
 * is the first four bytes of the array's MD5 digest, computed once in the constructor.
 */
using System;
using System.Linq;
using System.Security.Cryptography;

namespace BELBEDOR.Core.Transport.Internal.Items.Store.Item {
    public class Bytes {
        private readonly byte[] _bytes;
        private readonly int _hashCode;

        public Bytes(byte[] bytes) {
            // The array is stored without copying, so changing it later leaves the cached hash out
            // of step with its contents.
            _bytes = bytes ?? throw new ArgumentNullException(nameof(bytes));
            _hashCode = BitConverter.ToInt32(MD5.Create().ComputeHash(bytes), 0);
        }

        public override bool Equals(Object obj) {
            if (!(obj is Bytes belbedorBytes)) {
                return false;
            }

            return _bytes.SequenceEqual(belbedorBytes._bytes);
        }

        public override int GetHashCode() {
            return _hashCode;
        }
    }
}
