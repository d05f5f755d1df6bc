using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace BELBEDOR.Core
{
    public static class Preconditions
    {
        /// <summary>
        /// Throws ArgumentNullException if arg is null. Else arg is returned.
        /// </summary>
        /// <typeparam name="T">arg type</typeparam>
        /// <exception cref="ArgumentNullException"></exception>
        public static T VarNotNull<T>(T arg, string variableName)
        {
            // For variableName "id" the message reads "id can't be null".
            return CheckNotNull(arg, variableName + " can't be null");
        }

        /// <summary>
        /// Throws ArgumentNullException if arg is null. Else arg is returned.
        /// </summary>
        /// <typeparam name="T">arg type</typeparam>
        /// <exception cref="ArgumentNullException"></exception>
        public static T CheckNotNull<T>(T arg, string message = "Argument can't be null")
        {
            // For non-nullable value types this is never true, so such arguments always pass.
            if (arg == null)
            {
                throw new ArgumentNullException(message);
            }

            return arg;
        }

        /// <summary>
        /// Throws ArgumentException if expression evaluates to false.
        /// </summary>
        /// <exception cref="ArgumentException"></exception>
        public static void CheckArgument(bool expression, string message = null)
        {
            if (!expression)
            {
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// The factory runs only on failure, so building a costly exception adds nothing to the
        /// passing path.
        /// </summary>
        public static void CheckState(bool expression, Func<Exception> exceptionCreator)
        {
            if (!expression)
            {
                throw exceptionCreator();
            }
        }

        /// <summary>
        /// Throws ArgumentException if expression evaluates to false.
        /// </summary>
        /// <exception cref="ArgumentException"></exception>
        public static void CheckState(bool expression, string message)
        {
            if (!expression)
            {
                // Throws ArgumentException despite the name, same as CheckArgument.
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// Throws ArgumentException if obj is not of type T. Else obj is returned as T.
        /// </summary>
        /// <exception cref="ArgumentException"></exception>
        public static T TypeCheck<T>(object obj, string message = "", string name = "")
        {
            // Only the default empty message triggers the generated text; a null obj throws
            // NullReferenceException here.
            if (message == "")
            {
                // A string obj checked against int gives "Type System.String must match Type
                // System.Int32".
                message = $"Type {obj.GetType()} must match Type {typeof(T)}";
                if (name != "")
                {
                    message += " of $" + name;
                }
            }
            CheckArgument(obj is T, message);
            // Reached only after the type test passes, so the cast cannot fail except when obj is
            // null and T is a value type.
            return (T) obj;
        }

        public static async Task<HttpResponseMessage> CheckResponseIsSuccess(HttpResponseMessage response)
        {
            if (response.IsSuccessStatusCode)
            {
                return response;
            }
            // The body is read before throwing so the server's error text appears in the message.
            string message = await response.Content.ReadAsStringAsync();
            throw new ArgumentException(
                $"Invalid status code {response.StatusCode} for url={response.RequestMessage?.RequestUri}; message={message}");
        }
    }
}
