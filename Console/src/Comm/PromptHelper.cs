/*
 * Writes coloured messages to the console and reads typed answers, using a key-by-key loop in
 * which Escape or Ctrl+B raises an event on the single shared instance. Message methods go through
 * WriteColored, which sets the colour, writes to standard output (or to standard error for errors)
 * and restores the default colour. Every question method ends in AskValue. AskValue prints the
 * prompt, reads a line through ReadLine, replaces an empty answer with the default, then applies
 * the upper-case, not-empty and listed-value rules, asking again when a rule fails.
 * EnterBooleanValue and EnterIntValue call AskValue repeatedly until the answer parses, and
 * redirected input is read as whole lines with no key handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Traces;

namespace BeldeLix.Console.Comm
{
    /// <summary>
    /// Text-mode prompts of the launchers: coloured messages, and questions read from the console.
    /// While a value is typed, Escape raises EscapeClicked and Ctrl+B raises BackClicked.
    /// </summary>
    public class PromptHelper
    {
        /// <summary>
        /// Handlers run synchronously inside the key loop. When a handler returns, ReadLine keeps
        /// reading into the text typed so far.
        /// </summary>
        public delegate void EscapeDelegate();
        public delegate void BackDelegate();

        /// <summary>
        /// Rules applied to a typed value; they combine.
        /// </summary>
        [Flags]
        public enum EnterValueOption
        {
            /// <summary>Any value; an empty answer gives the default value.</summary>
            Default = 0,
            /// <summary>The question is asked again until the answer is not empty.</summary>
            NotEmpty = 1,
            /// <summary>The answer is turned to upper case.</summary>
            Uppercase = 2,
            /// <summary>The answer must be one of the listed values (case ignored).</summary>
            Checked = 4
        }

        /// <summary>
        /// The constructor is private, so this is the only instance and the only place where
        /// EscapeClicked and BackClicked handlers can be attached.
        /// </summary>
        public static PromptHelper Instance { get; } = new PromptHelper();

        /// <summary>
        /// Configuration of the running launcher.
        /// </summary>
        public static Config Config { get; set; }

        /// <summary>
        /// Raised from ReadLine on Escape and at the end of redirected input, and from
        /// EnterPassword on Escape. With no handler attached, the key just has no effect.
        /// </summary>
        public event EscapeDelegate EscapeClicked;
        /// <summary>
        /// Raised only from ReadLine on Ctrl+B. EnterPassword drops Ctrl+B as a control character.
        /// </summary>
        public event BackDelegate BackClicked;

        private PromptHelper()
        {
        }

        #region Messages

        public static void ShowPromptDefault(string pstrMessage)
        {
            WriteColored(Trace.ForegroundColorDefault, pstrMessage, false);
        }

        public static void ShowPromptInfo(string pstrMessage)
        {
            WriteColored(Trace.ForegroundColorInfo, pstrMessage, false);
        }

        public static void ShowPromptWarning(string pstrMessage)
        {
            WriteColored(Trace.ForegroundColorWarning, pstrMessage, false);
        }

        public static void ShowPromptError(string pstrMessage)
        {
            WriteColored(Trace.ForegroundColorError, pstrMessage, true);
        }

        private static void WriteColored(ConsoleColor color, string pstrMessage, bool error)
        {
            // The colour is reset to the default after the write, so the next output starts in the
            // default colour.
            System.Console.ForegroundColor = color;
            if (error)
            {
                System.Console.Error.WriteLine(pstrMessage);
            }
            else
            {
                System.Console.Out.WriteLine(pstrMessage);
            }
            System.Console.ForegroundColor = Trace.ForegroundColorDefault;
        }

        #endregion

        #region Questions

        public static string EnterValue(string pstrPrompt)
        {
            return EnterValue(pstrPrompt, null, EnterValueOption.Default, null);
        }

        public static string EnterValue(string pstrPrompt, string pstrDefault)
        {
            return EnterValue(pstrPrompt, pstrDefault, EnterValueOption.Default, null);
        }

        public static string EnterValue(string pstrPrompt, string pstrDefault, EnterValueOption pOptions)
        {
            return EnterValue(pstrPrompt, pstrDefault, pOptions, null);
        }

        /// <summary>
        /// Asks a value; an empty answer gives the default value. With Checked the answer must be
        /// one of the listed values, which are shown before the question.
        /// </summary>
        public static string EnterValue(string pstrPrompt, string pstrDefault, EnterValueOption pOptions, List<string> pValues)
        {
            return AskValue(pstrPrompt, pstrDefault, string.Empty, pOptions, pValues);
        }

        /// <summary>
        /// Like EnterValue, but the answer line starts filled with the given value, which the user
        /// edits.
        /// </summary>
        public static string EnterValueWithSetValue(string pstrPrompt, string pstrValue, EnterValueOption pOptions, List<string> pValues)
        {
            return AskValue(pstrPrompt, null, pstrValue ?? string.Empty, pOptions, pValues);
        }

        /// <summary>
        /// Asks a yes/no question; an empty answer gives the default.
        /// </summary>
        public static bool EnterBooleanValue(string pstrPrompt, bool pbDefault = false)
        {
            while (true)
            {
                // The answer is trimmed and lower-cased before comparison, so " Y " and "YES" both
                // give true. Both English and French words are accepted.
                string answer = AskValue(pstrPrompt, null, string.Empty, EnterValueOption.Default, null)?.Trim().ToLowerInvariant();

                if (string.IsNullOrEmpty(answer))
                {
                    return pbDefault;
                }
                if (answer == "yes" || answer == "y" || answer == "oui" || answer == "o" || answer == "true" || answer == "1")
                {
                    return true;
                }
                if (answer == "no" || answer == "n" || answer == "non" || answer == "false" || answer == "0")
                {
                    return false;
                }
                // Any other answer, such as "maybe", shows a warning and asks again, with no limit
                // on retries.
                ShowPromptWarning("Please answer yes or no.");
            }
        }

        public static int EnterIntValue(string pstrPrompt)
        {
            return EnterIntValue(pstrPrompt, null);
        }

        /// <summary>
        /// Asks a whole number; an empty answer gives the default when there is one.
        /// </summary>
        public static int EnterIntValue(string pstrPrompt, int? pnDefault)
        {
            while (true)
            {
                // With no default, NotEmpty makes AskValue itself repeat on empty input. With a
                // default of 5, an empty answer comes back as "5" and parses to 5.
                string answer = AskValue(pstrPrompt, pnDefault?.ToString(), string.Empty, pnDefault.HasValue ? EnterValueOption.Default : EnterValueOption.NotEmpty, null);

                // Text outside the int range, such as "3000000000", fails to parse, so the
                // question is asked again.
                if (int.TryParse(answer?.Trim(), out int value))
                {
                    return value;
                }
                ShowPromptWarning("Please enter a number.");
            }
        }

        /// <summary>
        /// Reads a password without echoing it.
        /// </summary>
        public static string EnterPassword()
        {
            // Redirected input has no keys to read, so the whole line is taken. End of input gives
            // an empty string and, unlike ReadLine, raises no event.
            if (System.Console.IsInputRedirected)
            {
                return System.Console.In.ReadLine() ?? string.Empty;
            }

            var password = new StringBuilder();
            while (true)
            {
                // Passing true keeps the typed character off the screen. Backspace only shortens
                // the buffer, because nothing was echoed that needs erasing.
                ConsoleKeyInfo key = System.Console.ReadKey(true);
                if (key.Key == ConsoleKey.Enter)
                {
                    System.Console.WriteLine();
                    return password.ToString();
                }
                if (key.Key == ConsoleKey.Escape)
                {
                    Instance.EscapeClicked?.Invoke();
                }
                else if (key.Key == ConsoleKey.Backspace)
                {
                    if (password.Length > 0)
                    {
                        password.Length--;
                    }
                }
                else if (key.KeyChar != '\0' && !char.IsControl(key.KeyChar))
                {
                    password.Append(key.KeyChar);
                }
            }
        }

        private static string AskValue(string pstrPrompt, string pstrDefault, string pstrInitial, EnterValueOption pOptions, List<string> pValues)
        {
            // Checked takes effect only when a non-empty list is given. Otherwise the option is
            // ignored and any answer is accepted.
            bool bChecked = (pOptions & EnterValueOption.Checked) == EnterValueOption.Checked && pValues != null && pValues.Count > 0;

            // The allowed values are listed once, before the first prompt, and not again on
            // retries.
            if (bChecked)
            {
                foreach (string value in pValues)
                {
                    ShowPromptDefault("  " + value);
                }
            }

            while (true)
            {
                System.Console.ForegroundColor = Trace.ForegroundColorDefault;
                System.Console.Out.Write(pstrPrompt);

                string answer = ReadLine(pstrInitial);

                // The default may itself be null. Because substitution comes first, the rules
                // below treat a default like a typed answer: it is upper-cased and checked against
                // the list, and a non-empty default satisfies NotEmpty.
                if (string.IsNullOrEmpty(answer))
                {
                    answer = pstrDefault;
                }

                if ((pOptions & EnterValueOption.Uppercase) == EnterValueOption.Uppercase && answer != null)
                {
                    answer = answer.ToUpperInvariant();
                }

                if ((pOptions & EnterValueOption.NotEmpty) == EnterValueOption.NotEmpty && string.IsNullOrEmpty(answer))
                {
                    ShowPromptWarning("A value is required.");
                    continue;
                }

                // Empty answers skip the list check, so without NotEmpty an empty answer returns
                // "" even with Checked. Matching ignores case and returns the list's own spelling;
                // with the list {"Oracle", "SqlServer"}, typing "oracle" returns "Oracle".
                if (bChecked && !string.IsNullOrEmpty(answer))
                {
                    string match = pValues.FirstOrDefault(value => string.Equals(value, answer, StringComparison.OrdinalIgnoreCase));
                    if (match == null)
                    {
                        ShowPromptWarning("'" + answer + "' is not one of: " + string.Join(", ", pValues));
                        continue;
                    }
                    answer = match;
                }

                // An empty answer with a null default becomes "", so callers never receive null.
                return answer ?? string.Empty;
            }
        }

        /// <summary>
        /// Reads one line, starting with the given text already typed. Escape raises EscapeClicked
        /// and Ctrl+B raises BackClicked; when the input is redirected the line is read as is.
        /// </summary>
        private static string ReadLine(string pstrInitial)
        {
            if (System.Console.IsInputRedirected)
            {
                string line = System.Console.In.ReadLine();
                // A null line means input has ended. EscapeClicked is raised, and if its handler
                // returns, an empty string goes back to AskValue as an empty answer.
                if (line == null)
                {
                    Instance.EscapeClicked?.Invoke();
                }
                return line ?? string.Empty;
            }

            // The initial text is echoed after the prompt and kept in the buffer, so pressing
            // Enter straight away returns it unchanged.
            var buffer = new StringBuilder(pstrInitial ?? string.Empty);
            System.Console.Out.Write(buffer.ToString());

            while (true)
            {
                ConsoleKeyInfo key = System.Console.ReadKey(true);

                if (key.Key == ConsoleKey.Enter)
                {
                    System.Console.Out.WriteLine();
                    return buffer.ToString();
                }
                if (key.Key == ConsoleKey.Escape)
                {
                    // After Escape or Ctrl+B a newline is written, but the buffer is kept and the
                    // prompt is not redrawn. Later keys keep adding to the same text.
                    System.Console.Out.WriteLine();
                    Instance.EscapeClicked?.Invoke();
                }
                else if (key.Key == ConsoleKey.B && (key.Modifiers & ConsoleModifiers.Control) == ConsoleModifiers.Control)
                {
                    System.Console.Out.WriteLine();
                    Instance.BackClicked?.Invoke();
                }
                else if (key.Key == ConsoleKey.Backspace)
                {
                    if (buffer.Length > 0)
                    {
                        buffer.Length--;
                        // "\b \b" moves the cursor back, overwrites the character with a space and
                        // moves back again, which erases it on screen.
                        System.Console.Out.Write("\b \b");
                    }
                }
                else if (key.KeyChar != '\0' && !char.IsControl(key.KeyChar))
                {
                    // Keys with no character, such as arrows, give '\0', and control characters
                    // such as Tab are dropped, so only printable text reaches the buffer and the
                    // screen.
                    buffer.Append(key.KeyChar);
                    System.Console.Out.Write(key.KeyChar);
                }
            }
        }

        #endregion
    }
}
