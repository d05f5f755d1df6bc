using System.Collections.Generic;

namespace BELBEDOR.Persistence.Memory
{
    /// <summary>
    /// Orders keys byte by byte as unsigned values, a shorter key before any longer key it
    /// starts; the order SQLite gives BLOB keys.
    /// </summary>
    internal class ByteArrayComparer : IComparer<byte[]>
    {
        internal static readonly ByteArrayComparer Instance = new ByteArrayComparer();

        public int Compare(byte[] x, byte[] y)
        {
            var length = x.Length < y.Length ? x.Length : y.Length;
            for (var i = 0; i < length; i++)
            {
                if (x[i] != y[i])
                {
                    return x[i] < y[i] ? -1 : 1;
                }
            }

            return x.Length.CompareTo(y.Length);
        }
    }
}
