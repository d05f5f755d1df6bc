using System;
using System.Collections.Generic;
using System.Linq;

namespace BELBEDOR.Core.Rest.Internal
{
    /// <summary>
    /// Query string parameters in the order added; a name may repeat. ToString escapes names and
    /// values and joins them as "name=value&amp;name=value".
    /// </summary>
    public class HttpQuery
    {
        private readonly List<KeyValuePair<string, string>> _params = new List<KeyValuePair<string, string>>();

        public static HttpQuery From(IDictionary<string, string> parameters)
        {
            var query = new HttpQuery();
            foreach (var entry in parameters)
            {
                query.Add(entry.Key, entry.Value);
            }

            return query;
        }

        public HttpQuery Add(string name, string value)
        {
            _params.Add(new KeyValuePair<string, string>(name, value));
            return this;
        }

        /// <summary>
        /// Drops every earlier value of the name and adds the new one at the end.
        /// </summary>
        public HttpQuery Set(string name, string value)
        {
            _params.RemoveAll(p => p.Key == name);
            return Add(name, value);
        }

        public override string ToString()
        {
            return string.Join("&",
                _params.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? "")));
        }
    }
}
