/*
 * Adds a bearer token header to every outgoing client call of each of the five gRPC call shapes.
 * Each override hands a rebuilt context to the base implementation, which passes it on to the
 * continuation. The rebuild asks the token provider for a token on every call and blocks until it
 * arrives. It then puts the Authorization entry ahead of any headers the caller already set.
 */
using Grpc.Core;
using Grpc.Core.Interceptors;
using BELBEDOR.Core;
using BELBEDOR.Core.Auth;

namespace BELBEDOR.Grpc.Adapter
{
    internal class AuthorizationHeaderInterceptor : Interceptor
    {
        /// <summary>
        /// Invoked once per call, so tokens are never cached here; a provider whose task faults
        /// makes the call throw before anything is sent.
        /// </summary>
        private readonly TokenProvider _tokenProvider;

        public AuthorizationHeaderInterceptor(TokenProvider tokenProvider)
        {
            _tokenProvider = Preconditions.CheckNotNull(tokenProvider, "Argument can't be null");
        }

        public override AsyncUnaryCall<TResponse> AsyncUnaryCall<TRequest, TResponse>(
            TRequest request,
            ClientInterceptorContext<TRequest, TResponse> context,
            AsyncUnaryCallContinuation<TRequest, TResponse> continuation)
        {
            return base.AsyncUnaryCall(request, WithAuthContext(context), continuation);
        }

        public override TResponse BlockingUnaryCall<TRequest, TResponse>(
            TRequest request,
            ClientInterceptorContext<TRequest, TResponse> context,
            BlockingUnaryCallContinuation<TRequest, TResponse> continuation)
        {
            return base.BlockingUnaryCall(request, WithAuthContext(context), continuation);
        }

        public override AsyncServerStreamingCall<TResponse> AsyncServerStreamingCall<TRequest, TResponse>(
            TRequest request,
            ClientInterceptorContext<TRequest, TResponse> context,
            AsyncServerStreamingCallContinuation<TRequest, TResponse> continuation)
        {
            return base.AsyncServerStreamingCall(request, WithAuthContext(context), continuation);
        }

        public override AsyncClientStreamingCall<TRequest, TResponse> AsyncClientStreamingCall<TRequest, TResponse>(
            ClientInterceptorContext<TRequest, TResponse> context,
            AsyncClientStreamingCallContinuation<TRequest, TResponse> continuation)
        {
            return base.AsyncClientStreamingCall(WithAuthContext(context), continuation);
        }

        public override AsyncDuplexStreamingCall<TRequest, TResponse> AsyncDuplexStreamingCall<TRequest, TResponse>(
            ClientInterceptorContext<TRequest, TResponse> context,
            AsyncDuplexStreamingCallContinuation<TRequest, TResponse> continuation)
        {
            return base.AsyncDuplexStreamingCall(WithAuthContext(context), continuation);
        }

        private ClientInterceptorContext<TRequest, TResponse> WithAuthContext<TRequest, TResponse>(
            ClientInterceptorContext<TRequest, TResponse> context)
            where TRequest : class
            where TResponse : class
        {
            // The interceptor methods are synchronous, so this blocks the calling thread on the
            // provider's task; even the async call shapes wait here for the token.
            string token = _tokenProvider().GetAwaiter().GetResult();

            // The new collection starts with the Authorization entry and existing headers are
            // appended after it, so a caller-supplied Authorization header stays as a second entry
            // rather than being replaced.
            Metadata headers = new Metadata
            {
                new Metadata.Entry("Authorization", "Bearer " + token)
            };

            // Null Headers in the call options is treated as an empty set, so only the token
            // header is sent.
            foreach (Metadata.Entry entry in context.Options.Headers ?? new Metadata())
            {
                headers.Add(entry);
            }

            // Method, host and all other options are kept; only the header collection is swapped.
            return new ClientInterceptorContext<TRequest, TResponse>(context.Method, context.Host, context.Options.WithHeaders(headers));
        }
    }
}
