// Stands in for MsgPack.Cli (not served): UnpackingResult.
namespace MsgPack
{
    /// <summary>
    /// An unpacked value.
    /// </summary>
    public struct UnpackingResult<T>
    {
        public UnpackingResult(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }
}
