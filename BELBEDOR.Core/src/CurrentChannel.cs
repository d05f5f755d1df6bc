/*
 * Holds one Channel reference that any thread can set or read under a single lock; it is null
 * until Set is called.
 */
namespace BELBEDOR.Core
{
  public class CurrentChannel
  {
    private readonly object _lock = new object();

    private Channel _channel;

    public void Set(Channel channel)
    {
      lock (_lock)
      {
        _channel = channel;
      }
    }

    public Channel Get()
    {
      lock (_lock)
      {
        return _channel;
      }
    }
  }
}
