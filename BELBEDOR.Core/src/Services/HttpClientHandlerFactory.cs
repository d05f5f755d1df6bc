using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;

namespace BELBEDOR.Core.Services
{
    public static class HttpClientHandlerFactory
    {
        /// <summary>
        /// Creates a new <see cref="HttpClientHandler"/> that verifies a server
        /// certificate including specified additional certificates in a chain.
        /// In some environments, servers might send incomplete chains; provided certificates will be used as an extra store.
        /// </summary>
        /// <param name="certChain">A list of X.509 certificates in plain text.</param>
        /// <returns>A <c>HttpClientHandler</c>.</returns>
        public static HttpClientHandler Create(params string[] certChain) =>
            Create(certChain
                .Select(ConvertToCertificate)
                .ToArray()
            );

        /// <summary>
        /// Creates a new <see cref="HttpClientHandler"/> that verifies a server
        /// certificate including specified additional certificates in a chain.
        /// In some environments, servers might send incomplete chains; provided certificates will be used as an extra store.
        /// </summary>
        /// <param name="certChain">A list of X.509 certificates in plain text.</param>
        /// <returns>A <c>HttpClientHandler</c>.</returns>
        public static HttpClientHandler Create(ICollection<string> certChain) =>
            certChain != null
                ? Create(certChain
                    .Select(ConvertToCertificate)
                    .ToArray()
                )
                : new HttpClientHandler();

        /// <summary>
        /// Creates a new <see cref="HttpClientHandler"/> that verifies a server
        /// certificate including specified additional certificates in a chain.
        /// In some environments, servers might send incomplete chains; provided certificates will be used as an extra store.
        /// </summary>
        /// <param name="certs">A list of X.509 certificates.</param>
        /// <returns>A <c>HttpClientHandler</c>.</returns>

        public static HttpClientHandler Create(params X509Certificate2[] certs)
        {
            // Each call returns a new handler, so callers own it and must dispose it.
            var handler = new HttpClientHandler();
            // An empty list leaves the handler on default platform validation with no callback.
            if (certs.Length == 0)
            {
                return handler;
            }

            // The callback runs only for certificates the platform check already let through or
            // flagged; it widens trust, never narrows it.
            handler.ServerCertificateCustomValidationCallback = (_, certificate, chain, sslPolicyErrors) =>
            {
                // A certificate the platform already accepts passes without the supplied
                // certificates being consulted.
                if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
                {
                    return true;
                }

                if ((sslPolicyErrors & System.Net.Security.SslPolicyErrors.RemoteCertificateNameMismatch) != 0)
                {
                    return false;
                }

                if (certificate == null)
                {
                    return false;
                }

                if (chain == null)
                {
                    return false;
                }

                // Revocation is not checked and an unknown root is allowed, so a chain ending in a
                // supplied self-signed root can build.
                chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                chain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority;
                foreach (var c in certs)
                {
                    // The supplied certificates fill in links the server left out of its chain.
                    chain.ChainPolicy.ExtraStore.Add(c);
                }

                // A chain that still fails to build, even with the extra store, is rejected.
                if (!chain.Build(new X509Certificate2(certificate)))
                {
                    return false;
                }

                // Because unknown roots are allowed, a built chain alone is not enough; one of its
                // elements must equal a supplied certificate.
                var chainElementEnumerator = chain.ChainElements.GetEnumerator();
                while (chainElementEnumerator.MoveNext())
                {
                    var element = chainElementEnumerator.Current;

                    if (certs.Any((c) => element.Certificate.Equals(c)))
                    {
                        return true;
                    }
                }

                // A chain that builds without touching any supplied certificate is rejected.
                return false;
            };

            return handler;
        }

        /// <summary>
        /// Convert a certificate text to X509.
        /// </summary>
        /// <param name="certTxt">Certificate in plain text.</param>
        /// <returns>An X509 Certificate 2.</returns>
        public static X509Certificate2 ConvertToCertificate(string certTxt) =>
            new X509Certificate2(
                Convert.FromBase64String(
                    certTxt
                        .Replace("-----BEGIN CERTIFICATE-----", "")
                        .Replace("-----END CERTIFICATE-----", "")
                        .Replace("\r", "")
                        .Replace("\n", "")
                )
            );
    }
}
