/*
 * Resource whose content is a raw byte array, where the array itself is the byte form and its
 * length is the resource length. The content type comes from the path's MIME type when there is
 * one, and otherwise falls back to application/octet-stream.
 */
using IKVM.Attributes;
using java.lang;

namespace com.lornetro.util.rsrc
{
    [Signature("Lcom/lornetro/util/rsrc/CXRsrc<[B>;")]
    [SourceFile("CXRsrcByte.java")]
    public class CXRsrcByte : CXRsrc
    {
        // Fields 

        [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static)]
        public const string MIMETYPE_BYTES = "application/octet-stream";

        // Constructors

        [LineNumberTable(
            new byte[] {
                159, 138, 98, 119
            })]
        public CXRsrcByte(CXRsrcUriPath aPath, byte[] aContent, long aTimeStampSyst)
            : base(aPath, (object)(aContent == null ? new byte[0] : aContent), aTimeStampSyst)
        {
        }

        // Methods

        [LineNumberTable(25)]
        public override bool isEmpty()
        {
            // Emptiness means a zero-length array, because the constructor replaces null content
            // with an empty array.
            return ((byte[])getContent()).Length == 0;
        }

        [LineNumberTable(36)]
        public override string getContentType()
        {
            // A path with a MIME type yields that type's identifier; otherwise, including when
            // there is no path, the generic binary type is returned.
            return (!hasMimeType() ? MIMETYPE_BYTES : getMimeType().getIdentifier());
        }

        [LineNumberTable(30)]
        public override int getLength()
        {
            return ((byte[])getContent()).Length;
        }

        [LineNumberTable(42)]
        public override byte[] getByteContent()
        {
            // Returns the stored array itself, not a copy.
            return (byte[])getContent();
        }

        [LineNumberTable(
            new byte[] {
                159, 130, 130, 105, 116
            })]
        public override StringBuilder descrToBuilder(StringBuilder aSB)
        {
            StringBuilder stringBuilder = base.descrToBuilder(aSB);
            // Adds Length after the properties written by the base class.
            CXDescrUtil.descrAddProp(stringBuilder, "Length", (long)getLength());
            return stringBuilder;
        }
    }
}
