// Stand-in for java.util.ResourceBundle, ResourceBundle.Control and PropertyResourceBundle of the Java
// class library: locale-specific bundles looked up from most to least specific locale through a class
// loader (.properties resources, or ResourceBundle subclasses found among the loaded .NET types).
using System.Collections.Generic;

namespace java.util
{
	public abstract class ResourceBundle : java.lang.Object
	{
		private static readonly Dictionary<string, ResourceBundle> cache = new Dictionary<string, ResourceBundle>();

		protected internal ResourceBundle parent;
		private Locale locale;

		public ResourceBundle()
		{
		}

		protected internal abstract object handleGetObject(string key);

		public abstract Enumeration getKeys();

		public virtual Locale getLocale()
		{
			return locale;
		}

		protected internal virtual void setParent(ResourceBundle parent)
		{
			this.parent = parent;
		}

		public string getString(string key)
		{
			return (string)getObject(key);
		}

		public object getObject(string key)
		{
			if (key == null)
				throw new java.lang.NullPointerException();
			for (ResourceBundle rb = this; rb != null; rb = rb.parent)
			{
				object o = rb.handleGetObject(key);
				if (o != null)
					return o;
			}
			throw new MissingResourceException("Can't find resource for bundle " + GetType().FullName + ", key " + key, GetType().FullName, key);
		}

		// The keys of this bundle and of its parents.
		public virtual Set keySet()
		{
			HashSet keys = new HashSet();
			for (ResourceBundle rb = this; rb != null; rb = rb.parent)
			{
				Enumeration e = rb.getKeys();
				while (e.hasMoreElements())
					keys.add(e.nextElement());
			}
			return keys;
		}

		public virtual bool containsKey(string key)
		{
			for (ResourceBundle rb = this; rb != null; rb = rb.parent)
				if (rb.handleGetObject(key) != null)
					return true;
			return false;
		}

		public static ResourceBundle getBundle(string baseName, ikvm.@internal.CallerID callerID)
		{
			return getBundle(baseName, Locale.getDefault(), callerID.getCallerClassLoader(), Control.Default);
		}

		public static ResourceBundle getBundle(string baseName, Locale locale, ikvm.@internal.CallerID callerID)
		{
			return getBundle(baseName, locale, callerID.getCallerClassLoader(), Control.Default);
		}

		public static ResourceBundle getBundle(string baseName, Locale locale, java.lang.ClassLoader loader)
		{
			return getBundle(baseName, locale, loader, Control.Default);
		}

		public static ResourceBundle getBundle(string baseName, Locale targetLocale, java.lang.ClassLoader loader, Control control)
		{
			if (baseName == null || targetLocale == null || loader == null || control == null)
				throw new java.lang.NullPointerException();
			string cacheKey = baseName + "\u0000" + targetLocale + "\u0000" + System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(loader) + "\u0000" + control.GetType().FullName;
			lock (cache)
			{
				ResourceBundle cached;
				if (cache.TryGetValue(cacheKey, out cached))
					return cached;
			}
			ResourceBundle bundle = loadChain(baseName, control.getCandidateLocales(baseName, targetLocale), loader, control);
			// Only the root bundle found: the fallback (default) locale is tried before settling for it.
			if (bundle == null || (bundle.locale.equals(Locale.ROOT) && !targetLocale.equals(Locale.ROOT)))
			{
				Locale fallback = control.getFallbackLocale(baseName, targetLocale);
				ResourceBundle other = fallback == null ? null : loadChain(baseName, control.getCandidateLocales(baseName, fallback), loader, control);
				if (other != null && (bundle == null || !other.locale.equals(Locale.ROOT)))
					bundle = other;
			}
			if (bundle == null)
				throw new MissingResourceException("Can't find bundle for base name " + baseName + ", locale " + targetLocale, baseName + "_" + targetLocale, "");
			lock (cache)
				cache[cacheKey] = bundle;
			return bundle;
		}

		// Loads each candidate locale's bundle and links them child to parent; returns the most specific.
		private static ResourceBundle loadChain(string baseName, List candidates, java.lang.ClassLoader loader, Control control)
		{
			ResourceBundle first = null, last = null;
			for (int i = 0; i < candidates.size(); i++)
			{
				Locale loc = (Locale)candidates.get(i);
				ResourceBundle b = null;
				List formats = control.getFormats(baseName);
				for (int f = 0; f < formats.size() && b == null; f++)
					b = control.newBundle(baseName, loc, (string)formats.get(f), loader, false);
				if (b == null)
					continue;
				if (b.locale == null)
					b.locale = loc;
				if (last != null)
					last.setParent(b);
				else
					first = b;
				last = b;
			}
			return first;
		}

