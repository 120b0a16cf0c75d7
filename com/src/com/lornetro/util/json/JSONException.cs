using System;

namespace com.lornetro.util.json
{
	/// <summary>
	/// Thrown on JSON text that can't be read and on a value that is missing or of the wrong kind.
	/// </summary>
	[Serializable]
	public class JSONException : java.lang.RuntimeException
	{
		public JSONException(string aMessage)
			: base(aMessage)
		{
		}
	}
}
