// ConvenientLib: the maker's general helper library. Builds URL query strings.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ConvenientLib.URIs
{
    public class URIParameterCollection
    {
        private readonly List<KeyValuePair<string, string>> _items = new List<KeyValuePair<string, string>>();

        public void Add(string name, string value) => _items.Add(new KeyValuePair<string, string>(name, value));

        /// <summary>name=value pairs joined with '&amp;', each part URL-encoded (UTF-8); null values become empty.</summary>
        public string GetParameterString() =>
            string.Join("&", _items.Select(p => Uri.EscapeDataString(p.Key ?? "") + "=" + Uri.EscapeDataString(p.Value ?? "")));
    }
}
