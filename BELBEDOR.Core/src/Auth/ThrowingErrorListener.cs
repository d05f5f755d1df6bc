/*
 * Error listener that rethrows each login or refresh failure, so callers get the exception instead
 * of a null token holder.
 */
using System;

namespace BELBEDOR.Core.Auth
{
    class ThrowingErrorListener : IAuthService.IErrorListener
    {
        public void OnLoginError(Exception e)
        {
            throw e;
        }

        public void OnRefreshError(Exception e)
        {
            throw e;
        }
    }
}
