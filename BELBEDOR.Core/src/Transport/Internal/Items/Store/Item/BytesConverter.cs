/*
 * Converts ints, longs and DateTimes to and from byte arrays with BitConverter, so bytes follow
 * the machine's native byte order. A DateTime is stored as the long form of its EpochConverter
 * value.
 */
using System;

namespace BELBEDOR.Core.Transport.Internal.Items.Store.Item {
    public class BytesConverter {
        public static byte[] ConvertInt(int value) {
            return BitConverter.GetBytes(value);
        }

        /// <summary>
        /// BitConverter throws when fewer than four bytes are given; extra bytes are ignored.
        /// </summary>
        public static int BytesToInt(byte[] value) {
            return BitConverter.ToInt32(value, /*always in first position*/0);
        }

        public static byte[] ConvertLong(long value) {
            return BitConverter.GetBytes(value);
        }

        /// <summary>
        /// Needs at least eight bytes; any bytes after the eighth are ignored.
        /// </summary>
        public static long BytesToLong(byte[] bytes) {
            return BitConverter.ToInt64(bytes, /*always in first position*/0);
        }

        public static DateTime BytesToDateTime(byte[] input) {
            return EpochConverter.FromEpoch(BytesToLong(input));
        }

        public static byte[] ConvertDateTime(DateTime dateTime) {
            return ConvertLong((long) EpochConverter.ToEpoch(dateTime));
        }
    }
}
