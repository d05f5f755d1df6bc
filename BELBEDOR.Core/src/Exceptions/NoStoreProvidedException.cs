/*
 * Raised when no store is available. The caller's message is followed by fixed text saying how to
 * supply one.
 */
using System;

namespace BELBEDOR.Core.Exceptions
{
    public class NoStoreProvidedException : Exception
    {
        public NoStoreProvidedException(string message) : base(message 
            + ": Storage is supported since 7.6; but no Store was provided to ServicesFactory, nor no Store implementation was found on the path. For a quick start add Belbedor.Sdk.SQLite to your dependencies")
        {}
    }
}
