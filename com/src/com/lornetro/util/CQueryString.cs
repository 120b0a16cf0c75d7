/*
 * Parses a URL query string into a Properties table: the string is split on '&' and each piece is
 * percent-decoded. Text before the first '=' becomes the key and the rest becomes the value.
 * Pieces with no '=' or starting with '=' are dropped, and a later duplicate key replaces an
 * earlier one.
 */
using System;
namespace com.lornetro.util{
	[Serializable]
	public class CQueryString : java.util.Properties{
		private const long serialVersionUID = 3256441400173279030L;
		internal const String EMPTY = "";

		/*! Decode query string can is a form or string only.!*/
		public CQueryString(String aQueryString) : this(){
			setQStrToHtab(aQueryString, (String)null);
		}

		public CQueryString() : base(){
			
		}

		protected CQueryString(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context){
		}

		/// <summary>
		/// aForm is used only when aQueryString is null or empty; the constructor passes null for
		/// it, so nothing is parsed in that case.
		/// </summary>
		private void setQStrToHtab(String aQueryString, String aForm){
			if(aQueryString == null || aQueryString.Length == 0){
				aQueryString = aForm;
			}

			if(aQueryString == null || aQueryString.Length == 0){return;}
			java.util.StringTokenizer qST = new java.util.StringTokenizer(aQueryString, "&");
			while(qST.hasMoreTokens()){
				// Decoding happens before the '=' split, so an encoded %3D also splits the pair;
				// e.g. a%3Db=c gives key a and value b=c.
				String pair = getUrlDecode(qST.nextToken());
				int aPos = pair.IndexOf('=');
				if(aPos > 0){
					String key = pair.Substring(0,aPos);
					String value;
					// For a piece like a=, aPos 1 equals Length-1, so the value becomes EMPTY.
					if(aPos < pair.Length-1){
						value = pair.Substring(aPos+1);
					} else {
						value = EMPTY;
					}
					this.put(key,value);
				}
			}
		}

		private static String getUrlDecode(String aIn){
			java.lang.StringBuilder rtIn = new java.lang.StringBuilder(aIn.Length);
			int charPos = 0;
			int len = aIn.Length;

			while(charPos < len){
				int c = aIn[charPos];
				charPos++;
				if(c == '%'){
					// Expects exactly two hex digits after '%'; a truncated or non-hex escape
					// throws. '+' is not turned into a space.
					// A run of escapes is collected as bytes and read as UTF-8.
					System.IO.MemoryStream bytes = new System.IO.MemoryStream();
					bytes.WriteByte((byte)java.lang.Integer.parseInt(aIn.Substring(charPos, 2),16));
					charPos+=2;
					// Each further escape is consumed three characters at a time, so a multibyte
					// character spread over several escapes is rebuilt whole.
					while(charPos < len && aIn[charPos] == '%'){
						bytes.WriteByte((byte)java.lang.Integer.parseInt(aIn.Substring(charPos+1, 2),16));
						charPos+=3;
					}
					rtIn.append(System.Text.Encoding.UTF8.GetString(bytes.ToArray()));
					continue;
				}
				rtIn.append((char)c);
			}
			return rtIn.toString();
		}

		/// <summary>
		/// Returns null when the key is absent; a present value is cast to String.
		/// </summary>
		public virtual String getValue(String aKey){
			if(containsKey(aKey)){
				return (String) this.get(aKey);
			}
			else{return null;}
		}

	}
}
