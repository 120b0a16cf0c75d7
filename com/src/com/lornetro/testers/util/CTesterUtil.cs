/*
 * Runs a console test bench for shared utility code: character classes, charsets, locales and
 * language tables, regular expressions, byte buffers, logging and log search, exception
 * formatting, fonts and argument tokenizing. monitorCommand receives a command word, the full line
 * and a tokenizer from which the chosen display method reads its optional arguments. Each display
 * method prints through the inherited addLine family, and most end with addLineAndPrompt. The byte
 * buffer commands share testOneBuffer and putInBuffer, which load, clear, partly delete and reload
 * a buffer while timing each step. The log command writes through three loggers, and findlog reads
 * back the files of the basic one. Both therefore rely on the shared basic name, pattern and count
 * set up in the static constructor.
 */
using System;
using System.Text;

using ikvm.@internal;

using IKVM.Attributes;

using IKVM.Runtime;

namespace com.lornetro.testers.util {
    /// <summary>
    /// Extends the base console tester and overrides its hooks for help text, version, corrections,
    /// trace name, setup, teardown and command dispatch; the private display methods hold the
    /// actual tests.
    /// </summary>
    public class CTesterUtil : com.lornetro.util.tester.CConsoleTester {
        /// <summary>
        /// Command words compared in monitorCommand. Each one selects a single display method; the
        /// same constants also feed the help text built in buildHelp.
        /// </summary>
        private const string CMDE_CHAR_KIND = "charskind";
        private const string CMDE_CHARSETS_DUMP = "charsetslist";
        private const string CMDE_CHARSETS_TEST = "charsets";
        private const string CMDE_CHINESE = "chinese";
        private const string CMDE_CONV = "conv";
        private const string CMDE_EXCEPTION = "exception";
        private const string CMDE_FIND = "find";
        private const string CMDE_FONTS = "fonts";
        private const string CMDE_FORMATEDLOG = "flog";
        private const string CMDE_LANGS = "langues";
        private const string CMDE_LANGS_DUMP = "languesdump";
        private const string CMDE_LANGS_XML = "languesxml";
        private const string CMDE_LANGSLIBS = "langueslibs";
        private const string CMDE_LOCALES = "locales";
        private const string CMDE_STREAM = "stream";
        private const string CMDE_STRING = "string";
        private const string CMDE_REG = "reg";
        private const string CMDE_STRIP = "strip";
        private const string CMDE_TOKARGS = "tokargs";
        private const string CMDE_LOG = "log";
        private const string CMDE_FINDLOG = "findlog";
        private const string CMDE_BBUFFMEM = "bbuff";

        /// <summary>
        /// Filled in the static constructor and returned as is by getCorrections, so callers
        /// receive this array itself rather than a copy.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static string[] CORRECTIONS;
        internal const string STR_ACCENT = "&éèàùïäëöüâêîûô";
        internal const string STR_ALPHA = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        internal const string STR_CONTROL = "\t\n\r ";
        internal const string STR_PONCT = ",;:!?./§*µ$£%^¨~#{[|`\\^@]}=)_-('\"";
        /// <summary>
        /// STR_TEST is STR_ALPHA, STR_ACCENT, STR_PONCT and STR_CONTROL joined in that order.
        /// displayCharsKind uses it when no argument is given, so every character kind gets a line
        /// in the listing.
        /// </summary>
        internal const string STR_TEST = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789&éèàùïäëöüâêîûô,;:!?./§*µ$£%^¨~#{[|`\\^@]}=)_-('\"\t\n\r ";
        /// <summary>
        /// Returned unchanged by getVersion.
        /// </summary>
        private const string VERSION = "2001/04/10,12:00:00,000";

        /// <summary>
        /// Sample paragraph that displayFind checks its rule text against. The default rules look
        /// for words that occur in it, so the match result depends on this exact text.
        /// </summary>
        internal const string TEXT = "Le moins que l\u0092on puisse dire c\u0092est que la France n\u0092est pas encore à la hauteur des Etats-Unis ou même de la Chine ou de la Corée pour l\u0092innovation internet. Sans peur de me tromper, je pense qu\u0092on peut clairement dire que l\u0092essentiel de l\u0092innovation internet vient des Etats-Unis même si l\u0092Europe a donné naissance à quelques belles réussites (dont Skype et le prometteur FON ). Alors où en est la France ?";

        /// <summary>
        /// The basic logger in displayLog writes with this pattern, and the requester in
        /// displayLogFind reads with it, together with LOG_BASIC_NAME and LOG_BASIC_COUNT. Changing
        /// one side alone leaves findlog looking at the wrong files.
        /// </summary>
        private const string LOG_BASIC_PATTERN = "FILES/test/CTesterUtil_log_%g.txt";
        /// <summary>
        /// Set in the static constructor to the class's simple name plus "_BASIC". displayLog
        /// builds basicLoggerName the same way from the runtime class, so for an instance of this
        /// exact class the two texts are equal.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static string LOG_BASIC_NAME;
        /// <summary>
        /// Default file count for the log command when no third argument is given, and the fixed
        /// count findlog always searches with.
        /// </summary>
        private const int LOG_BASIC_COUNT = 10;

        /// <summary>
        /// Default upper bound on records returned by findlog when no second argument is given.
        /// </summary>
        private const int MAXRESULT = 20;

        /// <summary>
        /// Returns an iterator over the canonical names of every charset the runtime provides.
        /// availableCharsets gives a map sorted by name, so the names come back in that order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Signature("()Ljava/util/Iterator<Ljava/lang/String;>;")]
        [LineNumberTable(137)]
        public static java.util.Iterator getSupportedEncodings() {
            return java.nio.charset.Charset.availableCharsets().keySet().iterator();
        }

        /// <summary>
        /// Hands the command-line arguments to the base console tester and adds no setup of its
        /// own.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Throws(new string[] { "com.lornetro.util.tester.CTesterException" })]
        [LineNumberTable(new byte[] { 159, 103, 130, 106 })]
        public CTesterUtil(string[] aArgs) : base(aArgs) {
            return;
        }

        /// <summary>
        /// Creates a file-backed buffer under FILES/buffer with the given name, runs the shared
        /// load and delete sequence on it, and returns it so the caller can dump its bytes. aSize,
        /// aNb1, aNb2, aNb3 and aNb4 pass straight through to testOneBuffer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.lang.Exception" })]
        [LineNumberTable(new byte[] { 159, 59, 66, 159, 28, 127, 7, 105, 136, 120, 106, 146 })]
        private com.lornetro.util.IBytesBuffer testOneBufferFile(string aFileName, int aDefaultBlocSize, int aSize, int aNb1, int aNb2, double aNb3, int aNb4) {
            addLine("=== test=[" + aFileName + "]. Taille du buffer tempon=[" + aDefaultBlocSize + "] octets");
            // The path is relative, so java.io.File resolves it against the process working
            // directory.
            java.io.File file = new java.io.File("FILES/buffer/" + aFileName);
            // Any file left by an earlier run is removed so the file-backed buffer starts empty
            // and the sizes printed are those of this run only.
            if (file.exists())
            {
                file.delete();
            }
            // Runs with 1000 or more packets in the first load use the null tracer so per-packet
            // tracing does not swamp the console or the timings; smaller runs trace through the
            // tester's tracer.
            com.lornetro.tracecli.ITracer tracer = aNb1 >= 1000 ? com.lornetro.tracecli.CTracerNull.getInstance() : getTracer();
            // The buffer is given the file and aDefaultBlocSize as they stand. That includes the
            // -1 block size passed by one of the displayByteBuffer runs.
            com.lornetro.util.IBytesBuffer buffer = com.lornetro.util.CBytesBuffer.newBytesBuffer(tracer, file, aDefaultBlocSize);
            testOneBuffer(buffer, aSize, aNb1, aNb2, aNb3, aNb4);
            return buffer;
        }

        /// <summary>
        /// Runs the same sequence as testOneBufferFile on a buffer held in memory. The tracer here
        /// is always the tester's own, whatever the packet count, so large memory runs trace every
        /// packet.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.lang.Exception" })]
        [LineNumberTable(new byte[] { 159, 64, 98, 159, 12, 112, 145 })]
        private com.lornetro.util.IBytesBuffer testOneBufferMemory(int aDefaultBlocSize, int aSize, int aNb1, int aNb2, double aNb3, int aNb4) {
            addLine("=== test buffer mémoire. Taille des bloc=[" + aDefaultBlocSize + "] octets");
            // A length of -1 is passed in place of a file, which is what selects the memory-backed
            // buffer here.
            com.lornetro.util.IBytesBuffer buffer = com.lornetro.util.CBytesBuffer.newBytesBuffer(getTracer(), -1L, aDefaultBlocSize);
            testOneBuffer(buffer, aSize, aNb1, aNb2, aNb3, aNb4);
            return buffer;
        }

        /// <summary>
        /// Times a load equivalent to testOneBuffer's first step, done by growing a plain byte
        /// array with appendInExpendableBuffer so the result can be set beside the buffer classes.
        /// Only the load is timed; there is no delete or reload, and the grown array is dropped on
        /// return.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 72, 66, 159, 28, 136, 135, 104, 131, 100, 102, 115, 108, 101, 137, 106 })]
        private void testOldBuffer(int aSize, int aNb1) {
            addLine("* Chargement avec " + aNb1 + " paquets de " + aSize + " octets");
            // Unlike testOneBuffer, the packet array here is a full aSize bytes and buidBytesData
            // fills all of it. Each packet is therefore aSize letters with no newline.
            var wB1 = new byte[aSize];
            long n = java.lang.System.nanoTime();
            // Starts with room for one packet. From then on, whatever array
            // appendInExpendableBuffer returns is the one used for the next append.
            var bytes = new byte[aSize];
            int usedLength = 0;
            for (int i = 0; i < aNb1; ++i) {
                // The same array is refilled and returned, so no new packet array is allocated per
                // iteration.
                wB1 = buidBytesData(wB1, aSize, getByteData(i));
                // The returned array replaces bytes because the append may reallocate; usedLength tracks
                // the used length, not the array length.
                bytes = com.lornetro.util.CBytesFacilities.appendInExpendableBuffer(bytes, usedLength, wB1, 0, aSize);
                usedLength += aSize;
            }
            // Only the append loop is inside the timing. With 5000 packets of 1024 bytes that
            // covers 5,120,000 appended bytes.
            this.addLineDuration(n);
        }

        /// <summary>
        /// Maps a packet index to the byte each packet is filled with, so consecutive packets in a
        /// dump show consecutive letters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(430)]
        private byte getByteData(int aIdx) {
            // Packet letters cycle through the 26 capitals starting at code 65, so packet index 0
            // gives 65, index 25 gives 90 and index 26 wraps back to 65.
            int code = 65;
            int value = aIdx;
            int letterCount = 26;
            int letterOffset = value % letterCount;
            // byteValue keeps the low eight bits, and 65 to 90 fit unchanged. A negative aIdx
            // gives a negative remainder, so -1 yields 65 - 1 = 64.
            return (byte)new java.lang.Integer(code + letterOffset).byteValue();
        }

