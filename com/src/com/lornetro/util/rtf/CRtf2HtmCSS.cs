/*
 * Extends the Swing CSS class to reach its non-public styleConstantsValueToCSSValue method through
 * reflection. The constructor looks the method up into a static field once and makes it
 * accessible, printing any failure instead of throwing. my_styleConstantsValueToCSSValue then
 * invokes it on the instance and turns any Java exception into an IOException. Both reflective
 * calls pass the same lazily created caller identity.
 */
using System;
using System.Runtime.Serialization;
using com.lornetro.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.lang.reflect;
using javax.swing.text;
using javax.swing.text.html;
using Exception = java.lang.Exception;

namespace com.lornetro.util.rtf
{
    [Serializable]
    public class CRtf2HtmCSS : CSS
    {
        /// <summary>
        /// Empty subclass whose only use is as the caller identity that the reflective lookup and
        /// invoke calls take.
        /// </summary>
        private sealed class CallerIDImpl : ikvm.@internal.CallerID
        {
            internal CallerIDImpl()
            {
            }
        }

        /// <summary>
        /// Shared by all instances and filled by the first constructor call that finds it null.
        /// </summary>
        private static Method s_styleConstantsValueToCSSValue;

        private const long serialVersionUID = 1L;

        private static ikvm.@internal.CallerID s_callerID;

        /// <!==========> Methods <==========>

        [LineNumberTable(new byte[]
        {
            159, 135, 130, 106,
            127, 17, 191, 5,
            3, 98, 145
        })]
        private void initPrivates()
        {
            try
            {
                // The null check makes later constructors skip the lookup.
                if (s_styleConstantsValueToCSSValue == null)
                {
                    s_styleConstantsValueToCSSValue =
                        ikvm.@internal.ClassLiteral<CSS>.Value.getDeclaredMethod(
                            "styleConstantsValueToCSSValue", new Class[2]
                            {
                                ikvm.@internal.ClassLiteral<StyleConstants>.Value,
                                ikvm.@internal.ClassLiteral<java.lang.Object>.Value
                            }, getCallerID());
                    ((AccessibleObject)s_styleConstantsValueToCSSValue).setAccessible(true);
                }
            }
            catch (System.Exception e)
            {
                // Java exceptions are printed and swallowed, leaving the field as it was; anything
                // that doesn't map to a Java Exception is rethrown.
                Exception ex = ByteCodeHelper.MapException<Exception>(e, ByteCodeHelper.MapFlags.None);
                if (ex == null)
                    throw;

                java.lang.System.@out.println(CException.eInString(ex));
            }
        }

        [LineNumberTable(new byte[]
        {
            159, 138, 66, 105,
            105
        })]
        public CRtf2HtmCSS()
        {
            initPrivates();
        }

        [LineNumberTable(new byte[]
        {
            159, 137, 130, 127,
            27, 98
        })]
        [Throws("java.io.IOException")]
        public virtual object my_styleConstantsValueToCSSValue(StyleConstants sc, object styleValue)
        {
            try
            {
                // Invoked with this instance as the target, so the CSS method runs against this
                // object's state.
                return s_styleConstantsValueToCSSValue.invoke(this, new object[2] { sc, styleValue },
                    getCallerID());
            }
            catch (System.Exception e)
            {
                Exception ex = ByteCodeHelper.MapException<Exception>(e, ByteCodeHelper.MapFlags.None);
                if (ex == null)
                    throw;

                // The original exception is kept as the cause, so its stack trace survives in the
                // IOException.
                string message = ex.getMessage();
                throw new java.io.IOException(message, ex);
            }
        }

        internal static ikvm.@internal.CallerID getCallerID()
        {
            // Created on first use and reused afterwards.
            if (s_callerID == null)
            {
                s_callerID = new CallerIDImpl();
            }

            return s_callerID;
        }

        /// <summary>
        /// .NET serialization constructor, which passes straight to the base class and does not
        /// call initPrivates.
        /// </summary>
        [HideFromJava]
        protected CRtf2HtmCSS(SerializationInfo a, StreamingContext b)
            : base(a, b)
        {
        }
    }
}
