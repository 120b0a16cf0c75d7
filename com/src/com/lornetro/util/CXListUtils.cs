/*
 * Helpers that move data between collections, strings, java.util.Properties and DOM elements. The
 * main path reads a CXFileText line by line into Properties, with the PROP_* codes choosing case
 * conversion for keys and values. The thin overloads only fix those codes or build the file from a
 * path. The other methods join or split collections, dump the system properties, write properties
 * into a DOM node, and diff or merge two Properties. Properties iteration follows Hashtable order,
 * which is unspecified.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;
using org.w3c.dom;

namespace com.lornetro.util
{
    public class CXListUtils : Object
    {
        
        /// <summary>
        /// Case options for keys and values in getPropertiesFromFile; any value other than 1 or 2
        /// leaves text as read, the same as 0.
        /// </summary>
        public const int PROP_UNCHANGE = 0;
        
        public const int PROP_UPPERCASE = 1;
        
        public const int PROP_LOWERCASE = 2;
        
        /// <summary>
        /// Joins each element's toString with aSepLines between them and writes "null" for null
        /// elements. An empty collection gives "", and a null aCol fails at iterator().
        /// </summary>
        [LineNumberTable(new byte[] { 
            159, 91, 130, 108, 104, 137, 105, 105, 104, 100, 143, 110, 99
         })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/Collection<*>;Ljava/lang/String;)Ljava/lang/String;")]
        public static string collectionToString(Collection aCol, string aSepLines)
        {
            StringBuilder stringBuilder = new StringBuilder(2048);
            Iterator iterator = aCol.iterator();
            while (iterator.hasNext())
            {
                if (stringBuilder.length() != 0)
                {
                    stringBuilder.append(aSepLines);
                }
                object element = iterator.next();
                if (element == null)
                {
                    stringBuilder.append("null");
                }
                else
                {
                    stringBuilder.append(Object.instancehelper_toString(element));
                }
            }
            return stringBuilder.toString();
        }
        
        /// <summary>
        /// StringTokenizer treats every character of aSep as a delimiter and drops empty tokens:
        /// "a,,b;c" with ",;" adds "a", "b" and "c". The same collection is returned, and nothing
        /// is added when aCol or aLine is null.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 94, 162, 135, 105, 105, 144 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/Collection<Ljava/lang/String;>;Ljava/lang/String;Ljava/lang/String;)Ljava/util/Collection<Ljava/lang/String;>;")]
        public static Collection loadStrCollection(Collection aCol, string aLine, string aSep)
        {
            if (aCol != null && aLine != null)
            {
                StringTokenizer stringTokenizer = new StringTokenizer(aLine, aSep);
                while (stringTokenizer.hasMoreTokens())
                {
                    aCol.add(stringTokenizer.nextToken());
                }
            }
            return aCol;
        }
        
        [LineNumberTable(45)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.lang.Exception" })]
        public static Properties getPropertiesFromFile(CXFileText aFile)
        {
            return getPropertiesFromFile(aFile, 0, 0);
        }
        
        /// <summary>
        /// Each line is trimmed by strFullTrim, and blank lines and lines starting with '#' are
        /// skipped. The key is what strLeft returns and the value what strRight returns around "=",
        /// each then case-converted by its option. A repeated key keeps the last value, since put
        /// overwrites, and exceptions from opening or reading reach the caller.
        /// </summary>
        [LineNumberTable(new byte[] { 
            159, 127, 98, 103, 103, 104, 135, 104, 188, 109, 198, 133, 138, 133, 168, 
            109, 166, 133, 138, 133, 168, 138, 141, 103
         })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.lang.Exception" })]
        public static Properties getPropertiesFromFile(CXFileText aFile, int aOptionKey, int aOptionValue)
        {
            Properties properties = new Properties();
            aFile.openReadLine();
            for (string line = aFile.readLine(); line != null; line = aFile.readLine())
            {
                // The blank and comment checks run on the trimmed line, not the raw one.
                line = CXStringUtils.strFullTrim(line);
                if (String.instancehelper_length(line) != 0 && !String.instancehelper_startsWith(line, "#"))
                {
                    string key = CXStringUtils.strLeft(line, "=");
                    switch (aOptionKey)
                    {
                        case PROP_UPPERCASE:
                            key = String.instancehelper_toUpperCase(key);
                            break;
                        case PROP_LOWERCASE:
                            key = String.instancehelper_toLowerCase(key);
                            break;
                        default:
                            //does nothing
                            break;
                    }
                    string value = CXStringUtils.strRight(line, "=");
                    switch (aOptionValue)
                    {
                        case PROP_UPPERCASE:
                            value = String.instancehelper_toUpperCase(value);
                            break;
                        case PROP_LOWERCASE:
                            value = String.instancehelper_toLowerCase(value);
                            break;
                        default:
                            //does nothing
                            break;
                    }
                    properties.put(key, value);
                }
            }
            aFile.close();
            return properties;
        }
        
        [LineNumberTable(17)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CXListUtils()
        {
        }
        
        /// <summary>
        /// Gives one "key=value" line ending in a newline per system property, in unspecified
        /// order.
        /// </summary>
        [LineNumberTable(new byte[] { 
            159, 136, 162, 103, 108, 104, 137, 109, 127, 29, 99
         })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Syst_Properties()
        {
            string lines = "";
            Set set = java.lang.System.getProperties().entrySet();
            Iterator iterator = set.iterator();
            while (iterator.hasNext())
            {
                Map.Entry entry = (Map.Entry)iterator.next();
                lines = lines + Object.instancehelper_toString(entry.getKey()) + "=" + Object.instancehelper_toString(entry.getValue()) + "\n";
            }
            return lines;
        }
        
        [LineNumberTable(40)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.lang.Exception" })]
        public static Properties getPropertiesFromFile(string aPath)
        {
            return getPropertiesFromFile(new CXFileText(aPath));
        }
        
        [LineNumberTable(50)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.lang.Exception" })]
        public static Properties getPropertiesFromFileLowCase(CXFileText aFile)
        {
            return getPropertiesFromFile(aFile, 2, 2);
        }
        
        [Throws(new string[] { "java.lang.Exception" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(55)]
        public static Properties getPropertiesFromFileUpperCase(CXFileText aFile)
        {
            return getPropertiesFromFile(aFile, 1, 1);
        }
        
        /// <summary>
        /// Adds one text child to aRoot per entry, named by the key and holding the value, and
        /// skips null or empty keys. A null aProp leaves aRoot unchanged, and keys and values must
        /// be strings because of the casts.
        /// </summary>
        [LineNumberTable(new byte[] { 
            159, 110, 162, 135, 109, 137, 109, 109, 108, 116, 131
         })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Element addPropertiesToDom(Properties aProp, Element aRoot)
        {
            if (aProp != null)
            {
                Iterator iterator = ((Hashtable)aProp).entrySet().iterator();
                while (iterator.hasNext())
                {
                    Map.Entry entry = (Map.Entry)iterator.next();
                    string key = (string)entry.getKey();
                    if (key != null && String.instancehelper_length(key) != 0)
                    {
                        CXDomUtils.appendTextChildElmt(aRoot, key, (string)entry.getValue());
                    }
                }
            }
            return aRoot;
        }
        
        /// <summary>
        /// Returns the entries of aPropB that aPropA lacks or holds with another value; keys found
        /// only in A are not reported. Example: A {x=1, y=2} and B {x=1, y=3, z=4} give {y=3, z=4}.
        /// A null aPropA makes all of B differ, and a null aPropB gives an empty result.
        /// </summary>
        [LineNumberTable(new byte[] { 
            159, 101, 162, 103, 135, 109, 140, 109, 109, 110, 100, 140, 100, 112, 107, 134
         })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Properties diffProperties(Properties aPropA, Properties aPropB)
        {
            Properties properties = new Properties();
            if (aPropB != null)
            {
                Iterator iterator = ((Hashtable)aPropB).entrySet().iterator();
                while (iterator.hasNext())
                {
                    Map.Entry entry = (Map.Entry)iterator.next();
                    string key = (string)entry.getKey();
                    string value = (string)entry.getValue();
                    string valueInA;
                    if (aPropA != null)
                    {
                        valueInA = aPropA.getProperty(key);
                    }
                    else
                    {
                        valueInA = null;
                    }
                    if (valueInA == null || !String.instancehelper_equals(valueInA, value))
                    {
                        properties.put(key, value);
                    }
                }
            }
            return properties;
        }
        
        /// <summary>
        /// aPropA becomes the defaults of the result and B's entries are copied in, so getProperty
        /// returns B's value first and falls back to A. entrySet and size show only B's entries. If
        /// either argument is null, the result is empty with no defaults.
        /// </summary>
        [LineNumberTable(new byte[] { 
            159, 105, 130, 99, 135, 104, 170, 103
         })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Properties addProperties(Properties aPropA, Properties aPropB)
        {
            Properties properties = null;
            if (aPropB != null && aPropA != null)
            {
                properties = new Properties(aPropA);
                ((Hashtable)properties).putAll((Map)aPropB);
            }
            else
            {
                properties = new Properties();
            }
            return properties;
        }
    }
}
