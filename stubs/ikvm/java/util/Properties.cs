// Stand-in for java.util.Properties of the Java class library: string pairs read from the .properties
// text format and the properties XML format (System.Xml), with an optional defaults table.
using System.Runtime.Serialization;
using System.Text;

namespace java.util
{
	public class Properties : Hashtable
	{
		protected internal Properties defaults;

		// Class initialisation hook IKVM calls from subclasses' static constructors.
		public static void __n3f1040d18b54b1c2cd1e4b5e()
		{
		}

		public Properties()
		{
		}

		public Properties(Properties defaults)
		{
			this.defaults = defaults;
		}

		protected Properties(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public virtual object setProperty(string key, string value)
		{
			return put(key, value);
		}

		public virtual string getProperty(string key)
		{
			object v = base.get(key);
			string s = v as string;
			return s == null && defaults != null ? defaults.getProperty(key) : s;
		}

		public virtual string getProperty(string key, string defaultValue)
		{
			string v = getProperty(key);
			return v == null ? defaultValue : v;
		}

		public virtual Enumeration propertyNames()
		{
			Hashtable all = new Hashtable();
			collectNames(all);
			return all.keys();
		}

		private void collectNames(Hashtable all)
		{
			if (defaults != null)
				defaults.collectNames(all);
			Enumeration e = keys();
			while (e.hasMoreElements())
			{
				object k = e.nextElement();
				all.put(k, get(k));
			}
		}

		public virtual void load(java.io.InputStream inStream)
		{
			// The .properties byte format is ISO 8859-1.
			StringBuilder sb = new StringBuilder();
			int b;
			while ((b = inStream.read()) != -1)
				sb.Append((char)(b & 0xFF));
			parse(sb.ToString());
		}

		public virtual void load(java.io.Reader reader)
		{
			StringBuilder sb = new StringBuilder();
			int c;
			while ((c = reader.read()) != -1)
				sb.Append((char)c);
			parse(sb.ToString());
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void parse(string text)
		{
			int pos = 0;
			int len = text.Length;
			while (pos < len)
			{
				// One logical line: backslash at end of line joins the next one, minus its leading blanks.
				StringBuilder line = new StringBuilder();
				bool start = true;
				while (pos < len)
				{
					char c = text[pos];
					if (start && (c == ' ' || c == '\t' || c == '\f'))
					{
						pos++;
						continue;
					}
					start = false;
					if (c == '\r' || c == '\n')
					{
						pos++;
						if (c == '\r' && pos < len && text[pos] == '\n')
							pos++;
						int slashes = 0;
						for (int i = line.Length - 1; i >= 0 && line[i] == '\\'; i--)
							slashes++;
						if (slashes % 2 == 1 && !isComment(line))
						{
							line.Length--;
							start = true;
							continue;
						}
						break;
					}
					line.Append(c);
					pos++;
				}
				if (line.Length == 0 || isComment(line))
					continue;
				string l = line.ToString();
				int k = 0;
				StringBuilder key = new StringBuilder();
				while (k < l.Length)
				{
					char c = l[k];
					if (c == '\\' && k + 1 < l.Length)
					{
						key.Append('\\').Append(l[k + 1]);
						k += 2;
						continue;
					}
					if (c == '=' || c == ':' || c == ' ' || c == '\t' || c == '\f')
						break;
					key.Append(c);
					k++;
				}
				while (k < l.Length && (l[k] == ' ' || l[k] == '\t' || l[k] == '\f'))
					k++;
				if (k < l.Length && (l[k] == '=' || l[k] == ':'))
					k++;
				while (k < l.Length && (l[k] == ' ' || l[k] == '\t' || l[k] == '\f'))
					k++;
				put(unescape(key.ToString()), unescape(l.Substring(k)));
			}
		}

		private static bool isComment(StringBuilder line)
		{
			return line.Length > 0 && (line[0] == '#' || line[0] == '!');
		}

		private static string unescape(string s)
		{
			if (s.IndexOf('\\') < 0)
				return s;
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c != '\\' || i + 1 >= s.Length)
				{
					sb.Append(c);
					continue;
				}
				c = s[++i];
				switch (c)
				{
					case 't': sb.Append('\t'); break;
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 'f': sb.Append('\f'); break;
					case 'u':
						if (i + 4 >= s.Length)
							throw new java.lang.IllegalArgumentException("Malformed \\uxxxx encoding.");
						// A backslash-u escape whose four characters are not hex digits makes
						// Convert.ToInt32 throw System.FormatException here, unlike Java, which
						// throws IllegalArgumentException with the malformed-encoding message.
						sb.Append((char)System.Convert.ToInt32(s.Substring(i + 1, 4), 16));
						i += 4;
						break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}

		// Reads the properties XML format: <properties><entry key="...">value</entry>...</properties>.
		public virtual void loadFromXML(java.io.InputStream @in)
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			int b;
			while ((b = @in.read()) != -1)
				ms.WriteByte((byte)b);
			@in.close();
			ms.Position = 0;
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.XmlResolver = null;
			try
			{
				System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Ignore, XmlResolver = null };
				using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(ms, settings))
					doc.Load(reader);
			}
			catch (System.Xml.XmlException e)
			{
				throw new InvalidPropertiesFormatException(e.Message);
			}
			if (doc.DocumentElement == null || doc.DocumentElement.Name != "properties")
				throw new InvalidPropertiesFormatException("Root element is not <properties>");
			// Unlike Java, which checks the document against the properties DTD and rejects
			// elements the DTD does not define, this stub ignores the DOCTYPE and skips any child
			// other than entry, such as comment or an unknown element. It rejects only a wrong
			// root or an entry without a key.
			foreach (System.Xml.XmlNode n in doc.DocumentElement.ChildNodes)
			{
				System.Xml.XmlElement entry = n as System.Xml.XmlElement;
				if (entry != null && entry.Name == "entry")
				{
					if (!entry.HasAttribute("key"))
						throw new InvalidPropertiesFormatException("<entry> without key");
					put(entry.GetAttribute("key"), entry.InnerText);
				}
			}
		}
	}
}
