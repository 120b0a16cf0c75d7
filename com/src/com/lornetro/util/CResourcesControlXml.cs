/*
 * Extends the standard ResourceBundle lookup so a bundle can also come from a Java XML properties
 * file named like "<bundle>.properties.xml". The control lists the default class and properties
 * formats, then the XML one. When getBundle asks for the XML format, newBundle finds the resource
 * through the class loader, opens it and fills a PropertyXMLResourceBundle; on reload it opens the
 * resource with URL caches off, inside a privileged action. Loading goes through propLoadFromXml,
 * which reads the XML and then rewrites every value with decodeSpecChars, so backslash escapes
 * such as \n become real characters.
 */
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.@io;
using java.lang;
using java.net;
using java.security;
using java.util;
using System.Runtime.CompilerServices;
namespace com.lornetro.util
{
    public class CResourcesControlXml : ResourceBundle.Control
    {
        public static void ie() { }
        /// <summary>
        /// Suffix of XML bundle resource names, e.g. "msgs_fr.properties.xml"; with the "java."
        /// prefix it becomes the format name that newBundle checks for.
        /// </summary>
        private const string FORMAT_XML_SUFFIX = "properties.xml";
        private const string FORMAT_XML = "java." + FORMAT_XML_SUFFIX;
        [Modifiers(Modifiers.Static | Modifiers.Private)]
        [Signature("Ljava/util/List<Ljava/lang/String;>;")]
        private static List FORMATS;
        [ModifiersAttribute(Modifiers.Static | Modifiers.Private), SpecialName]
        private static CallerID id;
        /// <summary>
        /// Without reload the URL's own stream is used. With reload the connection is opened inside
        /// a privileged action with caches off, so an edited file is read again rather than served
        /// from a cached copy. The action's run can only throw IOException, so the wrapped cause is
        /// rethrown as that type.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 123, 161, 67, 100, 232, 70, 255, 14, 74, 130 }), MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new string[] { "java.io.IOException" })]
        private InputStream getResourceInputStream(URL resourceURL, bool reload)
        {
            if (!reload)
            {
                return resourceURL.openStream();
            }
            try
            {
                return (InputStream)AccessController.doPrivileged(new CResourcesControlXml.ResourceStreamAction(this, resourceURL), CResourcesControlXml.getCallerID());
            }
            catch (PrivilegedActionException e)
            {
                throw (IOException)e.getCause();
            }
        }
        /// <summary>
        /// Turns backslash escapes into characters: \n, \t and \r become newline, tab and carriage
        /// return, a doubled backslash becomes one backslash, and a backslash before any other
        /// character is kept with that character. Null or empty input gives an empty string.
        /// </summary>
        public static string decodeSpecChars(string aStr)
        {
            StringBuilder stringBuilder = new StringBuilder((aStr != null) ? aStr.Length : 0);
            if (aStr != null && aStr.Length != 0)
            {
                // Counts pending backslashes; it never goes above 2 because a pair is written out
                // at once and the count is reset. Example: three backslashes then n give one
                // backslash followed by a newline.
                int backslashCount = 0;
                int length = aStr.Length;
                int i = 0;
                while (true)
                {
                    while (i < length)
                    {
                        int ch = aStr[i];
                        // 92, 114, 116 and 110 are the character codes of backslash, r, t and n.
                        if (ch == 92)
                        {
                            backslashCount++;
                            if (backslashCount == 2)
                            {
                                stringBuilder.append('\\');
                                backslashCount = 0;
                            }
                        }
                        else
                        {
                            if (backslashCount == 0)
                            {
                                stringBuilder.append((char)ch);
                            }
                            else
                            {
                                if (ch == 114)
                                {
                                    stringBuilder.append(System.Convert.ToChar(13));
                                }
                                else
                                {
                                    if (ch == 116)
                                    {
                                        stringBuilder.append('\t');
                                    }
                                    else
                                    {
                                        if (ch == 110)
                                        {
                                            stringBuilder.append('\n');
                                        }
                                        else
                                        {
                                            // Unknown escape: for example \x stays as the two
                                            // characters \x.
                                            stringBuilder.append('\\').append((char)ch);
                                        }
                                    }
                                }
                                backslashCount = 0;
                            }
                        }
                        i++;
                    }
                    // A lone trailing backslash has nothing after it to escape, so it is written
                    // out as is; "a\" stays "a\".
                    if (backslashCount == 1)
                    {
                        stringBuilder.append('\\');
                    }
                    break;
                }
            }
            return stringBuilder.toString();
        }
        /// <summary>
        /// Builds FORMATS from FORMAT_DEFAULT (class, then properties) plus the XML format. For
        /// each candidate locale, getBundle therefore tries a class bundle and a .properties file
        /// before the XML file.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 133, 135, 113, 
            109, 108
        }), MethodImpl(MethodImplOptions.NoInlining)]
        static CResourcesControlXml()
        {
            ResourceBundle.Control.__n3f1040d18b54b1c2cd1e4b5e();
            ArrayList.__n3f1040d18b54b1c2cd1e4b5e();
            var arrayList = new ArrayList(ResourceBundle.Control.FORMAT_DEFAULT);
            arrayList.add(FORMAT_XML);
            FORMATS = Collections.unmodifiableList(arrayList);
        }
        /// <summary>
        /// Ignores baseName; every bundle family gets the same format list in the same order.
        /// </summary>
        [LineNumberTable(46)]
        public override List getFormats(string baseName)
        {
            return FORMATS;
        }
        [LineNumberTable(new byte[]
        {
            159, 128, 161, 68, 
            110, 110, 106, 110, 
            106, 100, 99, 171, 
            105, 106, 137, 104, 
            36, 3
        }), MethodImpl(MethodImplOptions.NoInlining), IKVM.Attributes.Throws(new string[]
        {
            "java.lang.IllegalAccessException",

            "java.lang.InstantiationException",

            "java.io.IOException"
        })]
        public override ResourceBundle newBundle(string baseName, Locale locale, string format, ClassLoader loader, bool reload)
        {
            ResourceBundle resourceBundle;
            // Only the XML format is handled here; class and properties formats go to the base
            // control unchanged.
            if (!FORMAT_XML.Equals(format))
            {
                resourceBundle = base.newBundle(baseName, locale, format, loader, reload);
            }
            else
            {
                // Example: base name "msgs" with locale fr_FR gives bundle name "msgs_fr_FR" and
                // resource "msgs_fr_FR.properties.xml".
                string bundleName = toBundleName(baseName, locale);
                string resourceName = base.toResourceName(bundleName, "properties.xml");
                URL resource = loader.getResource(resourceName);
                // Returning null when the class loader has no such resource lets getBundle move on
                // to the next candidate locale or format.
                if (resource == null)
                {
                    resourceBundle = null;
                }
                else
                {
                    // The stream is opened before the try, so a failed open leaves nothing to
                    // close; once it is open, the finally closes it even when parsing throws.
                    InputStream resourceInputStream = this.getResourceInputStream(resource, reload);
                    try
                    {
                        CResourcesControlXml.PropertyXMLResourceBundle xmlBundle = new CResourcesControlXml.PropertyXMLResourceBundle(locale);
                        xmlBundle.load(resourceInputStream);
                        resourceBundle = xmlBundle;
                    }
                    finally
                    {
                        resourceInputStream.close();
                    }
                }
            }
            return resourceBundle;
        }
        /// <summary>
        /// Loads Java XML properties into the given object, then decodes escapes in every value;
        /// keys are left as read. If either argument is null, nothing is read and aProperties is
        /// returned as given, which may be null.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 103, 130, 103, 
            99, 104, 149, 109, 
            127, 4, 99
        }), MethodImpl(MethodImplOptions.NoInlining), IKVM.Attributes.Throws(new string[]
        {
            "java.io.IOException",

            "java.util.InvalidPropertiesFormatException"
        })]
        public static Properties propLoadFromXml(Properties aProperties, InputStream aStream)
        {
            Properties result;
            if (aProperties == null || aStream == null)
            {
                result = aProperties;
            }
            else
            {
                aProperties.loadFromXML(aStream);
                Iterator it = aProperties.entrySet().iterator();
                while (it.hasNext())
                {
                    Map.Entry item = (Map.Entry) it.next();
                    // Replaces the value of a key that is already present with its decoded form,
                    // so no new keys are added.
                    aProperties.put((string) item.getKey(), CResourcesControlXml.decodeSpecChars((string) item.getValue()));
                }
                result = aProperties;
            }
            return result;
        }
        /// <summary>
        /// Creates the shared id on the first call; later calls return the same object.
        /// </summary>
        internal static CallerID getCallerID()
        {
            if (id == null) id = new CResourcesControlXml.LocalCallerID();
            return id;
        }
        /// <summary>
        /// Privileged action used only on reload; it opens the resource through a URLConnection
        /// with caching disabled.
        /// </summary>
        [SpecialName, EnclosingMethod(null, "getResourceInputStream", "(Ljava.net.URL;Z)Ljava.io.InputStream;"), Signature("Ljava/lang/Object;Ljava/security/PrivilegedExceptionAction<Ljava/io/InputStream;>;")]
        internal class ResourceStreamAction : Object, PrivilegedExceptionAction
        {
            [ModifiersAttribute(Modifiers.Final | Modifiers.Synthetic)]
            internal URL resourceURL;
            [ModifiersAttribute(Modifiers.Final | Modifiers.Synthetic)]
            internal CResourcesControlXml outer;
            [LineNumberTable(new byte[]
            {
                159, 120, 130, 109, 
                104
            }), MethodImpl(MethodImplOptions.NoInlining), IKVM.Attributes.Throws(new string[]
            {
                "java.io.IOException"
            })]
            public virtual InputStream run()
            {
                URLConnection uRLConnection = this.resourceURL.openConnection();
                // With caches off the connection fetches current content instead of a previously
                // cached copy, which is what a reload needs.
                uRLConnection.setUseCaches(false);
                return uRLConnection.getInputStream();
            }
            [LineNumberTable(87), MethodImpl(MethodImplOptions.NoInlining)]
            internal ResourceStreamAction(CResourcesControlXml outer, URL url)
            {
                this.outer = outer;
                resourceURL = url;
            }
            /// <summary>
            /// Untyped interface entry point that doPrivileged calls; it forwards to the typed run.
            /// </summary>
            object PrivilegedExceptionAction.run()
            {
                return this.run();
            }
        }
        /// <summary>
        /// Bundle backed by its own Properties table. The constructor leaves the table empty, so
        /// lookups find nothing until load has filled it.
        /// </summary>
        public class PropertyXMLResourceBundle : ResourceBundle
        {
            public static void ij() { }
            [Modifiers(Modifiers.Private)]
            private java.util.Properties properties;
            [Modifiers(Modifiers.Private)]
            private Locale pLocale;
            [LineNumberTable(new byte[]
            {
                159, 113, 66, 233, 
                54, 236, 75, 104
            }), MethodImpl(MethodImplOptions.NoInlining)]
            internal PropertyXMLResourceBundle(Locale aLocale)
            {
                this.properties = new java.util.Properties();
                this.pLocale = aLocale;
            }
            [LineNumberTable(new byte[]
            {
                159, 109, 98, 110
            }), MethodImpl(MethodImplOptions.NoInlining), IKVM.Attributes.Throws(new string[]
            {
                "java.io.IOException"
            })]
            public virtual void load(InputStream stream)
            {
                // Fills this bundle's table in place; a null stream leaves it empty.
                CResourcesControlXml.propLoadFromXml(this.properties, stream);
            }
            [LineNumberTable(129)]
            public override Locale getLocale()
            {
                // Returns the locale passed to the constructor, which is the candidate locale
                // newBundle was called with.
                return this.pLocale;
            }
            [LineNumberTable(137), MethodImpl(MethodImplOptions.NoInlining)]
            protected internal override object handleGetObject(string key)
            {
                // Returns null for an unknown key, which lets ResourceBundle fall back to the
                // parent bundle; stored values are already decoded.
                return this.properties.getProperty(key);
            }
            [LineNumberTable(new byte[]
            {
                159, 107, 98, 109
            }), MethodImpl(MethodImplOptions.NoInlining), Signature("()Ljava/util/Enumeration<Ljava/lang/String;>;")]
            public override Enumeration getKeys()
            {
                // Enumerates only the keys held in this bundle's own Properties.
                Enumeration keys = this.properties.keys();
                return new CResourcesControlXml.PropertyXMLResourceBundle.KeyEnumeration(this, keys);
            }
            [SpecialName, EnclosingMethod(null, "getKeys", "()Ljava.util.Enumeration;"), Signature("Ljava/lang/Object;Ljava/util/Enumeration<Ljava/lang/String;>;")]
            internal class KeyEnumeration : Object, Enumeration
            {
                [ModifiersAttribute(Modifiers.Final | Modifiers.Synthetic)]
                internal Enumeration keys;
                [ModifiersAttribute(Modifiers.Final | Modifiers.Synthetic)]
                internal CResourcesControlXml.PropertyXMLResourceBundle outer;
                [LineNumberTable(148), MethodImpl(MethodImplOptions.NoInlining)]
                public virtual string nextElement()
                {
                    return (string)this.keys.nextElement();
                }
                [LineNumberTable(142), MethodImpl(MethodImplOptions.NoInlining)]
                internal KeyEnumeration(CResourcesControlXml.PropertyXMLResourceBundle outer, Enumeration keys)
                {
                    this.outer = outer;
                    this.keys = keys;
                }
                [LineNumberTable(144), MethodImpl(MethodImplOptions.NoInlining)]
                public virtual bool hasMoreElements()
                {
                    return this.keys.hasMoreElements();
                }
                /// <summary>
                /// Untyped interface member that forwards to the typed nextElement.
                /// </summary>
                object Enumeration.nextElement()
                {
                    return this.nextElement();
                }
            }
        }
        /// <summary>
        /// CallerID subclass with no members of its own; getCallerID keeps a single instance of it.
        /// </summary>
        [ModifiersAttribute(Modifiers.Final | Modifiers.Synthetic | Modifiers.Super)]
        private sealed class LocalCallerID : CallerID
        {
            internal LocalCallerID()
            {
            }
        }
    }
}
