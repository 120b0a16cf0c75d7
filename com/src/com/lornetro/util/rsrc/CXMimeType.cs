/*
 * Builds two lookup tables between file extensions and media types from the PXExtToMime bundle
 * when the class is first initialized, then answers every query from those tables without loading
 * again. The static initializer reads each bundle key as an extension and its value as a media
 * type with optional suffixes. It strips the suffixes to look up an existing instance in
 * sMimeTypes, and either grows that instance through addExt or creates a new one through the
 * private constructor, which itself calls addExt. A new instance is registered only when EXType
 * recognizes its family; otherwise it is dropped. getMimeType and getMimeTypeFromExt lowercase
 * their argument and read the tables, getMimeTypeDescr sorts all registered instances with
 * MimeTypeComparator into a listing, and sTest gates console diagnostics in the loader, addExt and
 * toStringDescr.
 */
namespace com.lornetro.util.rsrc {
  using System;
  
  /// <summary>
  /// Registry of media types loaded once from the PXExtToMime resource bundle in this class's
  /// package. Each instance is one media type with its extensions, default extension, family and
  /// text flag. Lookups go through the two static maps.
  /// </summary>
  public class CXMimeType : java.lang.Object {
    
    /// <summary>
    /// Diagnostic switch read by the loader, addExt and toStringDescr. When true, rejected entries
    /// and duplicates are printed to standard output, the full sorted listing is printed after
    /// loading, and toStringDescr adds a hint for binary types. It changes no lookup result.
    /// </summary>
    private static bool sTest = false;
    
    /// <summary>
    /// Extension to instance table, filled only by the static initializer. Several extensions point
    /// to the same instance, so the values repeat. Keys are the bundle keys as read, not lowercased
    /// or trimmed.
    /// </summary>
    [global::IKVM.Attributes.SignatureAttribute(@"Ljava/util/HashMap<Ljava/lang/String;Lcom/lornetro/util/rsrc/CXMimeType;>;")]
    private static java.util.HashMap sExtToMime = new java.util.HashMap(250);
    
    /// <summary>
    /// Identifier to instance table, one entry per identifier. It holds only instances that passed
    /// isValid. The loader also reads it while it fills it, to find the instance a later bundle
    /// entry should join. C# runs this initializer before the static constructor body, so the table
    /// exists when loading starts.
    /// </summary>
    [global::IKVM.Attributes.SignatureAttribute(@"Ljava/util/HashMap<Ljava/lang/String;Lcom/lornetro/util/rsrc/CXMimeType;>;")]
    private static java.util.HashMap sMimeTypes = new java.util.HashMap(200);
    
    /// <summary>
    /// A suffix in a bundle value that marks this entry's extension as the type's default, as in
    /// "text/plain_def".
    /// </summary>
    private const string ADDON_DEF_EXT = "_def";
    
    /// <summary>
    /// A suffix in a bundle value that forces the type to count as text even when its family is not
    /// TEXT.
    /// </summary>
    private const string ADDON_IS_TEXT = "_text";
    
    /// <summary>
    /// Extensions in the order addExt accepted them, each lowercased and trimmed. The first element
    /// is the fallback default in getDefaultExt. A registered instance always holds at least one,
    /// because pType is set only in the same addExt call that appends its extension.
    /// </summary>
    [global::IKVM.Attributes.SignatureAttribute(@"Ljava/util/ArrayList<Ljava/lang/String;>;")]
    private java.util.ArrayList pExtensions;
    
    /// <summary>
    /// Stays null until a value carrying "_def" is seen. A later "_def" overwrites it.
    /// </summary>
    private string pDefExt;
    
    /// <summary>
    /// Identifier without its suffixes, lowercased and trimmed, such as "text/html". It is the key
    /// in sMimeTypes and the sort key in getMimeTypeDescr.
    /// </summary>
    private string pMimeType;
    
    /// <summary>
    /// Family found by EXType from the identifier. Null means the family is unknown, and isValid
    /// then rejects the instance. addExt also uses null here to tell whether the identifier has
    /// been set yet.
    /// </summary>
    private global::com.lornetro.util.rsrc.CXMimeType.EXType pType;
    
    /// <summary>
    /// True when the family is TEXT or the first accepted value carried "_text". isBinary returns
    /// the opposite.
    /// </summary>
    private bool pIsText;
    
    /// <summary>
    /// Cached by callerId so one CallerIdentity is reused.
    /// </summary>
    private static global::ikvm.@internal.CallerID sCallerId;

    /// <summary>
    /// Returns null only for an instance whose constructor call to addExt was rejected. Such
    /// instances never reach either table.
    /// </summary>
    [global::IKVM.Attributes.LineNumberTableAttribute(137)]
    public virtual string getIdentifier() {
      return this.pMimeType;
    }
    
