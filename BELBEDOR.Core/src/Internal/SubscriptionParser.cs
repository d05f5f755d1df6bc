/*
 * Splits subscription strings on "::" into a reference pair, with an optional leading old-style
 * name.
 */
using System;

namespace BELBEDOR.Core.Internal
{
    class SubscriptionParser
    {

        public static Reference Parse(string input) {
            if (string.IsNullOrWhiteSpace(input) || Authoritative.Is(input)) {
                return new Reference("authoritative", "authoritative");
            }
        
            // Splits into at most 3 parts, so "a::b::c::d" becomes "a", "b" and "c::d".
            String[] parts = input.Split(new [] {"::"}, 3, StringSplitOptions.None);
            
            switch(parts.Length) {
                // "x::y" gives (x, y); "old::x::y" drops "old" and gives (x, y); input with no
                // separator gives (input, input).
                case 2: return new Reference(parts[0], parts[1]);
                case 3: return new Reference(parts[1], parts[2]);
                default: return new Reference(input, input);
            }
        
        }          
        
        /// <summary>
        /// Returns the leading part only when there are three parts. For example, "old::x::y"
        /// yields "old", while "x::y" and empty input yield "".
        /// </summary>
        public static string ParseOldSubscriptionName(string input) {
            if(string.IsNullOrEmpty(input))
            {
                return "";
            }

            String[] parts = input.Split(new [] {"::"}, 3, StringSplitOptions.None);
            if(parts.Length != 3)
            {
                return "";
            }
            
            return parts[0];
        
        }          
    }
}