        /// <summary>
        /// Writes aByte into the first aLen slots of aWorkBuff and returns that same array. Slots
        /// at or past aLen keep their earlier values, and an aLen larger than the array throws an
        /// index error.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 32, 97, 68, 99, 101, 101, 135 })]
        private byte[] buidBytesData(byte[] aWorkBuff, int aLen, byte aByte) {
            for (int i = 0; i < aLen; i++) {
                aWorkBuff[i] = aByte;
            }
            return aWorkBuff;
        }

        /// <summary>
        /// Prints the time elapsed since aNanoStart. aNanoStart must come from System.nanoTime,
        /// since only differences between readings of that clock are meaningful.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 42, 98, 115, 114, 120 })]
        private void addLineDuration(long aNanoStart) {
            // Elapsed nanoseconds are divided by 1,000,000 to give milliseconds. BigDecimal keeps
            // the fraction, so 2,500,000 ns prints as 2.5 ms.
            var duration = new java.math.BigDecimal(java.lang.System.nanoTime() - aNanoStart);
            // Dividing by exactly 10^6 always gives a result with at most six decimals. The exact
            // BigDecimal divide therefore never meets a non-terminating quotient here.
            duration = duration.divide(new java.math.BigDecimal(1000000));
            this.addLineFormated(" Duration=[%,f]millisecs", new object[] { duration });
        }

        /// <summary>
        /// Runs the timed sequence shared by the buffer tests. It loads aNb1 packets, clears the
        /// buffer, loads aNb2, optionally removes a range, optionally loads aNb4 more, then closes
        /// the buffer and prints its size. Packets are numbered from 0 in every load, so each load
        /// restarts at the first letter. In the small run (50, 3, 7, 3.4, 5) the buffer holds 350
        /// bytes after the second load. It ends at 430 if the partial delete removes all 170 bytes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.lang.Exception" })]
        [LineNumberTable(new byte[] { 159, 54, 98, 170, 127, 28, 103, 107, 109, 136, 108, 103, 104, 109, 136, 127, 29, 103, 108, 109, 136, 110, 103, 120, 114, 127, 28, 108, 109, 168, 102, 103, 127, 29, 108, 109, 136, 103, 127, 4 })]
        private void testOneBuffer(com.lornetro.util.IBytesBuffer aBuffer, int aSize, int aNb1, int aNb2, double aNb3, int aNb4) {
            // The work buffer is one byte shorter than a packet: putInBuffer fills aSize - 1 bytes
            // and then appends a newline byte, so each packet adds exactly aSize bytes. A shorter
            // buffer would make buidBytesData write past its end.
            byte[] workBuff =new byte[aSize - 1];
            addLine("* Chargement avec " + aNb1 + " paquets de " + aSize + " octets");
            // Each step takes a fresh nanoTime reading, so every duration printed covers that step
            // alone, including the description call just before it.
            long n = java.lang.System.nanoTime();
            this.putInBuffer(aBuffer, workBuff, aNb1, aSize);
            addLine(aBuffer.toStringDescr());
            addLineDuration(n);
            addLine("* Vidage complet");
            n = java.lang.System.nanoTime();
            // The no-argument delete is the full clear. Everything after it writes into the same
            // buffer object, which is why its block size carries through.
            aBuffer.delete();
            addLine(aBuffer.toStringDescr());
            this.addLineDuration(n);
            this.addLine("* Chargement avec " + aNb2 + " paquets de " + aSize + " octets");
            n = java.lang.System.nanoTime();
            // The second load starts again at packet 0 with letter A; it does not continue from
            // the first load's letters.
            this.putInBuffer(aBuffer, workBuff, aNb2, aSize);
            addLine(aBuffer.toStringDescr());
            this.addLineDuration(n);
            // A zero or negative aNb3 skips the partial delete, which is how the large runs ask
            // for load, clear and reload only.
            if (aNb3 > 0.0) {
                n = java.lang.System.nanoTime();
                // The partial delete starts 2.2 packets in and removes aNb3 packets' worth of
                // bytes; with aSize 50 and aNb3 3.4 this deletes 170 bytes from offset 110. The
                // double is truncated toward zero by intValue.
                int deleteOffset = new java.lang.Double(2.2 * aSize).intValue();
                int deleteLength = new java.lang.Double(aNb3 * aSize).intValue();
                this.addLine("* Vidage partiel: supression de " + deleteLength + " octets à partir du " + deleteOffset + " eme");
                // Only here do offset and length reach the buffer. With the large runs this call
                // is never made, because they pass 0.0 for aNb3.
                aBuffer.delete(deleteOffset, deleteLength);
                addLine(aBuffer.toStringDescr());
                this.addLineDuration(n);
            }
            // A zero or negative aNb4 skips the final reload.
            if (aNb4 > 0) {
                n = java.lang.System.nanoTime();
                this.addLine("* Chargement avec " + aNb4 + " paquets de " + aSize + " octets");
                this.putInBuffer(aBuffer, workBuff, aNb4, aSize);
                addLine(aBuffer.toStringDescr());
                this.addLineDuration(n);
            }
            // The buffer is closed before getBytes is read for the final size, and callers still
            // call getBytes on it afterwards for the dump.
            aBuffer.close();
            // getBytes is read once, just for its length. The caller reads it again for the dump.
            this.addLineFormated(" Final size=[%,d]", new object[] { java.lang.Integer.valueOf(aBuffer.getBytes().Length) });
        }

        /// <summary>
        /// Appends aNbPacket packets to aBuffer, reusing aWorkBuff for every packet. addBytes
        /// receives the whole array, so its length must be exactly aPacketSize - 1 for each packet
        /// to come out at aPacketSize bytes; testOneBuffer sizes it that way. A zero or negative
        /// count adds nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.lang.Exception" })]
        [LineNumberTable(new byte[] { 159, 39, 162, 99, 101, 123, 106, 135 })]
        private void putInBuffer(com.lornetro.util.IBytesBuffer aBuffer, byte[] aWorkBuff, int aNbPacket, int aPacketSize) {
            for (int i = 0; i < aNbPacket; i++) {
                // Each packet is aPacketSize - 1 copies of one letter followed by byte 10 (a line
                // feed), so the buffer dump reads as one line per packet. With aPacketSize of 50
                // that gives 49 letters plus the newline.
                aBuffer.addBytes(buidBytesData(aWorkBuff, aPacketSize - 1, getByteData(i)));
                aBuffer.addByte(10);
            }
        }

        /// <summary>
        /// Joins all charset names with commas, with no spaces and no trailing comma. An empty set
        /// of charsets would give an empty string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 112, 130, 103, 108, 105, 106, 106, 149 })]
        public static string dumpSupportedEncodings() {
            java.util.Iterator iterator = getSupportedEncodings();
            var sb = new java.lang.StringBuilder(256);
            while (iterator.hasNext())
            {
                // Checking the builder's length instead of keeping a flag works because charset
                // names are never empty, so the builder only has length zero before the first
                // name.
                if (sb.length() > 0)
                {
                    sb.append(',');
                }
                sb.append((string)iterator.next());
            }
            return sb.toString();
        }

        /// <summary>
        /// Builds one row for a font: family, face name and logical name each passed with width 25,
        /// then the point size with width 10. That gives rows of matching width for displayFonts.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 158, 59, 130, 140, 112, 112, 112, 149 })]
        private string dumpFontInfo(java.awt.Font aFont) {
            var sb = new java.lang.StringBuilder(1024);
            com.lornetro.util.CStringFacilities.addAlignStringToLeftInSB(sb, aFont.getFamily(), 25);
            com.lornetro.util.CStringFacilities.addAlignStringToLeftInSB(sb, aFont.getFontName(), 25);
            com.lornetro.util.CStringFacilities.addAlignStringToLeftInSB(sb, aFont.getName(), 25);
            com.lornetro.util.CStringFacilities.addAlignStringToLeftInSB(sb, java.lang.String.valueOf(aFont.getSize()), 10);
            return sb.toString();
        }