    /// <summary>
    /// Adds one extension to this type and parses any suffixes on the media type value. Both
    /// arguments are lowercased and trimmed first. It returns false, and changes nothing, when
    /// either argument is null or empty, when the "_" sits before index 5, or when the extension is
    /// already listed. Example: "text/html_def_text" has "_" at index 9. That gives identifier
    /// "text/html", makes the extension the default, and marks the type as text.
    /// </summary>
    [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 125, 66, 127, 4, 110, 110, 106, 
            99, 104, 103, 105, 107, 111, 127, 47, 
            136, 147, 106, 127, 23, 131, 108, 104, 
            114, 105, 125, 159, 28, 110, 99})]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private bool addExt(string aExt, string aMimeType) {
      // The null and empty checks run on the raw arguments, before trimming. An argument made only
      // of spaces passes them and becomes an empty string after the trim below.
      if (((aExt != null) 
                  && (!(java.lang.String.instancehelper_isEmpty(aExt))))) {
        if (((aMimeType != null) 
                    && (!(java.lang.String.instancehelper_isEmpty(aMimeType))))) {
          // Lowercase then trim, the same order hasExt uses, so stored extensions and later
          // queries compare equal.
          aExt = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_toLowerCase(aExt));
          aMimeType = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_toLowerCase(aMimeType));
          // Only the first "_" counts. Everything after it, including further "_" markers, goes
          // into the suffix string.
          int index = java.lang.String.instancehelper_indexOf(aMimeType, '_');
          // Holds 1 when the suffix string contains "_text", otherwise 0. It is read only when the
          // identifier is set below.
          int addOn = 0;
          // Any "_" below index 5 is rejected, so a suffix cannot cut into a very short
          // identifier; "a/b_def" has "_" at 3 and is refused. Everything from the "_" onward is
          // read as suffixes and removed from the identifier.
          if ((index != -1)) {
            if ((index < 5)) {
              return false;
            }
            string addOns = java.lang.String.instancehelper_substring(aMimeType, index);
            aMimeType = java.lang.String.instancehelper_substring(aMimeType, 0, index);
            // The markers are found by substring search, so their order in the suffix does not
            // matter. A later "_def" replaces an earlier default, so the last one loaded wins.
            if ((java.lang.String.instancehelper_indexOf(addOns, ADDON_DEF_EXT) >= 0)) {
              // The overwrite below happens whether or not a default already exists. The message
              // is only a notice when sTest is on.
              if (((pDefExt != null) 
                          && sTest)) {
                global::java.lang.System.@out.println((("Mime has already default extension" + (" [" + aExt)) 
                                + ("] Mime[" + (aMimeType + "]"))));
              }
              this.pDefExt = aExt;
            }
            // Example: "application/json_text" gives addOn 1. After the family lookup that
            // instance is APPLICATION but still counts as text.
            addOn = ((java.lang.String.instancehelper_indexOf(addOns, ADDON_IS_TEXT) >= 0) ? 1 : 0);
          }
          // This duplicate check runs after the "_def" handling. An extension that is already
          // present can therefore still become the default, even though the call returns false.
          if (this.hasExt(aExt)) {
            if (sTest) {
              global::java.lang.System.@out.println((("Extension already exists" + (" [" + aExt)) 
                              + "]"));
            }
            return false;
          }
          // Identifier, family and text flag are fixed by the first accepted call only. Later
          // calls add extensions but never change the identifier, even if their value differs. The
          // "_text" marker of a later call is ignored, while "_def" still applies.
          if ((this.pType == null)) {
            // The identifier keeps only the part before the "_", so "text/html_def" and
            // "text/html" end up under the same identifier.
            this.pMimeType = aMimeType;
            this.pType = global::com.lornetro.util.rsrc.CXMimeType.EXType.getTypeOf(this.pMimeType);
            // When the family is unknown, pType stays null and the text flag stays false. isValid
            // then rejects the instance in the static loader.
            if ((this.pType != null)) {
              // Example: "text/css" gives TEXT, so isText is true with no marker.
              // "image/svg+xml_text" gives IMAGE, and the marker makes it text.
              this.pIsText = ((this.pType.isText() 
                          || (addOn != 0)) ? 1 : 0) != 0;
            }
            else if (sTest) {
              global::java.lang.System.@out.println((("Unknown type mime" + ("[" + this.pMimeType)) 
                              + "]"));
            }
          }
          // Reached for every accepted call, so the extension is always listed once the identifier
          // and family are set.
          this.pExtensions.add(aExt);
          return true;
        }
      }
      return false;
    }
    
    /// <summary>
    /// Case-insensitive, whitespace-trimmed linear search over this type's extensions; a null
    /// argument is false.
    /// </summary>
    [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 113, 66, 102, 110, 127, 2, 110})]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual bool hasExt(string aExt) {
      if ((aExt == null)) {
        return false;
      }
      // Normalizes the query the same way addExt normalizes stored extensions, so " HTML " finds
      // "html".
      aExt = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_toLowerCase(aExt));
      global::java.util.Iterator iter = this.pExtensions.iterator();
      while (true) {
        if (!iter.hasNext()) {
          break;
        }
        string mimeExt = ((string)iter.next());
        // Stored values are already normalized, so a plain equality check is enough.
        if (java.lang.String.instancehelper_equals(mimeExt, ((object)(aExt)))) {
          return true;
        }
      }
      return false;
    }
    
    [global::IKVM.Attributes.LineNumberTableAttribute(131)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual string getDefaultExt() {
      // Falls back to the first extension in acceptance order. Example: extensions [jpeg, jpg]
      // with pDefExt "jpg" give "jpg", and with pDefExt null give "jpeg". On an instance with no
      // extensions, the get(0) call throws.
      return ((this.pDefExt != null) ? this.pDefExt : ((string)this.pExtensions.get(0)));
    }
    
    /// <summary>
    /// One line of diagnostics: identifier, text flag, default extension, and the other extensions
    /// joined by commas when there are more than one. Example: "image/jpeg - isText[false] -
    /// defExt[jpg] - others[jpeg,jpe]".
    /// </summary>
    [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 107, 130, 127, 39, 114, 103, 104, 
            127, 3, 107, 114, 138, 99, 159, 16, 
            127, 35})]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual string toStringDescr() {
      // The text flag appears as "true" or "false". The default comes from getDefaultExt, so it is
      // filled even without a "_def" marker.
      java.lang.StringBuilder buff = new java.lang.StringBuilder().append(this.pMimeType).append(" - isText[").append(this.pIsText).append("] - defExt[").append(this.getDefaultExt()).append("]");
      // With a single extension, that extension is the default, so no others field is written.
      if ((this.pExtensions.size() > 1)) {
        java.lang.StringBuilder others = new java.lang.StringBuilder();
        // Read once, outside the loop, so every comparison uses the same value.
        string defExt = this.getDefaultExt();
        global::java.util.Iterator iter = this.pExtensions.iterator();
        while (true) {
          if (!iter.hasNext()) {
            break;
          }
          string ext = ((string)iter.next());
          // The default is left out of the others list by equality, so each extension appears once
          // across the two fields.
          if (!java.lang.String.instancehelper_equals(ext, ((object)(defExt)))) {
            // A comma goes before each extension except the first one written, so there is no
            // leading or trailing comma.
            if ((others.length() != 0)) {
              others.append(',');
            }
            others.append(ext);
          }
        }
        buff.append(" - others[").append(((object)(others))).append("]");
      }
      // Only when sTest is on, flags binary types whose identifier contains "htm" or "xml" as
      // possible text types.
      if ((sTest && (!this.pIsText))) {
        // A plain substring test on the identifier, so "application/xhtml+xml" matches both
        // patterns and still gets a single notice.
        if (((java.lang.String.instancehelper_indexOf(this.pMimeType, "htm") != -1) 
                    || (java.lang.String.instancehelper_indexOf(this.pMimeType, "xml") != -1))) {
          buff.append(" - !!! Could be a text file");
        }
      }
      return buff.toString();
    }
    
    [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 99, 98, 102})]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static global::com.lornetro.util.rsrc.CXMimeType getMimeType(string aMime) {
      // A null argument returns null rather than reaching the map.
      if ((aMime == null)) {
        return null;
      }
      // Lowercased but not trimmed, so " text/html" finds nothing while "TEXT/HTML" matches.
      // During loading the table is still partial, so an identifier not yet seen also gives null.
      return ((global::com.lornetro.util.rsrc.CXMimeType)global::com.lornetro.util.rsrc.CXMimeType.sMimeTypes.get(java.lang.String.instancehelper_toLowerCase(aMime)));
    }
    
    [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 127, 66, 233, 55, 109, 104, 104, 
            104, 232, 70, 108, 138})]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private CXMimeType(string aExt, string aMimeType) {
      // The list starts with room for two, the usual count of extensions per type.
      this.pExtensions = new java.util.ArrayList(2);
      this.pDefExt = null;
      this.pMimeType = null;
      this.pType = null;
      this.pIsText = false;
      {
        // The result of addExt is not kept. The static initializer checks isValid afterwards to
        // decide whether to register the instance.
        if ((aMimeType != null)) {
          if ((!(java.lang.String.instancehelper_isEmpty(aMimeType)))) {
            this.addExt(aExt, aMimeType);
          }
        }
      }
    }
    
    [global::IKVM.Attributes.LineNumberTableAttribute(101)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private bool isValid() {
      // The family test is what usually decides validity. An identifier without a known "family/"
      // part leaves pType null, so the instance is rejected here.
      return ((this.pMimeType != null) 
                  && (java.lang.String.instancehelper_length(this.pMimeType) != 0) 
                  && (this.pType != null));
    }
    
    [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 98, 162, 127, 6, 236, 72, 103, 
            116, 114, 15, 201})]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string getMimeTypeDescr() {
      // The array is sized from the same map it is filled from, so toArray fills it exactly.
      global::com.lornetro.util.rsrc.CXMimeType[] mimeTypeList = ((global::com.lornetro.util.rsrc.CXMimeType[])global::com.lornetro.util.rsrc.CXMimeType.sMimeTypes.values().toArray(new global::com.lornetro.util.rsrc.CXMimeType[global::com.lornetro.util.rsrc.CXMimeType.sMimeTypes.size()]));
      // Identifiers are unique keys in sMimeTypes, so no two entries compare equal and the order
      // is fully determined. An empty table yields an empty string.
      java.util.Arrays.sort(mimeTypeList, new global::com.lornetro.util.rsrc.CXMimeType.MimeTypeComparator());
      java.lang.StringBuilder buff = new java.lang.StringBuilder();
      global::com.lornetro.util.rsrc.CXMimeType[] list = mimeTypeList;
      int count = list.Length;
      int index = 0;
      while (true) {
        if ((index >= count)) {
          break;
        }
        global::com.lornetro.util.rsrc.CXMimeType mimeType = list[index];
        // A newline goes between entries only, so the result has no trailing newline.
        if ((buff.length() != 0)) {
          buff.append('\n');
        }
        buff.append(mimeType.toStringDescr());
        index += 1;
      }
      return buff.toString();
    }

    [global::IKVM.Attributes.LineNumberTableAttribute(106)]
    public virtual bool isText() {
      // Fixed by the first accepted addExt call. Later "_text" markers do not change it.
      return this.pIsText;
    }

    [global::IKVM.Attributes.LineNumberTableAttribute(111)]
    public virtual bool isBinary() {
      // The exact complement of isText. An instance counts as binary when its family is not TEXT
      // and no "_text" marker came with its first accepted value.
      return (!(this.pIsText));
    }

    [global::IKVM.Attributes.LineNumberTableAttribute(126)]
    public virtual global::com.lornetro.util.rsrc.CXMimeType.EXType getType() {
      // Non-null for every instance found in either table, because isValid requires a family
      // before registration.
      return this.pType;
    }

    [global::IKVM.Attributes.LineNumberTableAttribute(160)]
    public override string toString() {
      // Returns the bare identifier, the same value as getIdentifier, so string concatenation
      // shows a value such as "image/png".
      return this.pMimeType;
    }
    
    [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 101, 162, 102})]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static global::com.lornetro.util.rsrc.CXMimeType getMimeTypeFromExt(string aExt) {
      // A null argument returns null rather than reaching the map.
      if ((aExt == null)) {
        return null;
      }
      // The argument is lowercased but not trimmed. Keys were stored exactly as the bundle spelled
      // them, so only a bundle key already in lowercase can match.
      return ((global::com.lornetro.util.rsrc.CXMimeType)global::com.lornetro.util.rsrc.CXMimeType.sExtToMime.get(java.lang.String.instancehelper_toLowerCase(aExt)));
    }
    
    [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 138, 98, 103, 112, 144, 123, 110, 
            145, 127, 7, 120, 110, 107, 106, 104, 
            108, 106, 112, 122, 159, 46, 159, 54, 
            102, 153})]
    static CXMimeType() {
      // Full class name with its package, for example "com.lornetro.util.rsrc.CXMimeType",
      // compared next against the simple name.
      string classname = global::ikvm.@internal.ClassLiteral<com.lornetro.util.rsrc.CXMimeType>.Value.getName();
      int pos_ = java.lang.String.instancehelper_indexOf(classname, global::ikvm.@internal.ClassLiteral<com.lornetro.util.rsrc.CXMimeType>.Value.getSimpleName());
      // The bundle is loaded only when the simple name starts after index 0 of the full name,
      // which means the class sits inside a package. Otherwise the maps stay empty and every
      // lookup returns null.
      if (((pos_ != -1) 
                  && (pos_ != 0))) {
        // The base name ends up as the package name plus ".PXExtToMime". Locale and loading rules
        // are those of ResourceBundle.getBundle.
        string packageName_ = global::ikvm.@internal.ClassLiteral<com.lornetro.util.rsrc.CXMimeType>.Value.getPackage().getName();
        // The bundle name is built from this class's own package, so moving the class also moves
        // where the bundle must be found.
        java.util.ResourceBundle rb = java.util.ResourceBundle.getBundle((packageName_ + ".PXExtToMime"), global::com.lornetro.util.rsrc.CXMimeType.callerId());
        // The bundle's key order is not set here. It decides which extension comes first in each
        // instance's list and which "_def" is applied last.
        global::java.util.Iterator iter = rb.keySet().iterator();
        while (true) {
          if (!iter.hasNext()) {
            break;
          }
          string ext = ((string)iter.next());
          // The value may carry suffixes such as "_def" or "_text". The raw value is passed on so
          // addExt can read them.
          string mimeType = rb.getString(ext);
          // The existing type is found with the bundle value lowercased, trimmed and stripped of
          // any suffix, so it matches the identifier stored by addExt.
          string mimeKey = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_toLowerCase(mimeType));
          // Unlike addExt, this strip has no minimum position. A value with an early "_" is still
          // looked up here and then refused by addExt.
          int sfx = java.lang.String.instancehelper_indexOf(mimeKey, '_');
          global::com.lornetro.util.rsrc.CXMimeType mt = com.lornetro.util.rsrc.CXMimeType.getMimeType(((sfx != -1) ? java.lang.String.instancehelper_substring(mimeKey, 0, sfx) : mimeKey));
          {
            // An instance that failed isValid is never stored. A later entry with the same
            // identifier therefore starts a fresh instance instead of joining a rejected one.
            if (mt == null) {
              mt = new global::com.lornetro.util.rsrc.CXMimeType(ext, mimeType);
              // The creating extension goes into sExtToMime here. Because of the put on the next
              // map, a later valid instance with the same identifier replaces an earlier one.
              if (mt.isValid()) {
                global::com.lornetro.util.rsrc.CXMimeType.sExtToMime.put(ext, ((global::com.lornetro.util.rsrc.CXMimeType)mt));
                global::com.lornetro.util.rsrc.CXMimeType.sMimeTypes.put(mt.getIdentifier(), ((global::com.lornetro.util.rsrc.CXMimeType)mt));
              }
              else if (global::com.lornetro.util.rsrc.CXMimeType.sTest) {
                global::java.lang.System.@out.println((((("MimeType" + (" [" + mimeType)) 
                                + "] - Ext") 
                                + (" [" + ext)) 
                                + "] is not valid"));
              }
            }
            else {
              {
                // Extensions added here join the existing type's list and are put into
                // sExtToMime.
                if (mt.addExt(ext, mimeType)) {
                  // Bundle keys are distinct. So addExt refuses an extension here for being
                  // present only when two keys differ just by case or surrounding spaces, and the
                  // earlier mapping then stays in place.
                  global::com.lornetro.util.rsrc.CXMimeType.sExtToMime.put(ext, ((global::com.lornetro.util.rsrc.CXMimeType)mt));
                }
                else if (global::com.lornetro.util.rsrc.CXMimeType.sTest) {
                  global::java.lang.System.@out.println((((("MimeType" + (" [" + mimeType)) 
                                  + "] - Ext") 
                                  + ("[" + ext)) 
                                  + "] is not valid"));
                }
              }
            }
          }
        }
        // Runs once, after every bundle key has been processed, so the listing shows the final
        // state of both tables.
        if (sTest) {
          global::java.lang.System.@out.println(com.lornetro.util.rsrc.CXMimeType.getMimeTypeDescr());
        }
      }
    }
    
    /// <summary>
    /// Lazily created identity for the bundle lookup in the static initializer. It is not guarded
    /// by a lock, which matters only if it is first reached from more than one thread.
    /// </summary>
    internal static global::ikvm.@internal.CallerID callerId() {
      // The check and the assignment are separate steps, so two first callers could each create an
      // identity. Either one serves the bundle lookup.
      if ((sCallerId == null)) {
        sCallerId = new global::com.lornetro.util.rsrc.CXMimeType.CallerIdentity();
      }
      return sCallerId;
    }
    
    /// <summary>
    /// Orders instances by identifier, used to sort the listing in getMimeTypeDescr.
    /// </summary>
    [global::IKVM.Attributes.SignatureAttribute(@"Ljava/lang/Object;Ljava/util/Comparator<Lcom/lornetro/util/rsrc/CXMimeType;>;")]
    [global::IKVM.Attributes.EnclosingMethodAttribute(null, "getMimeTypeDescr", "()Ljava.lang.String;")]
    [global::IKVM.Attributes.InnerClassAttribute(null, 0)]
    internal class MimeTypeComparator : java.lang.Object, global::java.util.Comparator {
      
      [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
              159, 96, 66, 105})]
      [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public virtual int compare(com.lornetro.util.rsrc.CXMimeType o1, com.lornetro.util.rsrc.CXMimeType o2) {
        // A null on either side always sorts after, even when both are null. Entries come from map
        // values that are never null, so this path does not arise there.
        if (((o1 == null) 
                    || (o2 == null))) {
          return 1;
        }
        // Plain String.compareTo, which is case-sensitive; identifiers are already lowercased.
        return java.lang.String.instancehelper_compareTo(o1.getIdentifier(), o2.getIdentifier());
      }
      
      [global::IKVM.Attributes.LineNumberTableAttribute(181)]
      [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal MimeTypeComparator() {
      }

      /// <summary>
      /// Untyped entry point of java.util.Comparator that forwards to the typed compare. The casts
      /// throw if an argument is not a CXMimeType.
      /// </summary>
      [global::IKVM.Attributes.LineNumberTableAttribute(181)]
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
      [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public virtual int compare(object aFirst, object aSecond) {
        return this.compare((global::com.lornetro.util.rsrc.CXMimeType)aFirst, (global::com.lornetro.util.rsrc.CXMimeType)aSecond);
      }
      /// <summary>
      /// These members forward Comparator's default methods, such as reversed and the thenComparing
      /// variants, to the interface's shared implementations. None adds ordering logic of its own.
      /// </summary>
      [global::IKVM.Attributes.HideFromJavaAttribute(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
      public virtual global::java.util.Comparator thenComparing(global::java.util.Comparator other) => global::java.util.Comparator.__n992a14a2cb15bee3f22bad92((java.util.Comparator)this, other);
      [global::IKVM.Attributes.HideFromJavaAttribute(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
      public virtual global::java.util.Comparator reversed() => global::java.util.Comparator.__n0fc25931f46fc65a052dbe47((java.util.Comparator)this);
      [global::IKVM.Attributes.HideFromJavaAttribute(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
      public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function keyExtractor, global::java.util.Comparator keyComparator) => global::java.util.Comparator.__n992a14a2cb15bee3f22bad92((java.util.Comparator)this, keyExtractor, keyComparator);
      [global::IKVM.Attributes.HideFromJavaAttribute(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
      public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function keyExtractor) => global::java.util.Comparator.__n992a14a2cb15bee3f22bad92((java.util.Comparator)this, keyExtractor);
      [global::IKVM.Attributes.HideFromJavaAttribute(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
      public virtual global::java.util.Comparator thenComparingInt(global::java.util.function.ToIntFunction keyExtractor) => global::java.util.Comparator.__nb04b953c84fde04b7646fdaf((java.util.Comparator)this, keyExtractor);
      [global::IKVM.Attributes.HideFromJavaAttribute(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
      public virtual global::java.util.Comparator thenComparingLong(global::java.util.function.ToLongFunction keyExtractor) => global::java.util.Comparator.__na9863834c1fecd6e3862a9ac((java.util.Comparator)this, keyExtractor);
      [global::IKVM.Attributes.HideFromJavaAttribute(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
      public virtual global::java.util.Comparator thenComparingDouble(global::java.util.function.ToDoubleFunction keyExtractor) => global::java.util.Comparator.__nf585929e0bbd59de4c59f838((java.util.Comparator)this, keyExtractor);
      /// <summary>
      /// Equality stays the identity test inherited from java.lang.Object, so two comparators are
      /// equal only if they are the same object.
      /// </summary>
      bool global::java.util.Comparator.equals(object obj) => base.equals(obj);
    }
    
    /// <summary>
    /// Top-level media type families. Each constant carries a lowercase id that getType matches,
    /// followed by "/", anywhere in an identifier.
    /// </summary>
    [global::System.Serializable()]
    [global::IKVM.Attributes.SignatureAttribute(@"Ljava/lang/Enum<Lcom/lornetro/util/rsrc/CXMimeType$EXType;>;")]
    [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
    [global::IKVM.Attributes.InnerClassAttribute(null, global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Enum)]
    public sealed class EXType : java.lang.Enum {
      
      /// <summary>
      /// Backing fields of the eleven constants, all set in the static constructor and exposed
      /// read-only through the properties below.
      /// </summary>
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
      internal static global::com.lornetro.util.rsrc.CXMimeType.EXType sApplication;
      
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
      internal static global::com.lornetro.util.rsrc.CXMimeType.EXType sAudio;
      
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
      internal static global::com.lornetro.util.rsrc.CXMimeType.EXType sFont;
      
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
      internal static global::com.lornetro.util.rsrc.CXMimeType.EXType sImage;
      
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
      internal static global::com.lornetro.util.rsrc.CXMimeType.EXType sMessage;
      
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
      internal static global::com.lornetro.util.rsrc.CXMimeType.EXType sModel;
      
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
      internal static global::com.lornetro.util.rsrc.CXMimeType.EXType sMultipart;
      
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
      internal static global::com.lornetro.util.rsrc.CXMimeType.EXType sPlugin;
      
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
      internal static global::com.lornetro.util.rsrc.CXMimeType.EXType sText;
      
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
      internal static global::com.lornetro.util.rsrc.CXMimeType.EXType sVideo;
      
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
      internal static global::com.lornetro.util.rsrc.CXMimeType.EXType sXWorld;
      
      /// <summary>
      /// Lowercase family id, such as "image", matched with a trailing "/" by isType.
      /// </summary>
      private string pId;
      
      /// <summary>
      /// All constants in declaration order. getType walks a copy of it from values().
      /// </summary>
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
      private static global::com.lornetro.util.rsrc.CXMimeType.EXType[] sValues;
      
      /// <summary>
      /// Read-only access to the constant. It returns the field the static constructor set.
      /// </summary>
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
      public static global::com.lornetro.util.rsrc.CXMimeType.EXType APPLICATION {
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        get {
          return sApplication;
        }
      }
      
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
      public static global::com.lornetro.util.rsrc.CXMimeType.EXType AUDIO {
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        get {
          return sAudio;
        }
      }
      
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
      public static global::com.lornetro.util.rsrc.CXMimeType.EXType FONT {
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        get {
          return sFont;
        }
      }
      
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
      public static global::com.lornetro.util.rsrc.CXMimeType.EXType IMAGE {
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        get {
          return sImage;
        }
      }
      
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
      public static global::com.lornetro.util.rsrc.CXMimeType.EXType MESSAGE {
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        get {
          return sMessage;
        }
      }
      
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
      public static global::com.lornetro.util.rsrc.CXMimeType.EXType MODEL {
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        get {
          return sModel;
        }
      }
      
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
      public static global::com.lornetro.util.rsrc.CXMimeType.EXType MULTIPART {
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        get {
          return sMultipart;
        }
      }
      
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
      public static global::com.lornetro.util.rsrc.CXMimeType.EXType PLUGIN {
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        get {
          return sPlugin;
        }
      }
      
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
      public static global::com.lornetro.util.rsrc.CXMimeType.EXType TEXT {
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        get {
          return sText;
        }
      }
      
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
      public static global::com.lornetro.util.rsrc.CXMimeType.EXType VIDEO {
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        get {
          return sVideo;
        }
      }
      
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
      public static global::com.lornetro.util.rsrc.CXMimeType.EXType XWORLD {
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        get {
          return sXWorld;
        }
      }
      
      [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
              159, 92, 66, 31, 160, 139})]
      static EXType() {
        // Each constant gets its enum name, its ordinal, and its family id. The ordinals 0 to 10
        // match the positions in sValues.
        sApplication = new CXMimeType.EXType("APPLICATION", 0, "application");
        sAudio = new CXMimeType.EXType("AUDIO", 1, "audio");
        sFont = new CXMimeType.EXType("FONT", 2, "font");
        sImage = new CXMimeType.EXType("IMAGE", 3, "image");
        sMessage = new CXMimeType.EXType("MESSAGE", 4, "message");
        sModel = new CXMimeType.EXType("MODEL", 5, "model");
        sMultipart = new CXMimeType.EXType("MULTIPART", 6, "multipart");
        sPlugin = new CXMimeType.EXType("PLUGIN", 7, "plugin");
        sText = new CXMimeType.EXType("TEXT", 8, "text");
        sVideo = new CXMimeType.EXType("VIDEO", 9, "video");
        // The only id with a hyphen, matching identifiers such as "x-world/x-vrml".
        sXWorld = new CXMimeType.EXType("XWORLD", 10, "x-world");
        // Array order sets the search order in getType, so on multiple matches the earlier family
        // wins.
        sValues = new CXMimeType.EXType[] {sApplication, sAudio, sFont, sImage, sMessage, sModel, sMultipart, sPlugin, sText, sVideo, sXWorld};
      }
      
      /// <summary>
      /// Internal entry point that lets the outer class reach the private getType.
      /// </summary>
      [global::IKVM.Attributes.LineNumberTableAttribute(198)]
      [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
      [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal static global::com.lornetro.util.rsrc.CXMimeType.EXType getTypeOf(string aMimeType) {
        return global::com.lornetro.util.rsrc.CXMimeType.EXType.getType(aMimeType);
      }
      
      [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
              159, 90, 130, 107, 104})]
      [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      [global::IKVM.Attributes.SignatureAttribute(@"(Ljava/lang/String;)V")]
      private EXType(string str, int i, string aId) : 
              base(str, i) {
        // The id is stored as given and compared later without case folding. That works because
        // addExt lowercases identifiers before the family lookup.
        this.pId = aId;
        global::System.GC.KeepAlive(this);
      }
      
      [global::IKVM.Attributes.LineNumberTableAttribute(198)]
      [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public static global::com.lornetro.util.rsrc.CXMimeType.EXType valueOf(string name) {
        // Looks up by constant name, such as "TEXT", not by id, such as "text". Per
        // java.lang.Enum.valueOf, an unknown name throws IllegalArgumentException.
        return ((global::com.lornetro.util.rsrc.CXMimeType.EXType)java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<com.lornetro.util.rsrc.CXMimeType.EXType>.Value, name));
      }
      
      [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
              159, 72, 162, 102, 116, 44, 135})]
      [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private static global::com.lornetro.util.rsrc.CXMimeType.EXType getType(string aMimeType) {
        // Null gives null, which the caller treats as an unknown family.
        if ((aMimeType == null)) {
          return null;
        }
        // values() returns a fresh copy on each call, so every lookup allocates one array of
        // eleven entries.
        global::com.lornetro.util.rsrc.CXMimeType.EXType[] types = global::com.lornetro.util.rsrc.CXMimeType.EXType.values();
        int count = types.Length;
        int index = 0;
        while (true) {
          if ((index >= count)) {
            break;
          }
          global::com.lornetro.util.rsrc.CXMimeType.EXType type = types[index];
          // The first matching constant is returned. Example: "message/rfc822" is tested against
          // application, audio, font and image before it matches MESSAGE at position 4.
          // "chemical/x-pdb" matches none and returns null.
          if (type.isType(aMimeType)) {
            return type;
          }
          index += 1;
        }
        return null;
      }
      
      [global::IKVM.Attributes.LineNumberTableAttribute(198)]
      [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public static global::com.lornetro.util.rsrc.CXMimeType.EXType[] values() {
        // A copy, so callers cannot reorder or replace entries in the shared array that getType
        // walks.
        return (global::com.lornetro.util.rsrc.CXMimeType.EXType[])global::com.lornetro.util.rsrc.CXMimeType.EXType.sValues.Clone();
      }
      
      [global::IKVM.Attributes.LineNumberTableAttribute(221)]
      public string getId() {
        // Returns the lowercase id given at construction, such as "x-world" for XWORLD.
        return this.pId;
      }
      
      [global::IKVM.Attributes.LineNumberTableAttribute(216)]
      [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private bool isType(string aMimeType) {
        // A substring match rather than a prefix match. "x-world/x-vrml" matches XWORLD, and an
        // identifier that holds two family ids resolves by array order. The "/" keeps a bare id
        // such as "text" inside "context" from matching.
        return ((aMimeType != null) 
                    && (java.lang.String.instancehelper_indexOf(aMimeType, this.pId + "/") >= 0));
      }
      
      /// <summary>
      /// This predicate and the ones below compare by reference. Each enum constant exists once, so
      /// reference equality identifies the family.
      /// </summary>
      [global::IKVM.Attributes.LineNumberTableAttribute(226)]
      public bool isApplication() {
        return (this == CXMimeType.EXType.APPLICATION);
      }
      
      [global::IKVM.Attributes.LineNumberTableAttribute(231)]
      public bool isAudio() {
        return (this == CXMimeType.EXType.AUDIO);
      }
      
      [global::IKVM.Attributes.LineNumberTableAttribute(236)]
      public bool isFont() {
        return (this == CXMimeType.EXType.FONT);
      }
      
      [global::IKVM.Attributes.LineNumberTableAttribute(241)]
      public bool isImage() {
        return (this == CXMimeType.EXType.IMAGE);
      }
      
      [global::IKVM.Attributes.LineNumberTableAttribute(246)]
      public bool isMessage() {
        return (this == CXMimeType.EXType.MESSAGE);
      }
      
      [global::IKVM.Attributes.LineNumberTableAttribute(251)]
      public bool isModel() {
        return (this == CXMimeType.EXType.MODEL);
      }
      
      [global::IKVM.Attributes.LineNumberTableAttribute(256)]
      public bool isMultiPart() {
        return (this == CXMimeType.EXType.MULTIPART);
      }
      
      [global::IKVM.Attributes.LineNumberTableAttribute(261)]
      public bool isPlugin() {
        return (this == CXMimeType.EXType.PLUGIN);
      }
      
      [global::IKVM.Attributes.LineNumberTableAttribute(266)]
      public bool isText() {
        return (this == CXMimeType.EXType.TEXT);
      }
      
      [global::IKVM.Attributes.LineNumberTableAttribute(271)]
      public bool isVideo() {
        return (this == CXMimeType.EXType.VIDEO);
      }
      
      [global::IKVM.Attributes.LineNumberTableAttribute(276)]
      public bool isXWorld() {
        return (this == CXMimeType.EXType.XWORLD);
      }
    }
    
    /// <summary>
    /// Marker passed as the caller to ResourceBundle.getBundle in the static initializer.
    /// </summary>
    private sealed class CallerIdentity : global::ikvm.@internal.CallerID {
      /// <summary>
      /// Carries no state. Only its identity is passed to the bundle lookup.
      /// </summary>
      internal CallerIdentity() {
      }
    }
  }
}
