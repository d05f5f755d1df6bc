/*
 * Argument guards that throw on failure; CheckNotNull returns its argument so it can be checked
 * and assigned in one expression.
 */
using System;

namespace Syrerio.Genesys.Connector.PrireVex.Api
{
   public static class Preconditions
   {
      public static T CheckNotNull<T>(T arg, string message = "Argument can't be null")
      {
         if (arg == null)
         {
            // The single-string constructor treats the text as the parameter name.
            throw new ArgumentNullException(message);
         }

         return arg;
      }

      public static void CheckArgument(bool expression, string message = null)
      {
         if (!expression)
         {
            throw new ArgumentException(message);
         }
      }
   }
}
