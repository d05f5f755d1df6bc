/*
 * Exception for sync failures, keeping the given message and optional inner exception as passed.
 */
using System;

namespace Syrerio.Genesys.Common
{
    public class BelbedorSyncException : Exception
    {
        public BelbedorSyncException(string syncError) : base(syncError) { }
        public BelbedorSyncException(string syncError, Exception e): base(syncError, e) { }
    }
}
