/*
 * Adapts the publish listener interface to three delegates supplied by the UI, forwarding the
 * commit id, the error text and the state with its format data unchanged.
 */
using System;

using Syrerio.Genesys.Connector.PrireVex.Plugin.Definition.Helpers;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Publish
{
    public class UiPublishActionListener : IPublishActionListener
    {
        private Action<string> _afterPublishCallback;

        private Action<string> _errorResponse;
        private Action<BELBEDORInjectorState, object[]> _setState;

        public UiPublishActionListener(Action<String> afterPublishCallback,Action<string> setErrorMessage, Action<BELBEDORInjectorState, object[]> setState)
        {
            _afterPublishCallback = afterPublishCallback;
            _errorResponse = setErrorMessage;
            _setState = setState;
        }

        public void OnDone(String commitId)
        {
            _afterPublishCallback(commitId);
        }

        public void OnError(Exception error)
        {
            // Only the message is passed on, so the exception type and stack trace are dropped.
            // None of the three delegates is null-checked, so a null one throws when its event
            // fires.
            _errorResponse.Invoke(error.Message);
        }

        public void SetState(BELBEDORInjectorState state, params object[] fmtData)
        {
            _setState.Invoke(state, fmtData);
        }
    }
}
