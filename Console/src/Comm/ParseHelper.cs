/*
 * Static helpers that turn text into values: reading an embedded resource as a string, pulling a
 * System.Version out of free-form version text, reducing a string to digits and dots, joining
 * versions with a delimiter, and testing whether a path looks absolute. The methods keep no state
 * and do not depend on each other, so they can be called in any order. The two version parsers
 * return null rather than throwing when the text holds no version that System.Version accepts.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace BeldeLix.Console.Comm
{
    public static class ParseHelper
    {
        static ParseHelper() { }

        /// <summary>
        /// Reads the resource with its line endings left as they are.
        /// </summary>
        public static string ReadResource(Type assemblyType, string name)
        {
            return ReadResource(assemblyType, name, false);
        }

        public static string ReadResource(Type assemblyType, string name, bool convertToUnix)
        {
            Assembly assembly = Assembly.GetAssembly(assemblyType);
            string assemblyResourceName = name;
            // name must be the full manifest resource name as stored in the assembly that defines
            // assemblyType; no namespace prefix is added here.
            using (Stream assemblyStream = assembly.GetManifestResourceStream(assemblyResourceName))
            {
                // A missing resource gives a null stream, which is turned here into an exception
                // naming both the resource and the type.
                if (assemblyStream == null)
                {
                    throw new Exception(String.Format("ReadResource {0} not found, Assembly {1}", name, assemblyType));
                }
                // StreamReader decodes with its default UTF-8 encoding and byte-order-mark
                // detection.
                using (StreamReader r = new StreamReader(assemblyStream))
                {
                    string initialString = r.ReadToEnd();
                    if (convertToUnix)
                    {
                        // Only CRLF pairs change, so "a\r\nb" becomes "a\nb"; a lone CR stays as
                        // it is.
                        initialString = initialString.Replace("\r\n", "\n");
                    }
                    return initialString;
                }
            }

        }

        public static string GetMajorX3Version(string version)
        {
            // Null or empty gives null. Text with no dot, or text that starts with a dot, comes
            // back whole. Otherwise the text before the first dot is returned, so "12.0.31" gives
            // "12".
            if (string.IsNullOrEmpty(version)) return null;
            int firstDotIndex = version.IndexOf(".");
            if (firstDotIndex <= 0) return version;
            return version.Substring(0, firstDotIndex);
        }

        public static Version ExtractVersion(string versionString)
        {
            if (string.IsNullOrEmpty(versionString)) return null;

            // When some space-separated token contains "r.", only the last such token is parsed
            // further.
            if (versionString.Contains("r."))
            {
                foreach (var s in versionString.Split(' '))
                {
                    if (s.Contains("r.")) versionString = s;
                }
            }

            // Every character other than a digit, dot or comma is dropped, so "V 11.0.2" becomes
            // "11.0.2".
            string versionText = Regex.Replace(versionString, @"[^0-9.,]+", string.Empty);
            // Version needs at least two parts, so a bare number gets ".0": "build 7" becomes "7"
            // and then "7.0".
            versionText += !string.IsNullOrEmpty(versionText) && !versionText.Contains(".") ? ".0" : string.Empty;
            
            Version version = null;
            // Text that Version rejects ends as null here, and nothing is traced.
            try
            {
                version = new Version(versionText);
            }
            catch (Exception)
            {
            }

            return version;
        }


        public static Version GetVersionFromString(string strOut, Traces.ITrace traceHelper = null)
        {
            string versionText = string.Empty;
            // strOut must not be null. The first space- or comma-separated word that is one to
            // five dot-separated numbers wins; its last part may also be "*".
            foreach (string word in strOut.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string versionMatch = @"^(?:(\d+)\.)?(?:(\d+)\.)?(?:(\d+)\.)?(?:(\d+)\.)?(\*|\d+)$";
                if (Regex.Matches(word, versionMatch).Count > 0)
                {
                    versionText = word;
                    break;
                }
            }
            if (!string.IsNullOrEmpty(versionText))
            {
                // A lone number such as "7" becomes "7.0". When no word matched, versionText stays
                // empty and null is returned with no warning.
                if (!versionText.Contains("."))
                {
                    versionText += ".0";
                }
                else if (versionText.Split('.').Length - 1 > 3)
                {
                    versionText = versionText.Substring(0, versionText.LastIndexOf('.'));
                }
            }

            Version version = null;
            try
            {
                if (!string.IsNullOrEmpty(versionText))
                {
                    version = new Version(versionText);
                }
            }
            catch (Exception e)
            {
                // Text that the pattern accepts but Version rejects, such as "1.2.*", ends here
                // and returns null. A warning is written only when a trace was passed in.
                if (traceHelper != null)
                    traceHelper.Warning("Cannot found version from " + strOut + ": " + e.Message);
            }
            return version;
        }

        /// <summary>
        /// Removes all non digits and not point from String eg: B5 , B5.16.1 becomes B5.16.1
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string KeepDigitsAndSeparators(string input)
        {
            string pattern = @"[\d\.]+";
            MatchCollection mc = Regex.Matches(input, pattern);
            string result = "";
            // Runs of digits and dots are joined with nothing between them, so "v1.2-rc3" gives
            // "1.2" plus "3", that is "1.23". Leading and trailing dots are trimmed afterwards.
            foreach (Match m in mc)
            {
                result += m.Value;
            }
            return result.Trim('.');
        }

        public static string ListToDelimitedString(List<Version> versionList, char delimiter)
        {
            var sb = new StringBuilder();
            // The delimiter goes only between items: [1.0, 2.5] with ',' gives "1.0,2.5". An empty
            // list gives an empty string.
            for (int i = 0; i < versionList.Count; i++)
            {
                sb.Append(versionList[i].ToString());
                if (i != versionList.Count - 1)
                {
                    sb.Append(delimiter);
                }
            }
            return sb.ToString();
        }

        public static bool IsAbsolutePath(string svgFolderName)
        {
            bool absolutePath = false;
            // True for a drive letter such as "C:", or a leading one or two slashes or backslashes
            // followed by a word; both branches are anchored at the start of the string.
            string uncOrDosRegEx = @"^(([a-zA-Z]:)|(((\\|/){1,2}\w+)\$?))";
            // For example "D:\svg" and "/svg" match, while "svg/icons" and "./svg" do not.
            if (Regex.Matches(svgFolderName, uncOrDosRegEx).Count > 0)
            {
                absolutePath = true;
            }
            return absolutePath;
        }
        /// <summary>
        /// Matches one uppercase letter followed by up to nine uppercase letters, digits or commas,
        /// so 1 to 10 characters in all: "SEED" matches, "seed" and "1ABC" do not.
        /// </summary>
        public static string X3FolderNameRegEx { get { return @"^[A-Z][A-Z,0-9]{0,9}$"; } }
    }
}
