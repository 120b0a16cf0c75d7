/*
 * Models a script included by another source and resolves its include path against the parent's
 * source directory. loadNewModule turns backslashes into slashes, drops a leading "./" and climbs
 * one directory for each leading "../". It then builds the module, whose own root directory
 * becomes the folder of its file, so its nested includes resolve relative to that folder. load
 * reads the text through the root's resource provider and wraps failures in CXJsExcepLoad.
 * orderIncludes walks the include tree, first child then next sibling, and inserts each module
 * into a list ahead of the module that includes it, rejecting circular includes.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.CompilerServices;

namespace com.lornetro.scripting
{
  using System;
  using System.Collections;
  using IKVM.Attributes;
  public class CXJsModule : CXJsSource
  {
    #region Field : DIR_PARENT
    private const string DIR_PARENT = "../";
    #endregion

    #region Field : DIR_CURRENT
    private const string DIR_CURRENT = "./";
    #endregion

    #region Field : pInclude
    private string pInclude;
    #endregion

    #region Field : pPath
    private com.lornetro.util.rsrc.CXRsrcUriPath pPath;
    #endregion

    #region Field : pRsrc
    private com.lornetro.util.rsrc.CXRsrcText pRsrc;
    #endregion

    #region Code
    protected internal static CXJsModule loadNewModule(CXJsSource aParent, System.String aRelPath, System.String aInclude)
    {
      // A null or empty path is rejected before any directory work, and the message carries the
      // raw include text and the parent's directory.
      if(aRelPath == null || (global::java.lang.String.instancehelper_isEmpty(aRelPath)))
      {
        throw new global::java.lang.Exception("Bad include syntax["+aInclude+"] - ParentDir["+aParent.getSrcRootDir().getPath()+"]");
      }
      System.String path = global::java.lang.String.instancehelper_replace(aRelPath, '\\', '/');
      global::com.lornetro.util.rsrc.CXRsrcUriDir dir = aParent.getSrcRootDir();
      // For example, "../../lib/a.js" from directory x/y/z strips two prefixes and ends with dir x
      // and path "lib/a.js".
      if(global::java.lang.String.instancehelper_startsWith(path, DIR_PARENT))
      {
        do
        {
          // A null starting directory leaves dir null, which is reported as a bad include below.
          if(dir == null)
          {
            break;
          }
          if(!(dir.isEmpty()))
          {
            path = global::java.lang.String.instancehelper_substring(path, global::java.lang.String.instancehelper_length(DIR_PARENT));
            dir = dir.getParent();
          }
          else
          {
            // An empty directory has nothing above it, so climbing further ends the loop as an
            // error.
            dir = null;
          }
        }
        while(dir != null && (global::java.lang.String.instancehelper_startsWith(path, DIR_PARENT)));
        if(dir == null)
        {
          throw new global::java.lang.Exception("Bad include["+aInclude+" - ParentDir["+aParent.getSrcRootDir().getPath()+"]");
        }
      }
      else
      {
        if(global::java.lang.String.instancehelper_startsWith(path, DIR_CURRENT))
        {
          // Only one leading "./" is removed.
          path = global::java.lang.String.instancehelper_substring(path, global::java.lang.String.instancehelper_length(DIR_CURRENT));
        }
      }
      return new CXJsModule(aParent, dir, path, aInclude);
    }
    public virtual string getPath()
    {
      return pPath.getFullPath();
    }
    public override string getSourceName()
    {
      return getFileName();
    }
    public override void load()
    {
      try
      {
        // A path with no file name skips loading entirely, so no source is set and no error is
        // raised.
        if(pPath.hasName())
        {
          pRsrc = getRoot().getRsrcProvider().rsrcReadTxt(pPath);
          setSource((string)pRsrc.getContent());
          base.load();
        }
      }
      catch(global::com.lornetro.scripting.CXJsExcepLoad)
      {
        // A load exception is rethrown as is, so it is not wrapped a second time by the general
        // handler below.
        throw;
      }
      catch(global::System.Exception exc)
      {
        // The caught exception is converted to a java.lang.Exception, and if that yields null the
        // original exception is rethrown instead.
        global::java.lang.Exception e = IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(exc, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
        if(e == null) throw;
        
        loadThrowExcep(getRoot(), e);
      }
    }
    public override bool equals(object o)
    {
      if(o == null || (!(o is CXJsModule)))
      {
        return false;
      }
      CXJsModule module = (CXJsModule)o;
      // Equality depends only on the resolved path, so two includes of the same file count as one
      // module, which orderIncludes relies on through indexOf.
      return module.pPath.equals(pPath);
    }
    public virtual string getFileName()
    {
      return pPath.getName();
    }
    protected internal override void loadThrowExcep(CXJsSourceMain aMain, System.Exception e)
    {
      throw new global::com.lornetro.scripting.CXJsExcepLoad(aMain, e, "Error reading module "+getFileName()+" - Include["+pInclude+"]");
    }
    /// <summary>
    /// aParentIdx is the list position of the including module, or negative for a top-level call,
    /// where the module is appended at the end if it is missing.
    /// </summary>
    protected internal virtual void orderIncludes(global::java.util.LinkedList aOrderedList, int aParentIdx)
    {
      int currentIdx = aOrderedList.indexOf(this);
      if(aParentIdx < 0)
      {
        if(currentIdx == -1)
        {
          aOrderedList.addLast(this);
          currentIdx = aOrderedList.indexOf(this);
        }
      }
      else
      {
        if(currentIdx == -1)
        {
          // Inserting at the parent's index places this module just before its includer and pushes
          // the parent one place right, which the increment tracks. For example, with [M] and
          // parent index 0, child C gives [C, M] and index 1, so sibling D gives [C, D, M].
          aOrderedList.@add(aParentIdx, this);
          currentIdx = aOrderedList.indexOf(this);
          aParentIdx++;
        }
        else
        {
          // A module already at or after its includer would load too late, which only happens with
          // a circular include.
          if(currentIdx >= aParentIdx)
          {
            throw new global::com.lornetro.scripting.CXJsExcepLoad(getRoot(), "Include error in module["+getParent().getSourceName()+"] - Circular reference - Include[" + pInclude + "] - Stack["+getIncludeStack()+"]", "resolvingIncludes");
          }
        }
      }
      if((traceDebugOn()))
      {
        // The debug trace goes straight to standard output when traceDebugOn is true.
        global::java.lang.System.@out.println("Current : "+getSourceName()+" idx["+currentIdx+"]");
        global::java.lang.System.@out.println("  Parent : "+getParent().getSourceName()+" idx["+aParentIdx+"]");
      }
      global::com.lornetro.scripting.CXJsModule current = getFirstChild();
      if(current != null)
      {
        // Children receive this module's index, so they are placed before it.
        current.orderIncludes(aOrderedList, currentIdx);
      }
      if((current = getNextSibling()) != null)
      {
        // Siblings share the same includer, so they reuse the parent index, adjusted if this
        // module was just inserted.
        current.orderIncludes(aOrderedList, aParentIdx);
      }
      {
        if((traceDebugOn()))
        {
          global::java.lang.System.@out.println(orderedList2Str(aOrderedList));
        }
      }
    }
    protected internal override CXJsModule getNextSibling()
    {
      CXJsSource parent = getParent();
      if(parent == null)
      {
        return null;
      }
      // The parent decides which child follows this one, and a module with no parent has no
      // sibling.
      return parent.getNext(this);
    }
    private string orderedList2Str(global::java.util.LinkedList aOrderedList)
    {
      global::java.lang.StringBuilder buffer = new global::java.lang.StringBuilder();
      int idx = 0;
      global::java.util.Iterator it = aOrderedList.iterator();
      while(it.hasNext())
      {
        CXJsModule module = (CXJsModule)it.next();
        buffer.append("[").append(idx++).append("]").append(module.getFileName()).append('\n');
      }
      return buffer.toString();
    }
    private CXJsModule(CXJsSource aParent, com.lornetro.util.rsrc.CXRsrcUriDir aParentDir, string aRelPath, string aInclude) : base(aParent)
    {
      
      pPath = new com.lornetro.util.rsrc.CXRsrcUriPath(aParentDir, aRelPath);
      // This module's root directory is the folder of its own file, so any includes it contains
      // resolve relative to that folder.
      setSrcRootDir(pPath.getParent());
      pInclude = aInclude;
    }
    public override bool isMain()
    {
      return false;
    }
    public override bool isMe(CXJsModule aModule)
    {
      // The match uses path equality, not reference identity.
      return (aModule!=null && aModule.equals(this))?true:false;
    }
    public virtual bool equalsIgnoreCase(object o)
    {
      if(o == null || (!(o is CXJsModule)))
      {
        return false;
      }
      CXJsModule module = (CXJsModule)o;
      return module.pPath.equalsIgnoreCase(pPath);
    }
    public virtual com.lornetro.util.rsrc.CXRsrcText getRsrc()
    {
      return pRsrc;
    }
    public override global::java.lang.StringBuilder descrToBuilder(global::java.lang.StringBuilder aSB)
    {
      // A null builder is replaced with a new one of capacity 1024, and Path is added before the
      // base description.
      aSB = aSB != null?aSB:new global::java.lang.StringBuilder(1024);
      descrAddProp(aSB, "Path", getPath());
      return base.descrToBuilder(aSB);
    }
    #endregion
  }
}
