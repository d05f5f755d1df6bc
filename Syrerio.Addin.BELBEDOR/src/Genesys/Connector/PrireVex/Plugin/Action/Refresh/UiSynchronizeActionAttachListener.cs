/*
 * Adapts the refresh listener interface to three UI delegates, so a synchronize can report its
 * commit id, error message and progress state.
 */
using System;

using Syrerio.Genesys.Connector.PrireVex.Plugin.Definition.Helpers;
using Syrerio.Addin.BELBEDOR.Resources;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Refresh
{
    public class UiSynchronizeActionAttachListener : IRefreshActionListener
    {
        private Action<string> _afterPublishCallback;

        private Action<string> _errorResponse;
        private Action<BELBEDORInjectorState> _setState;

        public UiSynchronizeActionAttachListener(Action<String> afterPublishCallback,Action<string> setErrorMessage, Action<BELBEDORInjectorState> setState)
        {
            this._afterPublishCallback = afterPublishCallback;
            this._errorResponse = setErrorMessage;
            this._setState = setState;
        }

        public void OnDone(String commitId)
        {
            // None of these delegates is null-checked, so a null callback throws when its event
            // fires.
            _afterPublishCallback(commitId);
        }

        public void OnError(Exception error)
        {
            // Only the message text reaches the UI.
            _errorResponse.Invoke(error.Message);
        }

        public void SetState(BELBEDORInjectorState state)
        {
            _setState.Invoke(state);
        }
    }
}
