/*
 * Turns a level name read from a log line into a java.util.logging Level. The name is first
 * stripped of every character that is not a letter, then matched without regard to case: first
 * against three alias names, then against the nine standard levels that the static constructor
 * places in a table. A null name, or one that matches nothing, gives Level.OFF.
 */
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util.logging;

namespace com.lornetro.util.logging;

public class CActivityUtils : java.lang.Object
{
    [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
    private static Level[] LEVELS;

    /// <summary> Transform a string level name to a Level.
    /// </summary>
    /// <param name="aLevelName">Level name to transform.
    /// </param>
    /// <returns> the corresponding level.
    /// </returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[]
    {
        159, 138, 66, 137, 100,
        199, 110, 167, 110, 135,
        110, 135, 116, 111, 3,
        231, 70
    })]
    public static Level levelToLevel(string aLevelName)
    {
        // Cleaning runs first so that text like "[INFO]" or "WARNING:" still matches. An empty
        // name stays empty, matches no level name and ends at OFF.
        aLevelName = cleanLevelName(aLevelName);
        if (aLevelName == null)
        {
            return Level.OFF;
        }
        // The aliases are tested before the table, so "debug" gives FINEST, "Error" gives SEVERE
        // and "WARN" gives WARNING.
        if (String.instancehelper_equalsIgnoreCase(aLevelName, "DEBUG"))
        {
            return Level.FINEST;
        }
        if (String.instancehelper_equalsIgnoreCase(aLevelName, "ERROR"))
        {
            return Level.SEVERE;
        }
        if (String.instancehelper_equalsIgnoreCase(aLevelName, "WARN"))
        {
            return Level.WARNING;
        }
        // The first case-insensitive match in table order wins; for example, "finer" returns
        // Level.FINER.
        Level[] fixedArray = LEVELS;
        int num = fixedArray.Length;
        for (int i = 0; i < num; i++)
        {
            Level level = fixedArray[i];
            if (String.instancehelper_equalsIgnoreCase(level.getName(), aLevelName))
            {
                return level;
            }
        }
        return Level.OFF;
    }

    /// <summary> Clean the level name (remove non letter characters).
    /// </summary>
    /// <param name="aLevelName">Level name to clean.
    /// </param>
    /// <returns> the cleaned level name.
    /// </returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[]
    {
        159, 131, 162, 112, 104,
        136, 99, 101, 105, 105,
        105, 135, 137
    })]
    private static string cleanLevelName(string aLevelName)
    {
        {
            // Null and empty names are returned unchanged; a null name then makes levelToLevel
            // return OFF.
            if (aLevelName != null && String.instancehelper_length(aLevelName) > 0)
            {
                int length = String.instancehelper_length(aLevelName);
                StringBuilder sb = new StringBuilder(length);
                for (int i = 0; i < length; i++)
                {
                    int c = String.instancehelper_charAt(aLevelName, i);
                    // Digits, spaces and punctuation are dropped, so "W A-R_N" cleans to "WARN".
                    if (Character.isLetter((char)c))
                    {
                        sb.append((char)c);
                    }
                }
                aLevelName = sb.toString();
            }
        }
        return aLevelName;
    }

    [LineNumberTable(5)]
    public CActivityUtils()
    {
    }

    [LineNumberTable(7)]
    static CActivityUtils()
    {
        // The table order, from OFF to ALL, only sets the order in which levelToLevel compares
        // names.
        Level[] array = new Level[9];
        array[0] = global::java.util.logging.Level.OFF;
        array[1] = global::java.util.logging.Level.SEVERE;
        array[2] = global::java.util.logging.Level.WARNING;
        array[3] = global::java.util.logging.Level.INFO;
        array[4] = global::java.util.logging.Level.CONFIG;
        array[5] = global::java.util.logging.Level.FINE;
        array[6] = global::java.util.logging.Level.FINER;
        array[7] = global::java.util.logging.Level.FINEST;
        array[8] = global::java.util.logging.Level.ALL;
        LEVELS = (array);
    }
}
