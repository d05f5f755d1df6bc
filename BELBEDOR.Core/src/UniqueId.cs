using System;

namespace BELBEDOR.Core
{
    /// <summary>
    /// Gives a new random identifier on every call.
    /// </summary>
    public static class UniqueId
    {
        public static string Get()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
