/*
 * Holds the request cookies of a wrapped System.Web request in a plain dictionary that ASP.NET
 * Core code can read through IRequestCookieCollection.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;

namespace MiroLin.Web.HttpContextStandart
{
	public class NextCookieCollection : IRequestCookieCollection
	{
		readonly IDictionary<string, string> _cookies = new Dictionary<string, string>();

		/// <summary>
		/// Dictionary.Add throws on a duplicate name, which is why callers check ContainsKey before
		/// adding.
		/// </summary>
		public void Add(KeyValuePair<string, string> kvp)
		{
			_cookies.Add(kvp);
		}

		public string this[string key]
		{
			get
			{
				string value;
				// An unknown name yields an empty string, not null.
				if (!_cookies.TryGetValue(key, out value))
					return string.Empty;
				return value;
			}
		}

		public int Count => _cookies.Count;

		public ICollection<string> Keys => _cookies.Keys;

		public bool ContainsKey(string key)
		{
			return _cookies.ContainsKey(key);
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return _cookies.GetEnumerator();
		}

		public bool TryGetValue(string key, out string value)
		{
			return _cookies.TryGetValue(key, out value);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
