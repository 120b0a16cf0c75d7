/*
 * Holds the settings for one logged activity (name, file pattern, on flag, file size and count,
 * JUL level and tracer) behind IActivityConfig, with CActivityConfig as the implementation nested
 * inside it. The constructor routes every value through the setters, so the null defaults for
 * level and tracer also apply from construction on. isOn folds all the fields into one enabled
 * test.
 */
using System;
using java.lang;
using java.util.logging;
using com.lornetro.tracecli;
using String = System.String;

namespace com.lornetro.util.logging
{
    public interface IActivityConfig
        : java.lang.Cloneable.__Interface
    {

        ITracer getTracer();
        String getName();
        String getFilePattern();
        Level getLevel();
        int getFileSize();
        int getFileCount();
        bool isOn();


        void setName(String str);
        void setFilePattern(String str);
        void setOn(bool b);
        void setFileSize(int i);
        void setFileCount(int i);
        void setLevel(Level l);
        void setTracer(ITracer it);
        IActivityConfig clone();
        public class CActivityConfig : IActivityConfig
        {
            #region Attributes

            private String name = null;
            private String filePattern = null;
            private bool on = false;
            private int fileSize = 0;
            private int fileCount = 0;
            private Level level = Level.OFF;
            private ITracer tracer = null;

            #endregion Attributes

            #region Public Methods
            public CActivityConfig(ITracer tracer, String name, String filePattern, bool on, int fileSize, int fileCount, Level level)
            {

                // Uses the virtual setters rather than the fields, so a subclass override of a
                // setter also runs during construction.
                setName(name);
                setFilePattern(filePattern);
                setOn(on);
                setFileSize(fileSize);
                setFileCount(fileCount);
                setLevel(level);
                setTracer(tracer);
            }
            public virtual void setName(String name) { this.name = name; }
            public virtual void setFilePattern(String filePattern) { this.filePattern = filePattern; }
            public virtual void setOn(bool on) { this.on = on; }
            public virtual void setFileSize(int fileSize) { this.fileSize = fileSize; }
            public virtual void setFileCount(int fileCount) { this.fileCount = fileCount; }
            public virtual void setLevel(Level level)
            {
                // A null level becomes Level.OFF, so getLevel does not return null and isOn then
                // reports false.
                this.level = (level != null) ? level : Level.OFF;
            }
            public virtual void setTracer(ITracer tracer)
            {
                // A null tracer is replaced by the CTracerNull instance, so getTracer callers need
                // no null check.
                this.tracer = (tracer != null) ? tracer : CTracerNull.getInstance();
            }
            public virtual IActivityConfig.CActivityConfig clone()
            {
                // The copy is built through the constructor, so it gets the same tracer and level
                // references rather than duplicates.
                return new IActivityConfig.CActivityConfig(tracer, name, filePattern, on, fileSize, fileCount, level);
            }
            public virtual ITracer getTracer()
            {
                return this.tracer;
            }
            public virtual String getFilePattern()
            {
                return this.filePattern;
            }
            public virtual String getName()
            {
                return this.name;
            }
            public virtual bool isOn()
            {
                // Enabled only when every setting is usable. For example, on = true with fileSize
                // 1000 and fileCount 0 gives false, as does a null or empty name or pattern, or
                // level OFF.
                return (on
                        && fileSize > 0
                        && fileCount > 0
                        && level != null && level != Level.OFF
                        && name != null && !java.lang.String.instancehelper_isEmpty(name)
                        && filePattern != null && !java.lang.String.instancehelper_isEmpty(filePattern));

            }

            public virtual int getFileSize()
            {
                return this.fileSize;
            }

            public virtual int getFileCount()
            {
                return this.fileCount;
            }

            public virtual Level getLevel()
            {
                return this.level;
            }

            /// <summary>
            /// Explicit interface member that forwards to the public clone, which returns the
            /// narrower CActivityConfig type.
            /// </summary>
            IActivityConfig IActivityConfig.clone() => clone();

            #endregion Public Methods
        }
    }
}
