/*
 * A string-keyed dictionary of load options, with a constructor that starts it with one entry.
 */
namespace Bismuth.Framework
{
	public class XmlContentLoadParameters : System.Collections.Generic.Dictionary<string, object>
	{
		public XmlContentLoadParameters()
		{
		}

		public XmlContentLoadParameters(string key, object value)
		{
			Add(key, value);
		}
	}
}
