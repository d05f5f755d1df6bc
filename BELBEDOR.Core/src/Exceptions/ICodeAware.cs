/*
 * A single read-only string Code property for implementers to expose.
 */
using System;

namespace BELBEDOR.Core.Exceptions
{
    public interface ICodeAware
    {
        String Code { get; }
    }
}
