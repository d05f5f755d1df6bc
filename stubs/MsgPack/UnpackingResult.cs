// Stands in for MsgPack.Cli (not served): UnpackingResult.
namespace MsgPack
{
    /// <summary>
    /// An unpacked value and the number of bytes it took.
    /// </summary>
    public struct UnpackingResult<T>
    {
        public UnpackingResult(T value, int readCount)
        {
            Value = value;
            ReadCount = readCount;
        }

        public T Value { get; }

        public int ReadCount { get; }
    }
}
