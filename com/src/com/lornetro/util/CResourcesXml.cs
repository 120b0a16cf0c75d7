/*
 * Resource loader that reads language bundles from XML properties files by giving getBundle a
 * CResourcesControlXml. On a JVM whose vendor name contains "ibm" in any case, it prints a warning
 * and uses the inherited loading instead.
 */
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using System.Runtime.CompilerServices;
namespace com.lornetro.util
{
    public class CResourcesXml : CResources
    {
        public static void im() { }
        [LineNumberTable(new byte[]
        {
            159, 137, 98, 108
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public CResourcesXml(string aId, string aLornetroLang, string aDefLang) : base(aId, aLornetroLang, aDefLang)
        {
        }
        [LineNumberTable(new byte[]
        {
            159, 135, 66, 107
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public CResourcesXml(File aFile, string aLang) : base(aFile, aLang)
        {
        }
        /// <summary>
        /// Any java.vendor containing "IBM" in any case takes the fallback path. If reading the
        /// property throws, the vendor stays null and the XML control is used.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 133, 98, 131, 
            158, 35, 130, 215, 
            107, 102, 235, 69
        }), MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override ResourceBundle loadResourceGetBundle(string aId, Locale aLocale, ClassLoader aClassLoader)
        {
            string property = null;
            try
            {
                property = java.lang.System.getProperty("java.vendor");
            }
            catch (System.Exception)
            {
            }
            if (property != null && property.ToLower().IndexOf("ibm", System.StringComparison.Ordinal) != -1)
            {
                java.lang.System.@out.println("!! IBM JVM IS NOT COMPLIANT WITH XML RESOURCES - NEEDS .PROPERTIES FILES WITH ISO-8859-1 encoding");
                return base.loadResourceGetBundle(aId, aLocale, aClassLoader);
            }
            // A new control is made on each call. It puts the XML format after the class and
            // properties formats, so for the same locale those are still found first.
            return ResourceBundle.getBundle(aId, aLocale, aClassLoader, new CResourcesControlXml());
        }
        [HideFromJava]
        static CResourcesXml() => CResources.ib();
    }
}
