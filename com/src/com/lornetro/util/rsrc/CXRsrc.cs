/*
 * Base for a resource that pairs a typed content object with an optional URI path and a system
 * timestamp, while subclasses supply the content type, the byte form and the length. Getters that
 * go through the path (full path, MIME type, text check) all accept a null path, and the timestamp
 * counts as present only when it is positive. compareTimeStampSyst feeds equals, and
 * descrToBuilder writes the shared properties that subclasses extend with their own. destroy drops
 * content and path, after which the base isEmpty reports true and path getters return their
 * null-path results.
 */
using System;
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;

namespace com.lornetro.util.rsrc
{
    [Signature("<ClassContent:Ljava/lang/Object;>Lcom/lornetro/util/CXDescrUtil;")]
    [SourceFile("CXRsrc.java")]
    public abstract class CXRsrc : CXDescrUtil
    {
        // Fields 

        [Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        internal static bool assertionsDisabled;

        /// <summary>
        /// Zero or negative means no timestamp; the two-argument constructor stores zero.
        /// </summary>
        private long pSystTimeStamp;

        [Signature("TClassContent;")]
        private object pContent;

        /// <summary>
        /// May be null, so every getter here that uses the path checks for null before calling into
        /// it.
        /// </summary>
        private CXRsrcUriPath pPath;

        // Methods

        [LineNumberTable(49)]
        public virtual bool hasContentType() 
        {
            // Depends on the subclass's getContentType returning null when no type is known.
            return getContentType() != null;
        }

        [LineNumberTable(70)]
        public virtual bool hasMimeType()
        {
            // Needs both a path and a MIME type on that path.
            return pPath != null && pPath.hasMimeType();
        }

        [LineNumberTable(80)]
        public virtual bool hasTimeStampSyst()
        {
            return pSystTimeStamp > 0L;
        }

        [LineNumberTable(85)]
        public virtual long getTimeStampSyst()
        {
            return pSystTimeStamp;
        }

        [Signature("(Lcom/lornetro/util/rsrc/CXRsrc<TClassContent;>;)I")]
        [LineNumberTable(
            new byte[] {
                159, 117, 66, 118
            })]
        public virtual int compareTimeStampSyst(CXRsrc aRsrc)
        {
            // A missing argument or a missing timestamp on either side yields -1, the same value
            // as "older", so callers cannot tell these cases apart; equals treats both as unequal.
            if (aRsrc == null || !aRsrc.hasTimeStampSyst() || !hasTimeStampSyst())
                return -1;
            // Otherwise the result is the sign from Long.compareTo: timestamps 5 and 9 give -1, 9
            // and 9 give 0, 9 and 5 give 1.
            Long timeStamp = new Long(getTimeStampSyst());
            return timeStamp.compareTo(new Long(aRsrc.getTimeStampSyst()));
        }

        public abstract string getContentType();

        [Throws(new string[] {
            "java.io.UnsupportedEncodingException"
        })]
        public abstract byte[] getByteContent();

        public abstract int getLength();

        [Signature("()TClassContent;")]
        [LineNumberTable(90)]
        public virtual object getContent()
        {
            return pContent;
        }

        [LineNumberTable(95)]
        public virtual bool isEmpty()
        {
            // Only null content counts as empty here; CXRsrcByte overrides this to test for a
            // zero-length array.
            return pContent == null;
        }

        /// <summary>
        /// Leaves the timestamp at zero, so hasTimeStampSyst is false for resources built this way.
        /// </summary>
        [Signature("(Lcom/lornetro/util/rsrc/CXRsrcUriPath;TClassContent;)V")]
        [LineNumberTable(
            new byte[] {
                159, 136, 66, 109
            })]
        public CXRsrc(CXRsrcUriPath aPath, object aContent)
            : this(aPath, aContent, 0L)
        {
        }

        [LineNumberTable(
            new byte[] {
                159, 133, 98, 104, 104
            })]
        public virtual void destroy()
        {
            // With content cleared the base isEmpty returns true; with the path cleared
            // getFullPath returns an empty string and the MIME getters return null or false.
            pContent = null;
            pPath = null;
        }

        [Signature("(Lcom/lornetro/util/rsrc/CXRsrc<TClassContent;>;)Z")]
        [LineNumberTable(
            new byte[] {
                159, 116, 130, 152, 102, 108
            })]
        public virtual bool equals(CXRsrc aRsrc)
        {
            if (!assertionsDisabled)
            {
                var errors = "Cette méthode doit être corrigée";
                throw new AssertionError(errors);
            }
            if (aRsrc == null)
                return false;
            // Equality needs equal positive timestamps on both sides and contents that match by
            // object.Equals, which also counts two null contents as equal.
            if (compareTimeStampSyst(aRsrc) != 0)
                return false;
            return object.Equals(getContent(), aRsrc.getContent());
        }

        [LineNumberTable(54)]
        public virtual string getFullPath()
        {
            // Returns an empty string rather than null when there is no path.
            return pPath == null ? "" : pPath.getFullPath();
        }

        [LineNumberTable(59)]
        public virtual CXRsrcUriPath getPath()
        {
            return pPath;
        }

        [LineNumberTable(
            new byte[] {
                159, 126, 66, 120
            })]
        public virtual bool isText()
        {
            // A null path or an unknown MIME type counts as not text.
            var mimeType = pPath == null ? (CXMimeType)null : pPath.getMimeType();
            return mimeType != null && mimeType.isText();
        }

        [LineNumberTable(75)]
        public virtual CXMimeType getMimeType()
        {
            // Returns null instead of dereferencing a missing path.
            return hasMimeType() ? pPath.getMimeType() : null;
        }

        [LineNumberTable(
            new byte[] {
                159, 113, 130, 114, 127, 1, 127, 3, 115, 115,
                120
            })]
        public override StringBuilder descrToBuilder(StringBuilder aSB)
        {
            // Appends to the caller's builder when one is given; otherwise it starts a new one
            // with room for 512 characters.
            var stringBuilder = aSB == null ? new StringBuilder(0x200) : aSB;
            if (pPath != null) CXDescrUtil.descrAddProp(stringBuilder, "FileName", pPath.getName());
            // Writes DESCR_NONE when the subclass reports no content type.
            CXDescrUtil.descrAddProp(stringBuilder, "ContenType", hasContentType() ? getContentType() : CXDescrUtil.DESCR_NONE);
            CXDescrUtil.descrAddProp(stringBuilder, "SystTimeStamp", pSystTimeStamp);
            CXDescrUtil.descrAddProp(stringBuilder, "Empty", isEmpty());
            // Uses the runtime simple class name, so a subclass instance reports its own class.
            CXDescrUtil.descrAddProp(stringBuilder, "Class", java.lang.Object.instancehelper_getClass(this).getSimpleName());
            return stringBuilder;
        }

        [LineNumberTable(9)]
        static CXRsrc()
        {
            var cls = ClassLiteral<CXRsrc>.Value;
            // Set once when the class loads: true when Java assertions are disabled for this
            // class, which decides whether equals takes its assertion branch.
            assertionsDisabled = !cls.desiredAssertionStatus();
        }

        [Signature("(Lcom/lornetro/util/rsrc/CXRsrcUriPath;TClassContent;J)V")]
        [LineNumberTable(
            new byte[] {
                159, 135, 98, 233, 49, 137, 136, 232, 76, 104,
                104, 104
            })]
        public CXRsrc(CXRsrcUriPath aPath, object aContent, long aSystTimeStamp)
        {
            pSystTimeStamp = 0L;
            pContent = null;
            pPath = null;
            pPath = aPath;
            pContent = aContent;
            pSystTimeStamp = aSystTimeStamp;
        }
    }
}