        /// <summary>
        /// Prints a text table for one group of locales. A header of locale names sits between two
        /// border rows. After it comes one row per language known to CResources, giving its index,
        /// id and locale, then its name as rendered in each locale of the group.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            158, 47, 98, 100, 100, 164, 132, 104, 127, 48, 105, 55, 169, 142,
            104, 127, 48, 105, 62, 169, 142, 104, 127, 48, 105, 55, 169, 142,
            104, 104, 102, 109, 104, 106, 116, 106, 110, 106, 115, 106, 138, 105,
            125, 10, 233, 69, 238, 48, 236, 82
        })]
        private void languesdump(java.util.Locale[] aLocales) {
            // Every locale column is ten characters wide, followed by its separator.
            int width = 10;
            // 124 and 43 are the character codes of '|' and '+'. They are cast to char at each use
            // so they append as characters, not as numbers.
            int separatorChar = 124;
            int crossChar = 43;
            int localeCount = aLocales.Length;
            var sb = new java.lang.StringBuilder();
            // The fixed prefix gives the leading columns widths of two, three and five characters.
            // It closes them with a doubled cross, which matches the doubled separator in the data
            // rows.
            sb.append(new java.lang.StringBuilder().append((char)crossChar).append("--").append((char)crossChar).append("---").append((char)crossChar).append("-----").append((char)crossChar).append((char)crossChar).toString());
            for (int i = 0; i < localeCount; i++)
            {
                // The border repeats once per locale column so it lines up with the cells below.
                sb.append(com.lornetro.util.CStringFacilities.buildStringFromChar('-', width)).append((char)crossChar);
            }
            this.addLine(sb.toString());
            sb = new java.lang.StringBuilder();
            // The header leaves the three leading cells blank and names only the locale columns.
            sb.append(new java.lang.StringBuilder().append((char)separatorChar).append("  ").append((char)separatorChar).append("   ").append((char)separatorChar).append("     ").append((char)separatorChar).append((char)separatorChar).toString());
            for (int j = 0; j < localeCount; j++)
            {
                sb.append(com.lornetro.util.CStringFacilities.alignStringToLeft(aLocales[j].toString(), width)).append((char)separatorChar);
            }
            this.addLine(sb.toString());
            sb = new java.lang.StringBuilder();
            sb.append(new java.lang.StringBuilder().append((char)crossChar).append("--").append((char)crossChar).append("---").append((char)crossChar).append("-----").append((char)crossChar).append((char)crossChar).toString());
            for (int k = 0; k < localeCount; k++)
            {
                sb.append(com.lornetro.util.CStringFacilities.buildStringFromChar('-', width)).append((char)crossChar);
            }
            this.addLine(sb.toString());
            // The two arrays are read in parallel, with entry l of one belonging to entry l of the
            // other. The loop length comes from langsIds, so langsIdxs must be at least as long.
            int[] langsIdxs = com.lornetro.util.CResources.getLangsIdxs();
            string[] langsIds = com.lornetro.util.CResources.getLangsIds();
            int langCount = langsIds.Length;
            for (int l = 0; l < langCount; l++)
            {
                sb = new java.lang.StringBuilder();
                sb.append((char)separatorChar);
                // The index is padded to two digits to fit the two-character first column.
                sb.append(com.lornetro.util.CStringFacilities.padNumString(langsIdxs[l], 2));
                sb.append((char)separatorChar);
                // Id and locale text are appended without padding, so a row lines up with the
                // header only when they fill the three- and five-character widths.
                sb.append(langsIds[l]);
                sb.append((char)separatorChar);
                sb.append(com.lornetro.util.CResources.getLocaleFromLangId(langsIds[l]));
                sb.append((char)separatorChar);
                sb.append((char)separatorChar);
                for (int m = 0; m < localeCount; m++)
                {
                    // Each cell asks CResources for the language's name in that column's locale
                    // and pads it to the column width.
                    sb.append(com.lornetro.util.CStringFacilities.alignStringToLeft(com.lornetro.util.CResources.getLangLib(langsIds[l], aLocales[m]), width));
                    sb.append((char)separatorChar);
                }
                this.addLine(sb.toString());
            }
        }

        /// <summary>
        /// Turns a size such as "500", "2k" or "10m" into a byte count using decimal multiples.
        /// Those three examples give 500, 2,000 and 10,000,000.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.lang.Exception" })]
        [LineNumberTable(new byte[]
        {
            158, 128, 162, 105, 103, 131, 106, 101, 107, 135, 106, 101,
            107, 167, 136, 133
        })]
        private int sizeToLimit(string aFileSize) {
            // Lower-casing first lets "1M" and "1m" be read the same.
            aFileSize = java.lang.String.instancehelper_toLowerCase(aFileSize);
            // This default is always overwritten below; a parse failure throws rather than falling
            // back to it.
            int result = 100000;
            int multiplier = 1;
            // Everything from the first 'm' onwards is dropped, so any text after the unit letter
            // is ignored.
            int unitPos = java.lang.String.instancehelper_indexOf(aFileSize, 109);
            if (unitPos > -1) {
                aFileSize = java.lang.String.instancehelper_substring(aFileSize, 0, unitPos);
                multiplier = 1000000;
            }
            // The 'k' check runs after the 'm' check on the already cut text; if both letters are
            // present, the one found here wins the multiplier.
            unitPos = java.lang.String.instancehelper_indexOf(aFileSize, 107);
            if (unitPos > -1) {
                aFileSize = java.lang.String.instancehelper_substring(aFileSize, 0, unitPos);
                multiplier = 1000;
            }
            // Non-numeric input makes parseInt throw, which displayLog reports as END KO. A large
            // count times the multiplier can overflow int without any error.
            int count = java.lang.Integer.parseInt(aFileSize);
            // For "2K" the text is lowered to "2k", cut to "2" and multiplied by 1000, giving
            // 2000.
            result = count * multiplier;
            return result;
        }

        /// <summary>
        /// Writes aNbLogs messages through aLogger, cycling info, warn and error, with this tester
        /// as the source and the level name as the method label. A count of zero or less writes
        /// nothing. Each group of three sleeps about four milliseconds, so the default 1000
        /// messages (1002 written) take at least about 1.3 seconds per logger.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            158, 137, 66, 135, 99, 136, 110, 110, 101, 105, 110, 110,
            101, 105, 110, 116, 101, 142
        })]
        private void useLogger(com.lornetro.util.logging.IActivityLogger aLogger, int aNbLogs) {
            // The %s placeholder receives the running message number as text through sprintf.
            const string value = "Test le log numéro [%s]";
            // Because each pass writes three messages before checking again, a count not divisible
            // by three is rounded up: 10 requested gives 12 messages, numbered 0 to 11.
            for (int i = 0; i < aNbLogs; )
            {
                string message = com.lornetro.util.CStringFacilities.sprintf(value, java.lang.String.valueOf(i));
                aLogger.logInfo(this, "logInfo", message);
                i++;
                // Short sleeps between entries spread the messages over distinct timestamps so the
                // log search can order them.
                this.tempo(2L);
                message = com.lornetro.util.CStringFacilities.sprintf(value, java.lang.String.valueOf(i));
                aLogger.logWarn(this, "logWarn", message);
                i++;
                this.tempo(1L);
                message = com.lornetro.util.CStringFacilities.sprintf(value, java.lang.String.valueOf(i));
                // Only the error entry carries an exception, so stack traces appear in the files
                // once per group.
                aLogger.logError(this, "logError", message, new java.lang.Exception(message));
                i++;
                this.tempo(1L);
            }
        }

        /// <summary>
        /// Sleeps for aSleepTime milliseconds. Whatever the sleep throws, an interrupt included, is
        /// caught and dropped, so a sleep cut short simply returns early.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 158, 131, 98, 185, 3, 162 })]
        private void tempo(long aSleepTime) {
            try {
                java.lang.Thread.sleep(aSleepTime);
            }
            catch (Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) != null) {
            }
        }

        /// <summary>
        /// Compiles aRegExp and prints every match in aText with its start, end and matched text,
        /// followed by each of its groups. An invalid pattern throws from compile, and that is left
        /// to the caller's catch.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            158, 101, 130, 150, 104, 121, 100, 108, 105, 137, 159, 30,
            110, 124, 103, 132, 135, 112, 127, 2, 169, 103, 166
        })]
        private void displayRegMatches(string aText, string aRegExp) {
            addLineFormated("RegExp=[%s]", new object[] { aRegExp });
            java.util.regex.Pattern pattern = java.util.regex.Pattern.compile(aRegExp);
            java.lang.CharSequence charSequence = java.lang.CharSequence.Cast(aText);
            java.util.regex.Matcher matcher = pattern.matcher(charSequence);
            // find continues from the end of the previous match, so matches never overlap, and i
            // counts them from 0.
            for (int i = 0; matcher.find(); i++)
            {
                // end is one past the last matched character, so substring(start, end) yields
                // exactly the matched text.
                int matchStart = matcher.start();
                int matchEnd = matcher.end();
                this.addLineFormated(" - matching[%d] Start=[%d] End=[%d] => [%s]", new object[]{
                    new java.lang.Integer(i),
                    new java.lang.Integer(matchStart),
                    new java.lang.Integer(matchEnd),
                    java.lang.String.instancehelper_substring(aText, matchStart, matchEnd)
                });
                // toMatchResult takes a snapshot of the current match. The group values read from
                // it below cannot change while the loop runs.
                int groupCount = matcher.toMatchResult().groupCount();
                this.addLineFormated(" - nbGroup[%d]", new object[] { new java.lang.Integer(groupCount) });
                // Raised by one so the loop also prints group 0, the full match, as well as the
                // groupCount capturing groups.
                groupCount++;
                for (int j = 0; j < groupCount; j++)
                {
                    // group returns null for a capturing group that took no part in this
                    // particular match, and that null is passed on to the formatter as it is.
                    string groupText = matcher.toMatchResult().group(j);
                    this.addLineFormated("  . group[%d] => [%s]", new object[]{
                        new java.lang.Integer(j),
                        groupText
                    });
                }
            }
        }

        /// <summary>
        /// Builds a sample reply in two layouts, one element per line and all on one line, prints
        /// each, and runs a set of patterns over it through displayRegMatches. Command arguments
        /// are ignored. Any exception, a bad pattern included, is reported after "string NOTOK",
        /// and the end prompt follows in both cases.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            158, 122, 162, 140, 103, 109, 109, 109, 109, 109, 109, 109,
            109, 109, 109, 109, 109, 109, 109, 109, 109, 109, 109, 109,
            109, 109, 109, 109, 109, 109, 141, 136, 103, 136, 103, 109,
            106, 109, 106, 109, 106, 141, 104, 110, 106, 209, 168, 103,
            137, 104, 110, 107, 110, 107, 142, 138, 111, 106, 114, 219,
            3, 99, 159, 8, 140
        })]
        private void displayReg(string aCommandLine, java.util.StringTokenizer aST) {
            addLine("reg START");
            try {
                var sb = new java.lang.StringBuilder();
                sb.append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n");
                sb.append("<RP A=\"2,1077,3,1,\" C=\"B,AH,A\" ID=\"3\" server_duration=\"128.7398887218045\" >\n");
                sb.append("<D I=\"_SELBOX\" X=\"B\" >\n");
                sb.append("<dsAHA llType=\"1\" >\n");
                sb.append("<r I=\"1\" >\n");
                sb.append("<A1>RAP     Saisie rapide</A1>\n");
                sb.append("</r>\n");
                sb.append("<r I=\"2\" >\n");
                sb.append("<A1>STD     Tout saisi</A1>\n");
                sb.append("</r>\n");
                sb.append("</dsAHA>\n");
                sb.append("</D>\n");
                sb.append("<gui I=\"_SELBOX\" X=\"B\" >\n");
                sb.append("<scr I=\"_SCRNLEFT\" X=\"AH\" >\n");
                sb.append("<ds I=\"dsAHA\" >\n");
                sb.append("<r I=\"0\" >\n");
                sb.append("<A1 t=\"\" ></A1>\n");
                sb.append("</r>\n");
                sb.append("<r I=\"1\" s=\"19\" ></r>\n");
                sb.append("</ds>\n");
                sb.append("</scr>\n");
                sb.append("</gui>\n");
                sb.append("<R I=\"Choix transaction;16;84\" O=\"1\" W=\"_SELBOX\" function=\"\" num_screen_to_show=\"-3\" window_model=\"5\" window_nco=\"84\" window_nli=\"16\" window_stamp=\"\" window_type=\"1\" ></R>\n");
                sb.append("<ENDR exec_duration=\"131.01937443609023\" ></ENDR>\n");
                sb.append("</RP>");
                // This text and the patterns built next are the only inputs; nothing comes from
                // the command line.
                string multiLineReply = sb.toString();
                addLineSep();
                addLine(multiLineReply);
                sb = new java.lang.StringBuilder();
                // Patterns are packed one per line and split on the newline below, so no pattern
                // may itself contain a raw newline; "\\s" in the last one is the regex escape, not
                // a newline character.
                sb.append("<r I=\"([0-9]*)\".*>");
                sb.append('\n');
                // [ ]* allows only spaces before the closing >. An r element with another
                // attribute, such as the one with s="19", matches the first pattern, whose .*
                // accepts anything, but not this one.
                sb.append("<r I=\"([0-9]*)\"[ ]*>");
                sb.append('\n');
                // The three groups are the letter code, the run of spaces and the rest up to
                // </A1>. On "RAP     Saisie rapide" they give RAP, five spaces and "Saisie
                // rapide". The element with a t attribute does not match, because > must follow A1
                // directly.
                sb.append("<A1>([A-Z]*)([ ]+)(.*)</A1>");
                sb.append('\n');
                // (?m) turns on multiline mode; the \s between the two .* parts is what lets the
                // match cross from the r line to the A1 line, since . does not match a newline.
                sb.append("(?m)<r I=\"([0-9]*)\".*\\s.*<A1>([A-Z]*)([ ]+)(.*)</A1>");
                string multiLinePatterns = sb.toString();
                // StringTokenizer skips empty tokens, so a doubled newline between patterns would
                // not produce an empty pattern.
                var multiLineTokenizer = new java.util.StringTokenizer(multiLinePatterns, "\n");
                while (multiLineTokenizer.hasMoreTokens())
                {
                    this.displayRegMatches(multiLineReply, multiLineTokenizer.nextToken());
                }
                // Holds the same content as the multi-line reply but with no line breaks, and with
                // empty elements written in self-closing form.
                const string singleLineReply = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><RP A=\"2,1077,3,1,\" C=\"B,AH,A\" ID=\"3\" server_duration=\"597.1758526315789\"><D I=\"_SELBOX\" X=\"B\"><dsAHA llType=\"1\"><r I=\"1\"><A1>RAP     Saisie rapide</A1></r><r I=\"2\"><A1>STD     Tout saisi</A1></r></dsAHA></D><gui I=\"_SELBOX\" X=\"B\"><scr I=\"_SCRNLEFT\" X=\"AH\"><ds I=\"dsAHA\"><r I=\"0\"><A1 t=\"\"/></r><r I=\"1\" s=\"19\"/></ds></scr></gui><R I=\"Choix transaction;16;84\" O=\"1\" W=\"_SELBOX\" function=\"\" num_screen_to_show=\"-3\" window_model=\"5\" window_nco=\"84\" window_nli=\"16\" window_stamp=\"\" window_type=\"1\"/><ENDR exec_duration=\"599.4826676691729\"/></RP>";
                addLineSep();
                addLine(singleLineReply);
                sb = new java.lang.StringBuilder();
                sb.append("<r I=\"([0-9]*)\"[ ]*>");
                sb.append('\n');
                // [ \w] limits the captured text to spaces and word characters, so on the
                // single-line reply the match stops at the closing tag rather than running
                // greedily to the last one on the line.
                sb.append("<A1>([A-Z]*)([ ]+)([ \\w]*)</A1>");
                sb.append('\n');
                // This pattern needs the r tag, the A1 element and </r> to touch with no
                // whitespace between them, which holds only in the single-line text. Each match
                // yields three groups: index, code and label. The run of spaces is matched but not
                // captured.
                sb.append("<r I=\"([0-9]*)\"[ ]*><A1>([A-Z]*)[ ]+([ \\w]*)</A1></r>");
                string singleLinePatterns = sb.toString();
                var singleLineTokenizer = new java.util.StringTokenizer(singleLinePatterns, "\n");
                while (singleLineTokenizer.hasMoreTokens())
                {
                    this.displayRegMatches(singleLineReply, singleLineTokenizer.nextToken());
                }
                addLineSep();
            }
            catch (Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) != null) {
                Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                addLine("string NOTOK\n" + com.lornetro.util.CException.eInString(t));
            }
            addLineAndPrompt("reg END");
        }

        /// <summary>
        /// Runs every buffer test in turn: four file buffers, four memory buffers, then the
        /// growing-array comparison. The two small runs are dumped as text, so each packet shows as
        /// one line of a repeated letter. An exception stops the remaining tests and prints KO
        /// before the end prompt.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 89, 98, 173, 140, 125, 108, 146, 127, 5, 127, 5,
            159, 1, 120, 108, 146, 127, 7, 127, 7, 159, 3, 140,
            113, 113, 145, 222, 227, 61, 98, 104, 140, 108
        })]
        private void displayByteBuffer(string aCommandLine, java.util.StringTokenizer aST) {
            addLine(1, "bbuff START");
            try {
                addLine("Creation d'un buffer fichier ");
                // Small file run: 50-byte packets, 3 loaded, cleared, 7 loaded, 170 bytes removed
                // from offset 110, then 5 more loaded, all with 100-byte blocks.
                com.lornetro.util.IBytesBuffer testOneBufferFile = this.testOneBufferFile("buffer01.txt", 100, 50, 3, 7, 3.4, 5);
                addLine("dump:");
                this.addLine(java.lang.String.newhelper(testOneBufferFile.getBytes()));
                // In the large file runs, 1024-byte packets are loaded 10 at a time, cleared, then
                // 5000 are loaded, with no partial delete or final load. The runs differ only in
                // block size: 262,144 (256 KB), 131,072 (128 KB) and -1. Because the first load
                // has fewer than 1000 packets, they trace through the tester's tracer.
                testOneBufferFile = this.testOneBufferFile("buffer02.txt", 262144, 1024, 10, 5000, 0.0, 0);
                testOneBufferFile = this.testOneBufferFile("buffer03.txt", 131072, 1024, 10, 5000, 0.0, 0);
                // A block size of -1 is passed as is, to see how the buffer handles it compared
                // with the explicit sizes.
                testOneBufferFile = this.testOneBufferFile("buffer04.txt", -1, 1024, 10, 5000, 0.0, 0);
                // Uses the same small parameters as the first file run, so the two dumps can be
                // compared line for line.
                com.lornetro.util.IBytesBuffer testOneBufferMemory = this.testOneBufferMemory(100, 50, 3, 7, 3.4, 5);
                addLine("dump:");
                addLine(java.lang.String.newhelper(testOneBufferMemory.getBytes()));
                // The large memory runs load 2000 packets, clear, load 1000, skip the partial
                // delete and add 5000. That is 6000 packets of 1024 bytes, or 6,144,000 bytes if
                // nothing else changes the size.
                testOneBufferMemory = this.testOneBufferMemory(262144, 1024, 2000, 1000, 0.0, 5000);
                testOneBufferMemory = this.testOneBufferMemory(131072, 1024, 2000, 1000, 0.0, 5000);
                testOneBufferMemory = this.testOneBufferMemory(-1, 1024, 2000, 1000, 0.0, 5000);
                addLine("=== test buffer avec réallocation ====");
                // Loads of 5000, 2000 and 1000 packets match the packet counts of the memory runs,
                // for comparison.
                this.testOldBuffer(1024, 5000);
                this.testOldBuffer(1024, 2000);
                this.testOldBuffer(1024, 1000);
                addLine("OK");
            }
            catch (Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) != null) {
                Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                addLine(t);
                addLine("KO");
            }
            addLineAndPrompt("bbuff END");
        }

        /// <summary>
        /// Searches the files written by the basic logger of the log command and prints each record
        /// found at the requested level, up to a count. The arguments are the level (default
        /// WARNING) and then the maximum count (default 20). A non-numeric count makes parseInt
        /// throw, which ends in END KO.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            158, 167, 130, 140, 103, 105, 104, 141, 100, 105, 109, 141,
            113, 113, 142, 121, 141, 138, 109, 137, 110, 106, 218, 103,
            131, 223, 1, 227, 61, 99, 105, 140
        })]
        private void displayLogFind(string aCommandLine, java.util.StringTokenizer aST) {
            addLine("START findlog");
            try {
                string level = "WARNING";
                if (aST.hasMoreTokens()) {
                    level = aST.nextToken();
                }
                this.addLineDescr("Level", level);
                int maxResult = CTesterUtil.MAXRESULT;
                if (aST.hasMoreTokens()) {
                    maxResult = java.lang.Integer.parseInt(aST.nextToken());
                }
                this.addLineDescr("MaxResult", maxResult);
                this.addLineDescr("LoggerName", CTesterUtil.LOG_BASIC_NAME);
                this.addLineDescr("FilePathPattern", CTesterUtil.LOG_BASIC_PATTERN);
                this.addLineDescr("FileCount", LOG_BASIC_COUNT);
                // Name, pattern and count must match those used by the basic logger in displayLog,
                // or the search finds no files.
                com.lornetro.util.logging.IActivityRequester iActivityRequester = com.lornetro.util.logging.CActivityRequesterBasic.newRequester(getTracer(), CTesterUtil.LOG_BASIC_NAME, CTesterUtil.LOG_BASIC_PATTERN, LOG_BASIC_COUNT);
                addLine(iActivityRequester.toStringDescr());
                // Both the level text and the count are passed as read; checking them is left to
                // the requester.
                com.lornetro.util.logging.CActivityRequestReply logLevelRecords = iActivityRequester.getLogLevelRecords(level, maxResult);
                addLine(logLevelRecords.toStringDescr());
                // Records are listed only when the reply is ok; the reply description is printed
                // either way.
                if (logLevelRecords.isOk())
                {
                    java.util.Iterator iterator = logLevelRecords.getLogRecords().iterator();
                    while (iterator.hasNext())
                    {
                        addLine(((com.lornetro.util.logging.CActivityRequestRecord)iterator.next()).toStringDescr());
                    }
                }
                iActivityRequester.close();
                iActivityRequester = null;
                addLineAndPrompt("END OK");
            }
            catch (Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) != null) {
                Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                addLine(t);
                addLineAndPrompt("END KO");
            }
        }

        /// <summary>
        /// Writes the same message series through three logger kinds in turn (XML, standard and
        /// basic), each with its own file pattern. All three use level ALL and share one size limit
        /// and file count. The arguments are the number of messages (default 1000), then the file
        /// size with an optional k or m suffix (default 1m), then the file count (default 10).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            158, 155, 98, 140, 103, 105, 141, 159, 12, 103, 105, 136,
            159, 12, 105, 159, 12, 100, 105, 141, 159, 12, 127, 8,
            110, 104, 127, 13, 179, 110, 138, 136, 127, 8, 110, 104,
            127, 13, 147, 110, 138, 136, 127, 8, 110, 104, 127, 13,
            147, 110, 138, 136, 223, 1, 227, 61, 99, 105, 140
        })]
        private void displayLog(string aCommandLine, java.util.StringTokenizer aST) {
            addLine("START log");
            try {
                int nbLogs = 1000;
                if (aST.hasMoreTokens()) {
                    nbLogs = java.lang.Integer.parseInt(aST.nextToken());
                }
                addLine("NbLog=[" + nbLogs + "]");
                // The default size "1m" becomes a limit of 1,000,000 bytes per file through
                // sizeToLimit.
                string fileSize = "1m";
                if (aST.hasMoreTokens()) {
                    fileSize = aST.nextToken();
                }
                addLine("FileSize=[" + fileSize + "]");
                int fileLimit = sizeToLimit(fileSize);
                addLine("FileLimit=[" + fileLimit + "]");
                int fileCount = LOG_BASIC_COUNT;
                if (aST.hasMoreTokens()) {
                    fileCount = java.lang.Integer.parseInt(aST.nextToken());
                }
                addLine("FileCount=[" + fileCount + "]");
                // Each logger name is the runtime class's simple name plus a suffix for its kind,
                // so the three loggers never share a name.
                string xmlLoggerName = java.lang.Object.instancehelper_getClass(this).getSimpleName() + "_XML";
                addLineDescr("LoggerName", xmlLoggerName);
                string xmlPathPattern = "FILES/test/CTesterUtil_log_%g.xml";
                addLine("FilePathPattern=[" + xmlPathPattern + "]");
                // Each logger is closed before the next is opened, so only one set of files is
                // open at a time.
                com.lornetro.util.logging.IActivityLogger xmlLogger = com.lornetro.util.logging.CActivityLoggerXml.newLogger(xmlLoggerName, xmlPathPattern, com.lornetro.util.logging.IActivityLogger.ALL, fileLimit, fileCount);
                addLine(xmlLogger.toStringDescr());
                useLogger(xmlLogger, nbLogs);
                xmlLogger.close();
                string stdLoggerName = java.lang.Object.instancehelper_getClass(this).getSimpleName() + "_STD";
                addLineDescr("LoggerName", stdLoggerName);
                string stdPathPattern = "FILES/test/CTesterUtil_log_%g.log";
                addLine("FilePathPattern=[" + stdPathPattern + "]");
                com.lornetro.util.logging.IActivityLogger stdLogger = com.lornetro.util.logging.CActivityLoggerStd.newLogger(stdLoggerName, stdPathPattern, com.lornetro.util.logging.IActivityLogger.ALL, fileLimit, fileCount);
                addLine(stdLogger.toStringDescr());
                useLogger(stdLogger, nbLogs);
                stdLogger.close();
                string basicLoggerName = java.lang.Object.instancehelper_getClass(this).getSimpleName() + "_BASIC";
                addLineDescr("LoggerName", basicLoggerName);
                // The basic logger reuses the shared pattern and name so that findlog can read
                // back what is written here.
                string basicPathPattern = CTesterUtil.LOG_BASIC_PATTERN;
                addLine("FilePathPattern=[" + basicPathPattern + "]");
                com.lornetro.util.logging.IActivityLogger basicLogger = com.lornetro.util.logging.CActivityLoggerBasic.newLogger(basicLoggerName, basicPathPattern, com.lornetro.util.logging.IActivityLogger.ALL, fileLimit, fileCount);
                addLine(basicLogger.toStringDescr());
                useLogger(basicLogger, nbLogs);
                basicLogger.close();
                addLineAndPrompt("END OK");
            }
            catch (Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) != null) {
                Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                addLine(t);
                addLineAndPrompt("END KO");
            }
        }

        /// <summary>
        /// Encodes a fixed sample with one charset, reads the bytes back through a buffered stream
        /// and decodes them with another, then prints both texts for comparison. The first argument
        /// is the decoding charset and the second the encoding charset; both default to Cp858.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            158, 212, 66, 103, 105, 136, 103, 105, 136, 103, 137, 137,
            138, 115, 115, 116, 147, 106, 106, 142, 139, 116, 223, 2,
            227, 61, 99, 111, 173
        })]
        private void displayInputStream(string aCommandLine, java.util.StringTokenizer aST) {
            try {
                string decodingCharset = "Cp858";
                if (aST.hasMoreTokens()) {
                    decodingCharset = aST.nextToken();
                }
                string encodingCharset = "Cp858";
                if (aST.hasMoreTokens()) {
                    encodingCharset = aST.nextToken();
                }
                string s1 = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789&éèàùïäëöüâêîûô";
                // An unknown charset name makes getBytes throw, which is reported as KO.
                byte[] bytes = java.lang.String.instancehelper_getBytes(s1, encodingCharset);
                var inputStream = new java.io.ByteArrayInputStream(bytes);
                var bufferedInputStream = new java.io.BufferedInputStream(inputStream);
                this.addLine(1, com.lornetro.util.CStringFacilities.toStringDescr("S1", s1));
                this.addLine(1, com.lornetro.util.CStringFacilities.toStringDescr("Charset encoding", encodingCharset));
                this.addLine(1, com.lornetro.util.CStringFacilities.toStringDescr("wB1.length", bytes.Length));
                this.addLine(1, com.lornetro.util.CStringFacilities.toStringDescr("Charset decoding", decodingCharset));
                // available is used as the full length because the source is an in-memory byte
                // array, where it reports every remaining byte.
                int length = bufferedInputStream.available();
                byte[] readBytes = new byte[length];
                // With an in-memory source, BufferedInputStream keeps reading until it has all the
                // requested bytes, so this one call fills readBytes.
                bufferedInputStream.read(readBytes, 0, length);
                string decoded = java.lang.String.newhelper(readBytes, decodingCharset);
                this.addLine(1, com.lornetro.util.CStringFacilities.toStringDescr("S2", decoded));
                this.addLineAndPrompt(1, "OK");
            }
            catch (Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) != null) {
                Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                addLine(1, com.lornetro.util.CException.eInString(t));
                addLineAndPrompt(1, "KO");
            }
        }

        /// <summary>
        /// Prints every charset name on one comma-separated line, using dumpSupportedEncodings.
        /// Command arguments are ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 4, 66, 109, 111
        })]
        private void displayDumpCharSet(string aCommandLine, java.util.StringTokenizer aST) {
            addLine(1, dumpSupportedEncodings());
            addLineAndPrompt(1, "OK");
        }

        /// <summary>
        /// Performs the same encode and decode round trip as the stream command, but converts the
        /// bytes to a string directly with no stream. The argument order is again decoding first,
        /// then encoding.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            158, 81, 130, 103, 105, 136, 103, 105, 136, 103, 137, 115,
            115, 116, 147, 138, 116, 223, 2, 227, 61, 99, 105, 173
        })]
        private void displayTestCharSet(string aCommandLine, java.util.StringTokenizer aST) {
            try {
                string decodingCharset = "Cp858";
                if (aST.hasMoreTokens()) {
                    decodingCharset = aST.nextToken();
                }
                string encodingCharset = "Cp858";
                if (aST.hasMoreTokens()) {
                    encodingCharset = aST.nextToken();
                }
                string s = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789&éèàùïäëöüâêîûô";
                byte[] bytes = java.lang.String.instancehelper_getBytes(s, encodingCharset);
                addLine(1, com.lornetro.util.CStringFacilities.toStringDescr("S1", s));
                addLine(1, com.lornetro.util.CStringFacilities.toStringDescr("Charset encoding", encodingCharset));
                // The sample has 77 characters: 62 letters and digits, the ampersand and 14
                // accented letters. A single-byte charset that maps them all gives 77 bytes, while
                // UTF-8 gives 91 because each accented letter takes two.
                addLine(1, com.lornetro.util.CStringFacilities.toStringDescr("wB1.length", bytes.Length));
                addLine(1, com.lornetro.util.CStringFacilities.toStringDescr("Charset decoding", decodingCharset));
                string decoded = java.lang.String.newhelper(bytes, decodingCharset);
                addLine(1, com.lornetro.util.CStringFacilities.toStringDescr("S2", decoded));
                addLineAndPrompt(1, "OK");
            }
            catch (Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) != null) {
                Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                addLine(t);
                addLineAndPrompt(1, "KO");
            }
        }

        /// <summary>
        /// Prints one line per character of the text, listing properties from java.lang.Character
        /// plus the character's Unicode block and numeric code. Only the first token is taken as
        /// the text. Without it, STR_TEST supplies letters, digits, accents, punctuation and
        /// control characters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 29, 130, 140, 103, 105, 136, 109, 106, 136, 106, 106,
            115, 115, 115, 115, 115, 115, 123, 110, 234, 54, 234, 77,
            223, 2, 3, 99, 143, 110
        })]
        private void displayCharsKind(string aCommandLine, java.util.StringTokenizer aST) {
            var sb = new java.lang.StringBuilder(1024);
            try {
                string text = STR_TEST;
                if (aST.hasMoreTokens()) {
                    text = aST.nextToken();
                }
                com.lornetro.util.CStringFacilities.addInStringDescr(sb, "String", text);
                sb.append('\n');
                int length = java.lang.String.instancehelper_length(text);
                for (int i = 0; i < length; i++)
                {
                    char c = java.lang.String.instancehelper_charAt(text, i);
                    com.lornetro.util.CStringFacilities.addInStringDescr(sb, "char", java.lang.String.valueOf(c));
                    com.lornetro.util.CStringFacilities.addInStringDescr(sb, "LetterOrDigit", java.lang.Character.isLetterOrDigit(c));
                    com.lornetro.util.CStringFacilities.addInStringDescr(sb, "IdentifierIgnorable", java.lang.Character.isIdentifierIgnorable(c));
                    com.lornetro.util.CStringFacilities.addInStringDescr(sb, "IdentifierStart", java.lang.Character.isJavaIdentifierStart(c));
                    com.lornetro.util.CStringFacilities.addInStringDescr(sb, "IdentifierPart", java.lang.Character.isJavaIdentifierPart(c));
                    com.lornetro.util.CStringFacilities.addInStringDescr(sb, "ISOControl", java.lang.Character.isISOControl(c));
                    // UnicodeBlock.of can return null for an unassigned code point, which makes
                    // toString throw and ends the listing in the catch.
                    sb.append(' ').append(java.lang.Character.UnicodeBlock.of(c).toString());
                    // The cast gives the UTF-16 code unit. A character outside the basic plane
                    // therefore appears as two lines, one for each surrogate.
                    com.lornetro.util.CStringFacilities.addInStringDescr(sb, "ascii", (int)c);
                    sb.append('\n');
                }
                sb.append("OK");
            }
            catch (Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) != null) {
                Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                sb.append(com.lornetro.util.CException.eInString(t));
            }
            base.addLineAndPrompt(1, sb.toString());
        }

        /// <summary>
        /// Prints a string before and after stripRightWhiteAndControl. The default text ends with a
        /// '|' followed by spaces, a tab, a newline and a carriage return, so comparing the two
        /// lines shows what is removed from the right end.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            158, 87, 130, 140, 103, 105, 136, 109, 106, 114, 106, 223,
            0, 3, 98, 142, 110
        })]
        private void displayStripRightWhiteAndControl(string aCommandLine, java.util.StringTokenizer aST) {
            var sb = new java.lang.StringBuilder(1024);
            try {
                string text = "456789,;:!?./§*µ$£%^¨~#{[|`\\^@]}=)_-('\"|  \t \n  \r  ";
                if (aST.hasMoreTokens()) {
                    text = aST.nextToken();
                }
                com.lornetro.util.CStringFacilities.addInStringDescr(sb, "before", text);
                sb.append('\n');
                com.lornetro.util.CStringFacilities.addInStringDescr(sb, "after", com.lornetro.util.CStringFacilities.stripRightWhiteAndControl(text));
                sb.append('\n');
                sb.append("OK");
            }
            catch (Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) != null) {
                Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                sb.append(com.lornetro.util.CException.eInString(t));
            }
            base.addLineAndPrompt(1, sb.toString());
        }

        /// <summary>
        /// Tokenizes a sample command line that mixes tabs, CR, LF, runs of spaces and a quoted
        /// path, then prints the argument count and each argument. Any argument to this command,
        /// whatever its value, switches to the two-string form with trace options added. The
        /// argument itself is never read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            158, 73, 130, 173, 135, 99, 105, 199, 141, 100, 139, 105,
            102, 102, 138, 105, 110, 100, 103, 127, 26, 251, 69, 227,
            61, 99, 105, 141, 109
        })]
        private void displayTokeniseArgs(string aCommandLine, java.util.StringTokenizer aST) {
            addLine(1, "tokargs START");
            try {
                string baseCommandLine = "-verbose\r\t-file\n \"c:\\program files\\myProg\"   \t      -end";
                string traceCommandLine = null;
                if (aST.hasMoreTokens()) {
                    traceCommandLine = "-traceon \"yes\" -tracefile \"c:\\temp\\myTrace.txt\" ";
                }
                // The tokenizer traces through the tester's inherited pTracer.
                var cArgsTokenizer = new com.lornetro.util.CArgsTokenizer(this.pTracer);
                com.lornetro.util.CArgsList cArgsList;
                if (traceCommandLine == null) {
                    cArgsList = cArgsTokenizer.tokenize(baseCommandLine);
                }
                else {
                    cArgsList = cArgsTokenizer.tokenize(new string[]{
                        baseCommandLine,
                        traceCommandLine
                    });
                }
                // The count printed is the number of arguments found across both strings when the
                // trace line is included.
                int argCount = cArgsList.size();
                addLineDescr("Args.size", argCount);
                for (int i = 0; i < argCount; i++)
                {
                    addLineDescr("Args(" + i + ")", (string)cArgsList.@get(i));
                }
            }
            catch (Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) != null) {
                Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                addLine(t);
                // After a failure both KO and the end line are printed, since the end prompt
                // follows the catch.
                addLineAndPrompt(1, "KO");
            }
            addLineAndPrompt(1, "tokargs END");
        }

        /// <summary>
        /// Converts a number to bytes and back: LTB for a long and ITB for an int, matched
        /// regardless of case. Each prints the value, its bytes in hex and the value read back. The
        /// number defaults to 999, and any other kind prints only the kind. A parse error is
        /// appended to the output in place of the results.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 14, 162, 150, 103, 104, 103, 105, 136, 109, 110, 105,
            109, 109, 105, 115, 147, 115, 105, 109, 109, 105, 115, 255,
            8, 69, 3, 99, 143, 110
        })]
        private void displayConv(string aCommandLine, java.util.StringTokenizer aST) {
            var sb = new java.lang.StringBuilder(1024).append("Convert:");
            try {
                string kind = "";
                // Both defaults are 999, so "conv LTB" with no number still runs a full
                // conversion.
                long longValue = 999;
                int intValue = 999;
                if (aST.hasMoreTokens()) {
                    kind = aST.nextToken();
                }
                com.lornetro.util.CStringFacilities.addInStringDescr(sb, "Kind", kind);
                if (java.lang.String.instancehelper_equalsIgnoreCase(kind, "LTB")) {
                    if (aST.hasMoreTokens()) {
                        longValue = java.lang.Long.parseLong(aST.nextToken());
                    }
                    com.lornetro.util.CStringFacilities.addInStringDescr(sb, "Long", longValue);
                    byte[] longBytes = com.lornetro.util.CBytesFacilities.longToBytes(longValue);
                    com.lornetro.util.CStringFacilities.addInStringDescr(sb, "buffer", com.lornetro.util.CBytesFacilities.byteBufferBin2Hexa(longBytes));
                    // The value read back from the bytes is printed as a check; it should equal
                    // the input if the two conversions agree.
                    com.lornetro.util.CStringFacilities.addInStringDescr(sb, "contrôle", com.lornetro.util.CBytesFacilities.bytesToLong(longBytes));
                }
                else if (java.lang.String.instancehelper_equalsIgnoreCase(kind, "ITB")) {
                    if (aST.hasMoreTokens()) {
                        intValue = java.lang.Integer.parseInt(aST.nextToken());
                    }
                    com.lornetro.util.CStringFacilities.addInStringDescr(sb, "Int", intValue);
                    byte[] intBytes = com.lornetro.util.CBytesFacilities.intToBytes(intValue);
                    com.lornetro.util.CStringFacilities.addInStringDescr(sb, "buffer", com.lornetro.util.CBytesFacilities.byteBufferBin2Hexa(intBytes));
                    com.lornetro.util.CStringFacilities.addInStringDescr(sb, "contrôle", com.lornetro.util.CBytesFacilities.bytesToInt(intBytes));
                }
            }
            catch (Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) != null) {
                Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                sb.append(com.lornetro.util.CException.eInString(t));
            }
            base.addLineAndPrompt(1, sb.toString());
        }

        /// <summary>
        /// Prints the locale list that CResources builds. A failure is appended to the same output,
        /// so there is always exactly one prompt line.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            158, 172, 98, 140, 191, 0, 3, 98, 142, 110
        })]
        private void displayLocales(string aCommandLine, java.util.StringTokenizer aST) {
            var sb = new java.lang.StringBuilder(1024);
            try {
                sb.append(com.lornetro.util.CResources.getLocalesInString());
            }
            catch (Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) != null) {
                Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                sb.append(com.lornetro.util.CException.eInString(t));
            }
            base.addLineAndPrompt(1, sb.toString());
        }

        /// <summary>
        /// Lists the family of every installed font that can draw a single CJK ideograph.
        /// getAllFonts returns one entry per face, so a family appears once for each of its faces
        /// that passes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 20, 130, 140, 140, 100, 159, 13, 141, 103, 145, 112,
            237, 60, 231, 72, 112
        })]
        private void displayChineseFonts(string aCommandLine, java.util.StringTokenizer aST) {
            var sb = new java.lang.StringBuilder(1024);
            java.awt.Font[] allFonts = java.awt.GraphicsEnvironment.getLocalGraphicsEnvironment().getAllFonts();
            int fontCount = allFonts.Length;
            sb.append("NbFonts [" + fontCount + "] \n");
            sb.append("Fonts that support Chinese: \n");
            for (int i = 0; i < fontCount; i++)
            {
                // canDisplayUpTo returns -1 only when the font can show every character of the
                // string, so a font is listed when it can draw this one ideograph.
                if (allFonts[i].canDisplayUpTo("一") == -1)
                {
                    sb.append(allFonts[i].getFamily());
                    sb.append("\n");
                }
            }
            base.addLineAndPrompt(1, sb.toString());
        }

        /// <summary>
        /// Joins all remaining tokens into a rule text for CFindRules and prints whether TEXT
        /// satisfies it. A built-in rule is used when there are no arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            158, 235, 130, 173, 135, 105, 103, 105, 151, 168, 149, 141,
            109, 255, 2, 69, 227, 61, 99, 105, 140, 109
        })]
        private void displayFind(string aCommandLine, java.util.StringTokenizer aST) {
            addLine(1, "find START");
            try {
                string findRules = "moins or France and nocase chine and hauteur";
                if (aST.hasMoreTokens()) {
                    var sb = new java.lang.StringBuilder();
                    while (aST.hasMoreTokens())
                    {
                        // Each token is preceded by a space, so tokens moins and France become "
                        // moins France", with a leading space.
                        sb.append(' ').append(aST.nextToken());
                    }
                    findRules = sb.toString();
                }
                // The null and false arguments are passed as they stand. The rules are the only
                // input that changes between runs.
                var cFindRules = new com.lornetro.util.CFindRules(this.pTracer, null, findRules, false);
                addLine(cFindRules.toStringDescr());
                bool matched = cFindRules.match(TEXT);
                addLineDescr("Find", matched);
            }
            catch (Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) != null) {
                Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                addLine(t);
                addLine("KO");
            }
            addLineAndPrompt(1, "find END");
        }

        /// <summary>
        /// Prints a count of installed fonts and then one fixed-width row per font from
        /// dumpFontInfo. Command arguments are ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            158, 227, 130, 140, 140, 100, 159, 13, 109, 103, 113, 13,
            231, 69, 112
        })]
        private void displayFonts(string aCommandLine, java.util.StringTokenizer aST) {
            var sb = new java.lang.StringBuilder(1024);
            java.awt.Font[] allFonts = java.awt.GraphicsEnvironment.getLocalGraphicsEnvironment().getAllFonts();
            int fontCount = allFonts.Length;
            sb.append("NbFonts [" + fontCount + "] \n");
            sb.append("All Fonts : \n");
            for (int i = 0; i < fontCount; i++)
            {
                sb.append(this.dumpFontInfo(allFonts[i]));
                sb.append("\n");
            }
            base.addLineAndPrompt(1, sb.toString());
        }

        /// <summary>
        /// Prints the language ids from CResources as a single text. A failure is appended in its
        /// place.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            158, 202, 66, 140, 191, 0, 3, 98, 142, 110
        })]
        private void displayLangs(string aCommandLine, java.util.StringTokenizer aST) {
            var sb = new java.lang.StringBuilder(1024);
            try {
                sb.append(com.lornetro.util.CResources.getLangsIdsInString());
            }
            catch (Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) != null) {
                Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                sb.append(com.lornetro.util.CException.eInString(t));
            }
            base.addLineAndPrompt(1, sb.toString());
        }

        /// <summary>
        /// Prints the language names as rendered in one locale, falling back to the JVM default
        /// locale when no argument is given.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            158, 189, 98, 140, 103, 105, 109, 191, 1, 3, 98, 142, 110,
        })]
        private void displayLangsLibs(string aCommandLine, java.util.StringTokenizer aST) {
            var sb = new java.lang.StringBuilder(1024);
            // With an argument, libraries are shown in the locale for that language id; otherwise
            // in the default JVM locale.
            try {
                java.util.Locale lLocale = java.util.Locale.getDefault();
                // For a StringTokenizer, hasMoreElements answers the same as hasMoreTokens.
                if (aST.hasMoreElements())
                {
                    lLocale = com.lornetro.util.CResources.getLocaleFromLangId(aST.nextToken());
                }
                sb.append(com.lornetro.util.CResources.getLangsLibsInString(lLocale));
            }
            catch (Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) != null) {
                Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                sb.append(com.lornetro.util.CException.eInString(t));
            }
            base.addLineAndPrompt(1, sb.toString());
        }

        /// <summary>
        /// Prints the language table in groups of five locales through languesdump, so each table
        /// stays a manageable width. lBloc runs from 0 to 3, so at most four groups, or 20 locales,
        /// are printed. With exactly 10 locales the third group is empty, so languesdump prints a
        /// table with no locale columns before the loop ends.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            158, 199, 130, 173, 103, 132, 195, 106, 174, 106, 106, 46,
            233, 69, 105, 102, 227, 52, 234, 80, 223, 2, 227, 61, 99, 105,
            173
        })]
        private void displayLangsDump(string aCommandLine, java.util.StringTokenizer aST) {
            addLine(1, "languesdump START");
            try {
                java.util.Locale[] availableLocales = com.lornetro.util.CResources.getLocales();
                int localeCount = availableLocales.Length;
                int lGrp = 5;
                int lBloc;
                for (lBloc = 0; lBloc <= 3; lBloc++)
                {
                    // The last group holds the remainder; for 13 locales the groups are 5, 5 and
                    // 3. A group shorter than five ends the loop after it is printed.
                    int groupSize = java.lang.Math.min(localeCount - lBloc * lGrp, lGrp);
                    var groupLocales = new java.util.Locale[groupSize];
                    for (int i = 0; i < groupSize; i++)
                    {
                        groupLocales[i] = availableLocales[lBloc * lGrp + i];
                    }
                    languesdump(groupLocales);
                    if (groupSize < lGrp)
                    {
                        break;
                    }
                }
                addLineAndPrompt(1, "languesdump END OK");
            }
            catch (Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) != null) {
                Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                addLine(t);
                addLineAndPrompt(1, "languesdump END NOTOK");
            }
        }

        /// <summary>
        /// Builds an XML document with a cnxlangs element holding one lang element per language.
        /// Each carries the language's index, id and locale, and the default connection language is
        /// marked with default="yes". The document is printed formatted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            158, 185, 130, 173, 135, 141, 109, 145, 99, 232, 69, 104, 136,
            102, 141, 103, 104, 141, 110, 115, 111, 116, 108, 242, 53, 236,
            79, 104, 148, 223, 2, 227, 61, 99, 105, 173
        })]
        private void displayLangsXml(string aCommandLine, java.util.StringTokenizer aST) {
            addLine(1, "languesxml START");
            try {
                var doc = com.lornetro.util.xml.CDomFacilities.getEmptyDocument();
                var mainElement = com.lornetro.util.xml.CDomFacilities.addMainElmt(doc, "lornetro");
                var cnxLangsElement = com.lornetro.util.xml.CDomFacilities.addNewChildElmt(mainElement, "cnxlangs");
                cnxLangsElement.setAttribute("lib", "connection languages");
                // The starting value is overwritten on the first pass; with no languages, the
                // document simply has an empty cnxlangs element.
                int langIdx = 0;
                string cnxLangId = com.lornetro.util.CResources.getDefaultCnxLangId();
                int[] langsIdxs = com.lornetro.util.CResources.getLangsIdxs();
                string[] langsIds = com.lornetro.util.CResources.getLangsIds();
                int langCount = langsIds.Length;
                for (int i = 0; i < langCount; i++)
                {
                    langIdx = langsIdxs[i];
                    string langId = langsIds[i];
                    java.util.Locale locale = com.lornetro.util.CResources.getLocaleFromLangId(langsIds[i]);
                    var langElement = com.lornetro.util.xml.CDomFacilities.addNewChildElmt(cnxLangsElement, "lang");
                    langElement.setAttribute("idx", java.lang.String.valueOf(langIdx));
                    langElement.setAttribute("id", langId);
                    langElement.setAttribute("locale", locale.toString());
                    // The default id is compared regardless of case, so at most the ids equal to
                    // it in that sense are marked.
                    if (java.lang.String.instancehelper_equalsIgnoreCase(cnxLangId, langId))
                    {
                        langElement.setAttribute("default", "yes");
                    }
                }
                var cXmlFormater = new com.lornetro.util.xml.CXmlFormater();
                addLine(cXmlFormater.format(com.lornetro.util.xml.CDomFacilities.toXmlSecure(doc)));
                base.addLineAndPrompt(1, "languesxml END OK");
            }
            catch (Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) != null) {
                Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                addLine(t);
                addLineAndPrompt(1, "languesxml END NOTOK");
            }
        }

        /// <summary>
        /// Builds a CException with text, nested CException and plain exception complements, then
        /// prints it through each of the formatting methods so their outputs can be compared. A
        /// second, plain exception chain is then printed through the static formatters. This
        /// command ends without a prompt line on both the OK and KO paths.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 2, 98, 172, 145, 140, 140, 114, 108, 123, 140, 136, 172,
            190, 31, 1, 99, 191, 11, 145, 135, 108, 109, 135, 108, 111,
            135, 108, 109, 106, 110, 135, 108, 109, 135, 108, 104, 116,
            135, 132, 190, 31, 1, 99, 159, 7, 104, 108, 110, 135, 108,
            110, 135, 108, 109, 107, 110, 135, 108, 104, 117, 167, 223,
            1, 227, 61, 99, 111, 172
        })]
        private void displayException(string aCommandLine, java.util.StringTokenizer aST) {
            addLine("exception START");
            try {
                var cException = new com.lornetro.util.CException(888, "message exception 1");
                cException.addComplement("message complémentaire A ");
                var exception = new java.lang.Exception("exception complémentaire e2.2");
                // causeCException wraps the plain exception, and wrapperCException takes it in an
                // object array. Adding the wrapper as a complement of the main exception gives
                // three levels of nesting.
                var causeCException = new com.lornetro.util.CException(666, exception, "exception comp. 2.1");
                causeCException.addComplement("message complémentaire dans e2.1");
                var wrapperCException = new com.lornetro.util.CException(777, "exception comp. 2.0", new object[]{causeCException});
                wrapperCException.addComplement("message comp. dans e2.0");
                cException.addComplement(wrapperCException);
                cException.addComplement("message complémentaire B");
                try
                {
                    string s = "123";
                    // Deliberately throws, since index 10 is beyond the three-character string;
                    // the caught error is added as a cause.
                    java.lang.String.instancehelper_substring(s, 10);
                }
                catch (Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) != null) {
                    Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                    cException.addComplement(new java.lang.Exception("exception complémentaire 3", t));
                }
                cException.addComplement(new java.lang.Exception("exception complémentaire 4"));
                addLineSep();
                addLine("CException.toStringDescr()\n");
                addLine(cException.toStringDescr());
                addLineSep();
                addLine("CException.toStringDescr('\\n')\n");
                addLine(cException.toStringDescr('\n'));
                addLineSep();
                addLine("CTraceBuffer.appendThrowableDescr(wE1)\n");
                // 512 is the buffer's starting size; the descriptions written into it may be
                // longer.
                var cTraceBuffer = new com.lornetro.tracecli.CTraceBuffer(512);
                cTraceBuffer.appendThrowableDescr(cException);
                addLine(cTraceBuffer.toString());
                addLineSep();
                addLine("CException.eInString()\n");
                addLine(cException.eInString());
                addLineSep();
                addLine("CException.eInXml()\n");
                var cXmlFormater = new com.lornetro.util.xml.CXmlFormater();
                addLine(cXmlFormater.format(cException.eInXml()));
                addLineSep();
                // A second chain built from the same failure exercises the static formatters on a
                // plain exception rather than a CException.
                java.lang.Exception cause = null;
                try
                {
                    string s = "123";
                    java.lang.String.instancehelper_substring(s, 10);
                }
                catch (Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) != null) {
                    Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                    cause = new java.lang.Exception("Debordement de taille de chaine", t);
                }
                // substring(10) on a three-character string always throws, so cause is set
                // whenever this check is reached.
                if (cause != null)
                {
                    addLine("CException.eMiniInString( Exception )\n");
                    addLine(com.lornetro.util.CException.eMiniInString(cause));
                    addLineSep();
                    addLine("CException.eInString( Exception )\n");
                    addLine(com.lornetro.util.CException.eInString(cause));
                    addLineSep();
                    addLine("CTraceBuffer.appendThrowableDescr( Exception )\n");
                    var causeTraceBuffer = new com.lornetro.tracecli.CTraceBuffer(512);
                    causeTraceBuffer.appendThrowableDescr(cause);
                    addLine(causeTraceBuffer.toString());
                    addLineSep();
                    addLine("CException.eInXml( Exception )\n");
                    var causeXmlFormater = new com.lornetro.util.xml.CXmlFormater();
                    addLine(causeXmlFormater.format(com.lornetro.util.CException.eInXml(cause)));
                    addLineSep();
                }
                addLine("exception OK");
            }
            catch (Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) != null) {
                Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                addLine(1, com.lornetro.util.CException.eInString(t));
                addLine("exception KO");
            }
        }

        /// <summary>
        /// Writes lines, text blocks, key-value pairs and errors through CFormatedLog into a log in
        /// a fixed directory, then prints the log file's path. The first argument becomes the log
        /// id, which is empty by default.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            158, 222, 162, 140, 103, 105, 136, 141, 106, 142, 109, 114, 108,
            119, 109, 113, 113, 113, 109, 109, 113, 108, 113, 191, 0, 3,
            99, 143, 110
        })]
        private void displayFormatedLog(string aCommandLine, java.util.StringTokenizer aST) {
            var sb = new java.lang.StringBuilder(1024);
            try {
                string logId = "";
                if (aST.hasMoreTokens()) {
                    logId = aST.nextToken();
                }
                var cFormatedLog = new com.lornetro.util.CFormatedLog(logId, "d:\\temp");
                sb.append('\n');
                sb.append(cFormatedLog.getFilePath());
                cFormatedLog.logLine(this, "Test addLine A");
                cFormatedLog.logLine(this, "Test addLine B", "Texte 1.");
                cFormatedLog.logText("Ligne 1 - texte 2 - ligne B.\nLigne 2.\nLigne 3.");
                cFormatedLog.logLine(this, "Test addLine C", new java.lang.Exception("Exception 1 - ligne C"));
                // The § inside the text is passed through unchanged, so the log output shows how
                // CFormatedLog treats it.
                cFormatedLog.logLine(this, "Test addLine D§Texte 1 - ligne D");
                cFormatedLog.logDescr("id1", "value1");
                cFormatedLog.logDescr("id2", 1236);
                cFormatedLog.logDescr("id3", 99999999);
                cFormatedLog.logDescr("id4", true);
                cFormatedLog.logLine(this, "Test addLine E");
                cFormatedLog.logErr(new java.lang.Exception("Exception associé à la ligne E"));
                // This block ends with blank and whitespace-only lines, so the log output shows
                // how they are handled.
                cFormatedLog.logText("Ligne 1 - texte 1 - ligne E.\nLigne 2.\n\t\t  \nLigne 3.\n\n");
                cFormatedLog.logDescr("id5", "value5");
                cFormatedLog.logLine(this, "Test addLine F");
            }
            catch (Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) != null) {
                Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                sb.append(com.lornetro.util.CException.eInString(t));
            }
            base.addLineAndPrompt(1, sb.toString());
        }

        /// <summary>
        /// Demonstrates replaceAll by replacing a tag with a newline. replaceAll takes a regular
        /// expression, and "&lt;br/&gt;" has no special characters in it, so it matches literally.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            158, 92, 66, 141, 135, 147, 146, 223, 6, 3, 98, 159, 8,
            141
        })]
        private void displayString(string aCommandLine, java.util.StringTokenizer aST) {
            addLine(1, "string START");
            try {
                string text = "toto<br/>tata";
                this.addLine(1, com.lornetro.util.CStringFacilities.toStringDescr("String", text));
                text = java.lang.String.instancehelper_replaceAll(text, "<br/>", "\n");
                this.addLine(1, com.lornetro.util.CStringFacilities.toStringDescr("String", text));
            }
            catch (Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) != null) {
                Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                addLine(1, "string NOTOK\n" + com.lornetro.util.CException.eInString(t));
            }
            addLineAndPrompt(1, "string END");
        }

        /// <summary>
        /// Builds the tester from the command-line arguments and hands it to the base class's
        /// static main.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 106, 98, 254, 69, 227, 60, 98, 112, 113, 135
        })]
        public static void main(string[] args) {
            try {
                // Any failure while building or running the tester is printed and ends the process
                // with exit code 1.
                com.lornetro.util.tester.CConsoleTester.main(new CTesterUtil(args));
            }
            catch (Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) != null) {
                Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                java.lang.System.@out.println("main(): EXCEPTION\n");
                java.lang.System.@out.println(com.lornetro.util.CException.eInString(t));
                java.lang.System.exit(1);
            }
        }

        /// <summary>
        /// Appends this tester's commands to the help text after the base tester's own entries,
        /// grouped under titles. Some commands appear under more than one heading. The log and
        /// findlog lines also show their optional arguments, with a line of explanation under each.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 101, 130, 104, 119, 119, 151, 119, 119, 119, 119, 119,
            151, 119, 119, 119, 119, 119, 119, 119, 119, 119, 119, 119,
            119, 119, 119, 151, 119, 127, 0, 151, 127, 0, 151, 159, 0
        })]
        protected internal override void buildHelp(java.lang.StringBuilder aHelp) {
            base.buildHelp(aHelp);
            this.addHelpTitle(aHelp, new string[]{"manipulation de caractères"});
            this.addHelpLine(aHelp, new string[]{"charskind [aString]"});
            this.addHelpLine(aHelp, new string[]{"strip [aString]"});
            this.addHelpTitle(aHelp, new string[]{"locales"});
            this.addHelpLine(aHelp, new string[]{CMDE_LOCALES});
            this.addHelpLine(aHelp, new string[]{CMDE_LANGS});
            this.addHelpLine(aHelp, new string[]{CMDE_LANGS_DUMP});
            this.addHelpLine(aHelp, new string[]{CMDE_LANGSLIBS});
            this.addHelpLine(aHelp, new string[]{CMDE_LANGS_XML});
            this.addHelpTitle(aHelp, new string[]{"locales"});
            this.addHelpLine(aHelp, new string[]{CMDE_CHARSETS_DUMP});
            this.addHelpLine(aHelp, new string[]{CMDE_CHARSETS_TEST});
            this.addHelpLine(aHelp, new string[]{CMDE_CHINESE});
            this.addHelpLine(aHelp, new string[]{CMDE_CONV});
            this.addHelpLine(aHelp, new string[]{CMDE_EXCEPTION});
            this.addHelpLine(aHelp, new string[]{CMDE_FIND});
            this.addHelpLine(aHelp, new string[]{CMDE_FONTS});
            this.addHelpLine(aHelp, new string[]{CMDE_FORMATEDLOG});
            this.addHelpLine(aHelp, new string[]{CMDE_LANGS_XML});
            this.addHelpLine(aHelp, new string[]{CMDE_FIND});
            this.addHelpLine(aHelp, new string[]{CMDE_STREAM});
            this.addHelpLine(aHelp, new string[]{CMDE_STRING});
            this.addHelpLine(aHelp, new string[]{CMDE_REG});
            this.addHelpLine(aHelp, new string[]{CMDE_STRIP});
            this.addHelpLine(aHelp, new string[]{CMDE_TOKARGS});
            this.addHelpTitle(aHelp, new string[]{"Logging"});
            // The bracketed text mirrors the order in which displayLog reads its tokens: count,
            // then size, then file count.
            this.addHelpLine(aHelp, new string[]{CMDE_LOG, "[NbLog [ FileSize [ FileCount ]]]"});
            this.addHelpSubLine(aHelp, new string[]{"log 'NbLog' ligne dans une log de 'FileCount' fichiers d'un taille max de 'FileSize'."});
            this.addHelpLine(aHelp, new string[]{CMDE_FINDLOG, "[ Level [ MaxResult] ]"});
            this.addHelpSubLine(aHelp, new string[]{"recherche d'au plus 'MaxResult' log de niveau 'Level'."});
            this.addHelpLine(aHelp, new string[]{CMDE_FORMATEDLOG, " formatedLog"});
        }

        /// <summary>
        /// Adds nothing to the base teardown. The buffers and loggers used by the commands are
        /// locals, closed or dropped inside the commands themselves.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            158, 63, 130, 105
        })]
        public override void disposeTester() {
            base.disposeTester();
        }

        /// <summary>
        /// Name under which this tester registers with the tracing client.
        /// </summary>
        [LineNumberTable(1350)]
        protected internal override string getTraceClientName() {
            return "UTIL";
        }

        /// <summary>
        /// Returns the array filled in the static constructor.
        /// </summary>
        [LineNumberTable(1373)]
        public override string[] getCorrections() {
            return CORRECTIONS;
        }

        [LineNumberTable(1381)]
        public override string getVersion() {
            return VERSION;
        }

        /// <summary>
        /// Returns the arguments unchanged, so no option is removed or rewritten here.
        /// </summary>
        [LineNumberTable(1390)]
        public override string[] initArgs(string[] args) {
            return args;
        }

        /// <summary>
        /// Only runs the base setup; the commands need no state prepared in advance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Throws(new string[] { "com.lornetro.util.CException" })]
        [LineNumberTable(new byte[] { 158, 49, 130, 105 })]
        public override void initTester() {
            base.initTester();
            return;
        }

        /// <summary>
        /// Dispatches a command word to its display method and returns true when the word was
        /// handled, or false when it is not one of this tester's commands. reg, bbuff, findlog and
        /// log match regardless of case, while every other word must match exactly, so "Fonts" is
        /// not handled but "LOG" is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            158, 33, 98, 163, 110, 174, 110, 206, 110, 206, 110, 110,
            110, 110, 110, 110, 110, 110, 110, 110, 110, 110, 110, 110,
            110, 110, 110, 110, 110, 110, 110, 110, 110, 110, 110, 110,
            110, 110, 110, 107, 110, 107, 110, 107, 110, 203, 131
        })]
        public override bool monitorCommand(string aCommand, string aLine, java.util.StringTokenizer aST) {
            int result = 1;
            if (java.lang.String.instancehelper_equalsIgnoreCase(CMDE_REG, aCommand)) {
                this.displayReg(aLine, aST);
            }
            else if (java.lang.String.instancehelper_equalsIgnoreCase(CMDE_BBUFFMEM, aCommand)) {
                this.displayByteBuffer(aLine, aST);
            }
            else if (java.lang.String.instancehelper_equalsIgnoreCase(CMDE_FINDLOG, aCommand)) {
                this.displayLogFind(aLine, aST);
            }
            else if (java.lang.String.instancehelper_equalsIgnoreCase(CMDE_LOG, aCommand)) {
                this.displayLog(aLine, aST);
            }
            else if (java.lang.String.instancehelper_equals(aCommand, CMDE_STREAM)) {
                this.displayInputStream(aLine, aST);
            }
            else if (java.lang.String.instancehelper_equals(aCommand, CMDE_CHARSETS_DUMP)) {
                this.displayDumpCharSet(aLine, aST);
            }
            else if (java.lang.String.instancehelper_equals(aCommand, CMDE_CHARSETS_TEST)) {
                this.displayTestCharSet(aLine, aST);
            }
            else if (java.lang.String.instancehelper_equals(aCommand, CMDE_CHAR_KIND)) {
                this.displayCharsKind(aLine, aST);
            }
            else if (java.lang.String.instancehelper_equals(aCommand, CMDE_STRIP)) {
                this.displayStripRightWhiteAndControl(aLine, aST);
            }
            else if (java.lang.String.instancehelper_equals(aCommand, CMDE_TOKARGS)) {
                this.displayTokeniseArgs(aLine, aST);
            }
            else if (java.lang.String.instancehelper_equals(aCommand, CMDE_CONV)) {
                this.displayConv(aLine, aST);
            }
            else if (java.lang.String.instancehelper_equals(aCommand, CMDE_LOCALES)) {
                this.displayLocales(aLine, aST);
            }
            else if (java.lang.String.instancehelper_equals(aCommand, CMDE_CHINESE)) {
                this.displayChineseFonts(aLine, aST);
            }
            else if (java.lang.String.instancehelper_equals(aCommand, CMDE_FIND)) {
                this.displayFind(aLine, aST);
            }
            else if (java.lang.String.instancehelper_equals(aCommand, CMDE_FONTS)) {
                this.displayFonts(aLine, aST);
            }
            else if (java.lang.String.instancehelper_equals(aCommand, CMDE_LANGS)) {
                this.displayLangs(aLine, aST);
            }
            else if (java.lang.String.instancehelper_equals(aCommand, CMDE_LANGSLIBS)) {
                this.displayLangsLibs(aLine, aST);
            }
            else if (java.lang.String.instancehelper_equals(aCommand, CMDE_LANGS_DUMP)) {
                this.displayLangsDump(aLine, aST);
            }
            else if (java.lang.String.instancehelper_equals(aCommand, CMDE_LANGS_XML)) {
                this.displayLangsXml(aLine, aST);
            }
            else if (java.lang.String.instancehelper_equals(aCommand, CMDE_EXCEPTION)) {
                this.displayException(aLine, aST);
            }
            else if (java.lang.String.instancehelper_equals(aCommand, CMDE_FORMATEDLOG)) {
                this.displayFormatedLog(aLine, aST);
            }
            else if (java.lang.String.instancehelper_equals(aCommand, CMDE_STRING)) {
                this.displayString(aLine, aST);
            }
            else {
                // An unknown word leaves the output untouched and only reports false.
                result = 0;
            }
            return result != 0;
        }

        [LineNumberTable(new byte[] { 159, 117, 162, 244, 163, 44 })]
        static CTesterUtil() {
            // Static fields are set here because they are not initialised where they are declared;
            // LOG_BASIC_NAME must be ready before displayLog or findlog runs.
            CTesterUtil.CORRECTIONS = new string[] { "2001/09/10: Création" };
            // Uses the declared class rather than the runtime class. This name stays fixed even if
            // a subclass runs the tester.
            CTesterUtil.LOG_BASIC_NAME = ClassLiteral<CTesterUtil>.Value.getSimpleName() + "_BASIC";
        }
    }
}
