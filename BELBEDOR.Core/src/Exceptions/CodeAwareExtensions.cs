/*
 * Reads an exception's code, giving null when the exception is null or does not implement
 * ICodeAware.
 */
using System;

namespace BELBEDOR.Core.Exceptions
{
    public static class CodeAwareExtensions
    {
        public static string GetCode(this Exception e)
        {
            return (e as ICodeAware)?.Code;
        }    
    }
}
