/*
 * A generic delegate that turns a value of type T into a result of type K.
 */
namespace BELBEDOR.Core.Collections
{
    public delegate K Getter<in T, out K>(T value);
}
