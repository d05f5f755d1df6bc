/*
 * Holds one private helper that queues a delegate on the thread pool with Task.Run, passing a
 * cancellation token that can stop it before it starts.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Syrerio.Genesys.Connector.PrireVex.Api;
using Grpc.Core;

using Syrerio.Genesys.Common;
using Syrerio.Genesys.Logging;


namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Action
{
    public class ActionExecutor
    {

        private static void runOnWorkerThread(Func<object> p, CancellationToken token)
        {
            Task.Run( p, token);
        }




    }
}
