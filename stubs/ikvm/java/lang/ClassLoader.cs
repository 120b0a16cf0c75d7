// Stand-in for java.lang.ClassLoader: classes are the loaded .NET types, and resources are the
// manifest resources of an assembly or files under its folder (then the application folder).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;

namespace java.lang
{
	public class ClassLoader : Object
	{
		private static readonly ConcurrentDictionary<Assembly, ClassLoader> loaders = new ConcurrentDictionary<Assembly, ClassLoader>();
		private static ClassLoader system;

		private readonly ClassLoader parent;
		private readonly Assembly assembly;

		protected ClassLoader()
			: this(getSystemClassLoader())
		{
		}

		protected ClassLoader(ClassLoader parent)
		{
			this.parent = parent;
		}

		private ClassLoader(Assembly assembly, ClassLoader parent)
		{
			this.assembly = assembly;
			this.parent = parent;
		}

		internal static ClassLoader ForAssembly(Assembly a)
		{
			return loaders.GetOrAdd(a, x => new ClassLoader(x, getSystemClassLoader()));
		}

		public static ClassLoader getSystemClassLoader()
		{
			if (system == null)
			{
				// The system loader has no parent here, unlike Java, where its parent is the
				// platform (earlier, extension) class loader.
				system = new ClassLoader(Assembly.GetEntryAssembly() ?? typeof(ClassLoader).Assembly, null);
			}
			return system;
		}

		public ClassLoader getParent() => parent;

		public virtual Class loadClass(string name)
		{
			return loadClass(name, false);
		}

		protected internal virtual Class loadClass(string name, bool resolve)
		{
			if (parent != null)
			{
				try
				{
					return parent.loadClass(name, resolve);
				}
				catch (ClassNotFoundException)
				{
				}
			}
			return findClass(name);
		}

		/// <summary>
		/// Looks up any loaded .NET type by name, unlike Java, whose default findClass always
		/// throws ClassNotFoundException.
		/// </summary>
		protected internal virtual Class findClass(string name)
		{
			Type t = Class.Find(name);
			if (t == null)
			{
				throw new ClassNotFoundException(name);
			}
			return Class.forType(t);
		}

		protected Class findLoadedClass(string name)
		{
			Type t = Class.Find(name);
			return t == null ? null : Class.forType(t);
		}

		public virtual java.net.URL getResource(string name)
		{
			java.net.URL url = parent?.getResource(name);
			return url ?? findResource(name);
		}

		/// <summary>
		/// Yields at most one URL, the one getResource finds, unlike Java, which gathers matches
		/// from every loader up the parent chain.
		/// </summary>
		public virtual java.util.Enumeration getResources(string name)
		{
			java.util.Vector v = new java.util.Vector();
			java.net.URL url = getResource(name);
			if (url != null)
			{
				v.add(url);
			}
			return v.elements();
		}

		protected virtual java.net.URL findResource(string name)
		{
			string path = FindFile(name);
			return path == null ? null : new java.net.URL(new Uri(path).AbsoluteUri);
		}

		/// <summary>
		/// Manifest resources are tried before getResource, and any exception while opening gives
		/// null; Java gives null only on I/O errors.
		/// </summary>
		public virtual java.io.InputStream getResourceAsStream(string name)
		{
			Stream s = OpenManifestResource(name);
			if (s != null)
			{
				return new ikvm.io.InputStreamWrapper(s);
			}
			java.net.URL url = getResource(name);
			try
			{
				return url?.openStream();
			}
			catch (global::System.Exception)
			{
				return null;
			}
		}

		public static java.net.URL getSystemResource(string name) => getSystemClassLoader().getResource(name);

		public static java.io.InputStream getSystemResourceAsStream(string name) => getSystemClassLoader().getResourceAsStream(name);

		private Stream OpenManifestResource(string name)
		{
			for (ClassLoader l = this; l != null; l = l.parent)
			{
				if (l.assembly == null)
				{
					continue;
				}
				string dotted = name.Replace('/', '.');
				foreach (string res in l.assembly.GetManifestResourceNames())
				{
					if (res == dotted || res.EndsWith("." + dotted, StringComparison.Ordinal))
					{
						return l.assembly.GetManifestResourceStream(res);
					}
				}
			}
			return null;
		}

		private string FindFile(string name)
		{
			string rel = name.Replace('/', Path.DirectorySeparatorChar);
			string[] roots =
			{
				assembly == null || string.IsNullOrEmpty(assembly.Location) ? null : Path.GetDirectoryName(assembly.Location),
				AppDomain.CurrentDomain.BaseDirectory
			};
			foreach (string root in roots)
			{
				if (root == null)
				{
					continue;
				}
				string path = Path.Combine(root, rel);
				if (File.Exists(path))
				{
					return path;
				}
			}
			return null;
		}
	}
}
