/*
 * Compares the file listings of a source directory and a target directory as a sorted merge and,
 * for each relative path, calls one of three hooks. doSyncOne runs when the path exists on both
 * sides, doAddOne when it exists only in the source, and doDeleteOne when it exists only in the
 * target. exec pulls each side from an iterator over a scanAll listing and keeps, per side, a
 * current file and key plus a one-ahead "next" file and key. A key is the absolute path with the
 * root directory prefix cut off, and KEYEND marks a side that has run out. The hooks are empty and
 * the filter getters return null, all of them virtual, and an optional logger traces every step.
 */
namespace com.lornetro.util
{
    public class CXFileDirSynchronizer : global::java.lang.Object
    {
        /// <summary>
        /// Sentinel key given to a side whose iterator is exhausted. exec ranks it above every real
        /// key and stops once both sides hold it.
        /// </summary>
        public static string KEYEND;
        /// <summary>
        /// Starting key for all four key slots. Because it differs from KEYEND, the first
        /// mustDoSomthing check in exec lets the loop start.
        /// </summary>
        public static string KEYSTART;
        /// <summary>
        /// Source file currently being compared in exec; pFileNextFrom holds the one-ahead read
        /// made by readIterFrom.
        /// </summary>
        private global::com.lornetro.util.CXFile pFileFrom;
        private global::com.lornetro.util.CXFile pFileNextFrom;
        /// <summary>
        /// Target look-ahead file, null once the target iterator is exhausted.
        /// </summary>
        private global::com.lornetro.util.CXFile pFileNextTarget;
        private global::com.lornetro.util.CXFile pFileTarget;
        private global::com.lornetro.util.CXFileDir pFromDir;
        /// <summary>
        /// Becomes true as soon as pIterFrom has no more elements; set on every readIterFrom call.
        /// </summary>
        private bool pIterEofFrom;
        private bool pIterEofTarget;
        [global::IKVM.Attributes.Signature("Ljava/util/Iterator<Ljava/io/File;>;")]
        private global::java.util.Iterator pIterFrom;
        /// <summary>
        /// Number of elements taken from pIterFrom so far, used only in log output.
        /// </summary>
        private int pIterIdxFrom;
        private int pIterIdxTarget;
        [global::IKVM.Attributes.Signature("Ljava/util/Iterator<Ljava/io/File;>;")]
        private global::java.util.Iterator pIterTarget;
        /// <summary>
        /// Relative path of pFileFrom under pPathFrom, or KEYEND when the source is exhausted.
        /// </summary>
        private string pKeyFrom;
        private string pKeyNextFrom;
        private string pKeyNextTarget;
        private string pKeyTarget;
        private global::com.lornetro.util.IXLogBase pLogger;
        /// <summary>
        /// Absolute root paths, each ending with the separator; setKeyNextFrom and setKeyNextTarget
        /// cut this many characters from a file path to form its key.
        /// </summary>
        private string pPathFrom;
        private string pPathTarget;
        private global::com.lornetro.util.CXFileDir pTargetDir;
        /// <summary>
        /// Passed to scanAll for both listings; the two-argument constructor sets it to true.
        /// </summary>
        private bool pWithSubDir;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 121, 98, 103, 135, 103, 167, 99, 131, 148, 
            135, 100, 199, 100, 135, 148, 132, 179, 100, 115, 
            99, 136, 101, 121, 99, 136, 104, 109, 99, 200})]
        [global::IKVM.Attributes.Throws(new string[] {
            "java.lang.Exception"})]
        public virtual void  exec()
        {
            // Both iterators must exist before the first reads. Those reads fill only the next
            // slots, so the current keys are still KEYSTART and the loop makes the first real
            // step.
            initIteratorFrom();
            initIteratorTarget();
            readIterFrom();
            readIterTarget();
            // Both flags start true so that the first pass promotes the first file of each side
            // into the current slots.
            bool doReadFrom = true;
            bool doReadTarget = true;
            bool doSomething = mustDoSomthing(pKeyFrom, pKeyTarget);
            while (doSomething)
            {
                // Only the side used by the previous step advances; the other keeps its current
                // file for the next comparison.
                if (doReadFrom) setCurrentAndReadIterFrom();
                if (doReadTarget) setCurrentAndReadIterTarget();
                // Checked again after advancing. If both directories were empty, the first
                // promotion already puts KEYEND on both sides and no hook is called.
                doSomething = mustDoSomthing(pKeyFrom, pKeyTarget);
                if (doSomething)
                {
                    // An exhausted side is tested before the ordinal compare: a KEYEND source
                    // gives 1, so the remaining target files are deleted, and a KEYEND target
                    // gives -1, so the remaining source files are added. Equal paths only pair up
                    // if both listings arrive in ascending ordinal key order. Example: source keys
                    // a.txt, c.txt and target keys b.txt, c.txt give add a.txt, then delete b.txt,
                    // then sync c.txt.
                    int res = CXFileDirSynchronizer.KEYEND.Equals(pKeyFrom) ? 1 : CXFileDirSynchronizer.KEYEND.Equals(pKeyTarget) ? -1 : string.CompareOrdinal(pKeyFrom, pKeyTarget);
                    // The same relative path exists on both sides, so the pair goes to doSyncOne
                    // and both sides advance.
                    if (res == 0)
                    {
                        doSyncOne(pFileFrom, pFileTarget);
                        doReadFrom = true;
                        doReadTarget = true;
                    }
                    else
                    {
                        // The source key is smaller, so that path is absent from the target. It is
                        // added, and the target file is kept for the next comparison.
                        if (res < 0)
                        {
                            doAddOne(pFileFrom, pKeyFrom, pTargetDir);
                            doReadFrom = true;
                            doReadTarget = false;
                        }
                        else if (res > 0)
                        {
                            // The target key is smaller, so that target file has no source
                            // counterpart. It is deleted, and the source file is kept.
                            doDeleteOne(pFileTarget);
                            doReadFrom = false;
                            doReadTarget = true;
                        }
                    }
                }
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 130, 65, 67, 233, 31, 104, 104, 104, 232, 
            69, 104, 136, 108, 108, 108, 140, 232, 82, 104, 
            115, 104, 115, 104})]
        [global::IKVM.Attributes.Throws(new string[] {
            "java.lang.Exception"})]
        protected internal CXFileDirSynchronizer(global::com.lornetro.util.CXFileDir aTargetDir, global::com.lornetro.util.CXFileDir aFromDir, bool aWithSubDir)
        {
            this.pFileFrom = null;
            this.pFileNextFrom = null;
            this.pFileNextTarget = null;
            this.pFileTarget = null;
            this.pIterIdxFrom = 0;
            this.pIterIdxTarget = 0;
            this.pKeyFrom = CXFileDirSynchronizer.KEYSTART;
            this.pKeyNextFrom = CXFileDirSynchronizer.KEYSTART;
            this.pKeyNextTarget = CXFileDirSynchronizer.KEYSTART;
            this.pKeyTarget = CXFileDirSynchronizer.KEYSTART;
            this.pLogger = null;
            this.pTargetDir = aTargetDir;
            // Both roots are normalized to end in a separator here, once, before any key is
            // derived from them.
            this.pPathTarget = getAbsolutePath(this.pTargetDir);
            this.pFromDir = aFromDir;
            this.pPathFrom = getAbsolutePath(this.pFromDir);
            this.pWithSubDir = aWithSubDir;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 109, 130, 104, 118, 124})]
        private string getAbsolutePath(global::com.lornetro.util.CXFileDir aDir)
        {
            // Appends the platform separator when it is missing, e.g. /data/src becomes
            // /data/src/, so that cutting this length from a child path leaves no leading
            // separator. The path must not be empty, because its last character is read.
            string res = aDir.getAbsolutePath();
            if (res[res.Length - 1] != global::java.io.File.separatorChar) res = res + global::java.io.File.separatorChar;
            return res;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 95, 98, 114})]
        [global::IKVM.Attributes.Throws(new string[] {
            "java.lang.Exception"})]
        protected internal virtual void  initIteratorFrom()
        {
            // Iterates the source listing from getListFrom; exec calls this once, before any read.
            this.pIterFrom = ((com.lornetro.util.CXSortList)(getListFrom())).iterator();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 93, 66, 114})]
        [global::IKVM.Attributes.Throws(new string[] {
            "java.lang.Exception"})]
        protected internal virtual void  initIteratorTarget()
        {
            this.pIterTarget = ((com.lornetro.util.CXSortList)(getListTarget())).iterator();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 88, 130, 120, 154, 105, 127, 15, 127, 18, 
            105})]
        private void  readIterFrom()
        {
            // Reads one element ahead. At the end of the listing the next file becomes null, which
            // setKeyNextFrom turns into KEYEND; the index grows only when an element exists.
            this.pIterEofFrom = !this.pIterFrom.hasNext();
            this.pIterIdxFrom += this.pIterEofFrom ? 0 : 1;
            if (hasLogger())
                this.logWrite("readIterFrom   EOF=[%b],Idx=[%d]", global::java.lang.Boolean.valueOf(this.pIterEofFrom), global::java.lang.Integer.valueOf(this.pIterIdxFrom));
            // Each listed element is rewrapped as a CXFile built from its absolute path.
            this.pFileNextFrom = !(this.pIterEofFrom) ? new com.lornetro.util.CXFile(((global::java.io.File)this.pIterFrom.next()).getAbsolutePath()) : null;
            setKeyNextFrom();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 85, 66, 120, 154, 105, 127, 15, 127, 18, 
            105})]
        private void  readIterTarget()
        {
            // Same one-ahead read as readIterFrom, applied to the target side.
            this.pIterEofTarget = !this.pIterTarget.hasNext();
            this.pIterIdxTarget += this.pIterEofTarget ? 0 : 1;
            if (hasLogger())
                this.logWrite("readIterTarget EOF=[%b],Idx=[%d]", global::java.lang.Boolean.valueOf(this.pIterEofTarget), global::java.lang.Integer.valueOf(this.pIterIdxTarget));
            this.pFileNextTarget = !(this.pIterEofTarget) ? new com.lornetro.util.CXFile(((global::java.io.File)this.pIterTarget.next()).getAbsolutePath()) : null;
            setKeyNextTarget();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 89, 66, 105, 122})]
        private bool mustDoSomthing(string aFromKey, string aTargetKey)
        {
            if (hasLogger())
                this.logWrite("mustDoSomthing  From=[%s],targ=[%s]", aFromKey, aTargetKey);
            // The loop continues while at least one side still has a file, so leftovers on either
            // side are still added or deleted.
            return !(CXFileDirSynchronizer.KEYEND.Equals(aFromKey) && CXFileDirSynchronizer.KEYEND.Equals(aTargetKey));
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 83, 130, 109, 109, 105})]
        private void  setCurrentAndReadIterFrom()
        {
            // Promotes the look-ahead to current before reading the next element. After the call,
            // pFileFrom and pKeyFrom describe the file to compare.
            this.pFileFrom = this.pFileNextFrom;
            this.pKeyFrom = this.pKeyNextFrom;
            readIterFrom();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 81, 66, 109, 109, 105})]
        private void  setCurrentAndReadIterTarget()
        {
            // Target counterpart of setCurrentAndReadIterFrom.
            this.pFileTarget = this.pFileNextTarget;
            this.pKeyTarget = this.pKeyNextTarget;
            readIterTarget();
        }

        /// <summary>
        /// Receives both files when their relative paths match. It is empty here, so exec changes
        /// nothing unless a derived class overrides it.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(78)]
        [global::IKVM.Attributes.Throws(new string[] {
            "java.lang.Exception"})]
        protected internal virtual void  doSyncOne(global::com.lornetro.util.CXFile aFileFrom, global::com.lornetro.util.CXFile aFileTarget)
        {
        }

        /// <summary>
        /// Receives a source file with no target counterpart, together with its relative key and
        /// the target directory; empty here.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(63)]
        [global::IKVM.Attributes.Throws(new string[] {
            "java.lang.Exception"})]
        protected internal virtual void  doAddOne(global::com.lornetro.util.CXFile aFileFrom, string aKey, global::com.lornetro.util.CXFileDir aTargetDir)
        {
        }

        /// <summary>
        /// Receives a target file with no source counterpart; empty here.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(70)]
        [global::IKVM.Attributes.Throws(new string[] {
            "java.lang.Exception"})]
        protected internal virtual void  doDeleteOne(global::com.lornetro.util.CXFile aFileTarget)
        {
        }

        /// <summary>
        /// Filter handed to scanAll for the source listing; returns null here.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(145)]
        protected internal virtual global::java.io.FileFilter getFileFiletFrom()
        {
            return null;
        }

        [global::IKVM.Attributes.LineNumberTable(153)]
        protected internal virtual global::java.io.FileFilter getFileFiletTarget()
        {
            return null;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(165)]
        [global::IKVM.Attributes.Throws(new string[] {
            "java.lang.Exception"})]
        protected internal virtual global::com.lornetro.util.CXSortListFiles getListFrom()
        {
            // Lists the source directory through scanAll, using the source filter and the
            // subdirectory flag.
            return this.pFromDir.scanAll(getFileFiletFrom(), this.pWithSubDir);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(173)]
        [global::IKVM.Attributes.Throws(new string[] {
            "java.lang.Exception"})]
        protected internal virtual global::com.lornetro.util.CXSortListFiles getListTarget()
        {
            // Lists the target directory the same way, using the target filter.
            return this.pTargetDir.scanAll(getFileFiletTarget(), this.pWithSubDir);
        }

        [global::IKVM.Attributes.LineNumberTable(182)]
        private bool hasLogger()
        {
            return this.pLogger != null;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 92, 98, 105, 112})]
        protected internal virtual void  logWrite(string aFormat, params object[] args)
        {
            // Forwards a Java-style format string (%s, %b, %d) and its arguments to the logger,
            // and does nothing when no logger is set.
            if (hasLogger())
                this.pLogger.logWrite(aFormat, args);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 80, 130, 105, 142, 109, 109, 174, 105, 125})]
        private void  setKeyNextFrom()
        {
            // An exhausted side gets KEYEND; otherwise the key is the path after the root prefix.
            // Example: root /data/src/ (length 10) and file /data/src/sub/a.txt give key
            // sub/a.txt, which compares directly with the same relative path under the target
            // root.
            if (this.pFileNextFrom == null) {
            this.pKeyNextFrom = CXFileDirSynchronizer.KEYEND;
        } else {
            int lg = this.pPathFrom.Length;
            string ch = this.pFileNextFrom.getAbsolutePath();
            this.pKeyNextFrom = ch.Substring(lg);
        }
            if (hasLogger()) {
            this.logWrite("pKeyNextFrom=[%s]", this.pKeyNextFrom);
        }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 77, 162, 105, 142, 109, 109, 174, 105, 125})]
        private void  setKeyNextTarget()
        {
            // Same key derivation as setKeyNextFrom, but cutting the target root.
            if (this.pFileNextTarget == null) {
            this.pKeyNextTarget = CXFileDirSynchronizer.KEYEND;
        } else {
            int lg = this.pPathTarget.Length;
            string ch = this.pFileNextTarget.getAbsolutePath();
            this.pKeyNextTarget = ch.Substring(lg);
        }
            if (hasLogger()) {
            this.logWrite("pKeyNextTarget=[%s]", this.pKeyNextTarget);
        }
        }

        /// <summary>
        /// Defaults to including subdirectories in both listings.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 133, 162, 108})]
        [global::IKVM.Attributes.Throws(new string[] {
            "java.lang.Exception"})]
        protected internal CXFileDirSynchronizer(global::com.lornetro.util.CXFileDir aTargetDir, global::com.lornetro.util.CXFileDir aFromDir) : this(aTargetDir, aFromDir, true)
        {
        }

        [global::IKVM.Attributes.LineNumberTable(157)]
        protected internal virtual global::com.lornetro.util.CXFileDir getFromDir()
        {
            return this.pFromDir;
        }

        [global::IKVM.Attributes.LineNumberTable(177)]
        protected internal virtual global::com.lornetro.util.CXFileDir getTargetDir()
        {
            return this.pTargetDir;
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 73, 98, 104})]
        protected internal virtual void  setLogger(global::com.lornetro.util.IXLogBase aLogger)
        {
            // Turns tracing on. Until a logger is set, hasLogger returns false and every log call
            // is skipped.
            this.pLogger = aLogger;
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 139, 66, 107})]
        static CXFileDirSynchronizer()
        {
            KEYEND = "zzzzz";
            KEYSTART = "";
        }
    }
}
