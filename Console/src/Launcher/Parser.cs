/*
 * Fills an options object from a raw command line by reflection. Parse first maps lower-cased
 * switch names and aliases to the target's writable public properties. It then splits the line
 * into words and walks them from the second word, splitting each into a name, an optional value
 * and an optional +/- flag, and sets the matched property through ConvertValue. Malformed or
 * unknown arguments are traced as warnings (when a configuration is given) and skipped, so later
 * arguments still apply; a switch given twice keeps its last value.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Launcher
{
    /// <summary>
    /// Command line parser: each "-name:value" or "/name:value" argument (value optional, may be
    /// wrapped in quotes) sets the property of the target that carries a CommandLineSwitch with
    /// that name, or a CommandLineAlias with it. Names are matched without case. A switch without
    /// value sets a bool property to true; "name+" and "name-" set it to true and false.
    /// </summary>
    public class Parser
    {
        private readonly string _strCommandLine;
        private readonly object _target;
        private readonly Config _cfgConfig;

        public Parser(string pstrCommandLine, object pTarget, Config pConfig)
        {
            // A null command line is treated as empty, so Parse then sets nothing.
            _strCommandLine = pstrCommandLine ?? string.Empty;
            _target = pTarget;
            _cfgConfig = pConfig;
        }

        /// <summary>
        /// Parses the command line and sets the target's switch properties, in the order the
        /// switches are given.
        /// </summary>
        public void Parse()
        {
            Dictionary<string, PropertyInfo> switches = GetSwitches();
            List<string> args = SplitCommandLine(_strCommandLine);

            // The first word is the program itself.
            for (int i = 1; i < args.Count; i++)
            {
                string arg = args[i];
                // Rejects a lone "-" or "/" and any word that does not start with one of them.
                if (arg.Length < 2 || (arg[0] != '-' && arg[0] != '/'))
                {
                    _cfgConfig?.MODULETRACE.Warning("Unsupported argument \"" + arg + "\"");
                    continue;
                }

                string name = arg.Substring(1);
                string value = null;
                int sep = name.IndexOf(':');
                // sep > 0 keeps a colon right after the sign ("-:x") inside the name. Example:
                // "-out:'a b'" gives name "out" and value "'a b'", then "a b" once the quotes are
                // stripped.
                if (sep > 0)
                {
                    value = name.Substring(sep + 1);
                    name = name.Substring(0, sep);
                    if (value.Length >= 2 && ((value.StartsWith("'") && value.EndsWith("'")) || (value.StartsWith("\"") && value.EndsWith("\""))))
                    {
                        value = value.Substring(1, value.Length - 2);
                    }
                }

                bool? flag = null;
                // Only for a switch without a value: "-v+" gives name "v" and flag true. A bare
                // "-+" keeps "+" as the name, because the name must be longer than one character.
                if (value == null && name.Length > 1 && (name.EndsWith("+") || name.EndsWith("-")))
                {
                    flag = name.EndsWith("+");
                    name = name.Substring(0, name.Length - 1);
                }

                // Lower-casing matches the keys built by GetSwitches, which makes the lookup
                // case-insensitive.
                if (!switches.TryGetValue(name.ToLowerInvariant(), out PropertyInfo property))
                {
                    _cfgConfig?.MODULETRACE.Warning("Unsupported option \"" + arg + "\"");
                    continue;
                }

                property.SetValue(_target, ConvertValue(property.PropertyType, value, flag), null);
            }
        }

        /// <summary>
        /// When two properties declare the same name or alias, the one enumerated later overwrites
        /// the earlier entry.
        /// </summary>
        private Dictionary<string, PropertyInfo> GetSwitches()
        {
            var switches = new Dictionary<string, PropertyInfo>();

            foreach (PropertyInfo property in _target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Read-only properties cannot be set, so their attributes are ignored.
                if (!property.CanWrite)
                {
                    continue;
                }

                foreach (CommandLineSwitchAttribute attribute in property.GetCustomAttributes(typeof(CommandLineSwitchAttribute), true))
                {
                    switches[attribute.Name.ToLowerInvariant()] = property;
                }

                foreach (CommandLineAliasAttribute attribute in property.GetCustomAttributes(typeof(CommandLineAliasAttribute), true))
                {
                    switches[attribute.Alias.ToLowerInvariant()] = property;
                }
            }

            return switches;
        }

        /// <summary>
        /// For a bool, a +/- flag wins; otherwise a missing value or anything but "false", "0" or
        /// "-" gives true. Example: "-debug" and "-debug:yes" give true, "-debug:0" gives false.
        /// </summary>
        private static object ConvertValue(Type type, string value, bool? flag)
        {
            if (type == typeof(bool))
            {
                if (flag.HasValue)
                {
                    return flag.Value;
                }
                return string.IsNullOrEmpty(value) || !(value.Equals("false", StringComparison.OrdinalIgnoreCase) || value == "0" || value == "-");
            }

            if (type == typeof(string))
            {
                // A string switch given without a value is set to the empty string.
                return value ?? string.Empty;
            }

            if (type.IsEnum)
            {
                // Enum values are matched by member name, ignoring case.
                return Enum.Parse(type, value, true);
            }

            return Convert.ChangeType(value, type);
        }

        /// <summary>
        /// Splits a command line into words at blanks outside double quotes; double quotes are
        /// removed, single quotes are kept for the value handling above.
        /// </summary>
        private static List<string> SplitCommandLine(string commandLine)
        {
            // Example: -a "x y" -b:'c d' gives the words -a, x y and -b:'c d'. The single quotes
            // are kept so that Parse can strip them from the value.
            var args = new List<string>();
            var current = new StringBuilder();
            bool inDoubleQuotes = false;
            bool inSingleQuotes = false;
            // Set by quote characters as well, so a pair of empty double quotes still yields an
            // empty word.
            bool hasWord = false;

            foreach (char c in commandLine)
            {
                // A double quote inside single quotes is kept as an ordinary character, and a
                // single quote inside double quotes likewise.
                if (c == '"' && !inSingleQuotes)
                {
                    inDoubleQuotes = !inDoubleQuotes;
                    hasWord = true;
                }
                else if (c == '\'' && !inDoubleQuotes)
                {
                    inSingleQuotes = !inSingleQuotes;
                    current.Append(c);
                    hasWord = true;
                }
                else if (char.IsWhiteSpace(c) && !inDoubleQuotes && !inSingleQuotes)
                {
                    if (hasWord)
                    {
                        args.Add(current.ToString());
                        current.Clear();
                        hasWord = false;
                    }
                }
                else
                {
                    current.Append(c);
                    hasWord = true;
                }
            }

            if (hasWord)
            {
                args.Add(current.ToString());
            }

            return args;
        }
    }
}
