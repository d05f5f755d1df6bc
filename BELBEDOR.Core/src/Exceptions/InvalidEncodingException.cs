/*
 * Raised for an unsupported encoding, whose name goes into the message.
 */
using System;

namespace BELBEDOR.Core.Exceptions
{
    public class InvalidEncodingException : Exception
    {
        public InvalidEncodingException(string encoding) : base("Encoding " + encoding + " is not supported")
        {}
    }
}