		public class Control : java.lang.Object
		{
			public static readonly List FORMAT_DEFAULT = Collections.unmodifiableList(listOf("java.class", "java.properties"));
			public static readonly List FORMAT_CLASS = Collections.unmodifiableList(listOf("java.class"));
			public static readonly List FORMAT_PROPERTIES = Collections.unmodifiableList(listOf("java.properties"));

			internal static readonly Control Default = new Control();

			// Class initialisation hook IKVM calls from subclasses' static constructors.
			public static void __n3f1040d18b54b1c2cd1e4b5e()
			{
			}

			private static ArrayList listOf(params string[] items)
			{
				ArrayList l = new ArrayList();
				foreach (string s in items)
					l.add(s);
				return l;
			}

			protected Control()
			{
			}

			public virtual List getFormats(string baseName)
			{
				if (baseName == null)
					throw new java.lang.NullPointerException();
				return FORMAT_DEFAULT;
			}

			// lang_COUNTRY_variant, lang_COUNTRY, lang, then the root locale.
			public virtual List getCandidateLocales(string baseName, Locale locale)
			{
				ArrayList l = new ArrayList();
				string lang = locale.getLanguage(), country = locale.getCountry(), variant = locale.getVariant();
				if (variant.Length != 0)
					l.add(locale);
				if (country.Length != 0)
					l.add(new Locale(lang, country));
				if (lang.Length != 0)
					l.add(new Locale(lang));
				l.add(Locale.ROOT);
				return l;
			}

			public virtual Locale getFallbackLocale(string baseName, Locale locale)
			{
				Locale def = Locale.getDefault();
				return locale.equals(def) ? null : def;
			}

			public virtual ResourceBundle newBundle(string baseName, Locale locale, string format, java.lang.ClassLoader loader, bool reload)
			{
				string bundleName = toBundleName(baseName, locale);
				if (format == "java.class")
				{
					// Unlike Java, which loads the class through the given loader and throws
					// ClassCastException when it is not a ResourceBundle, this ignores the loader
					// and searches every assembly loaded in the current AppDomain by type name. It
					// skips types that are not concrete bundles. It also lets Activator call a
					// non-public constructor, where Java needs an accessible one.
					foreach (System.Reflection.Assembly asm in System.AppDomain.CurrentDomain.GetAssemblies())
					{
						System.Type t = asm.GetType(bundleName, false);
						if (t != null && typeof(ResourceBundle).IsAssignableFrom(t) && !t.IsAbstract)
							return (ResourceBundle)System.Activator.CreateInstance(t, true);
					}
					return null;
				}
				if (format == "java.properties")
				{
					java.io.InputStream stream = loader.getResourceAsStream(toResourceName(bundleName, "properties"));
					if (stream == null)
						return null;
					try
					{
						return new PropertyResourceBundle(stream);
					}
					finally
					{
						stream.close();
					}
				}
				throw new java.lang.IllegalArgumentException("unknown format: " + format);
			}

			/// <summary>
			/// The locale's script is left out of the name, unlike Java, which puts it between
			/// language and country.
			/// </summary>
			public virtual string toBundleName(string baseName, Locale locale)
			{
				string lang = locale.getLanguage(), country = locale.getCountry(), variant = locale.getVariant();
				if (lang.Length == 0 && country.Length == 0 && variant.Length == 0)
					return baseName;
				if (variant.Length != 0)
					return baseName + "_" + lang + "_" + country + "_" + variant;
				if (country.Length != 0)
					return baseName + "_" + lang + "_" + country;
				return baseName + "_" + lang;
			}

			public string toResourceName(string bundleName, string suffix)
			{
				return bundleName.Replace('.', '/') + "." + suffix;
			}
		}
	}

	public class PropertyResourceBundle : ResourceBundle
	{
		private readonly Properties lookup = new Properties();

		public PropertyResourceBundle(java.io.InputStream stream)
		{
			lookup.load(stream);
		}

		public PropertyResourceBundle(java.io.Reader reader)
		{
			lookup.load(reader);
		}

		protected internal override object handleGetObject(string key)
		{
			if (key == null)
				throw new java.lang.NullPointerException();
			return lookup.get(key);
		}

		// This bundle's keys and its parents'.
		public override Enumeration getKeys()
		{
			HashSet keys = new HashSet();
			for (ResourceBundle rb = this; rb != null; rb = rb.parent)
			{
				Enumeration e = rb == this ? lookup.keys() : rb.getKeys();
				while (e.hasMoreElements())
					keys.add(e.nextElement());
			}
			return new SnapshotIterator(keys.toArray(), null);
		}
	}
}
