/*
 * Adapts the refresh listener interface to two optional UI delegates, reporting completion without
 * the commit id and errors as message text only.
 */
using System;

using Syrerio.Genesys.Connector.PrireVex.Plugin.Definition.Helpers;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Refresh
{
    public class UiRefreshActionAttachListener : IRefreshActionListener
    {
        private System.Action refreshCallback;

        private Action<string> errorResponse;

        public UiRefreshActionAttachListener(System.Action refreshCallback, Action<string> setErrorMessage)
        {
            this.refreshCallback = refreshCallback;

            this.errorResponse = setErrorMessage;
        }

        public void OnDone(String refreshCommitId)
        {
            // The commit id is dropped, because the callback takes no arguments; a null callback
            // is skipped.
            refreshCallback?.Invoke();
        }

        public void OnError(Exception error)
        {
            errorResponse?.Invoke(error.Message.ToString());
        }

        /// <summary>
        /// State changes are ignored.
        /// </summary>
        public void SetState(BELBEDORInjectorState state)
        {

        }
    }
}
