/*
 * An exception that carries an integer reason code ("why") next to the usual message; toString
 * prints the runtime class name, the why label and the message inside braces. The static helpers
 * eToString and addThrowableInSB dump any exception as labelled blocks: class name, the why label
 * when the class has a public no-argument getWhyString, the localized message, and the stack trace
 * trimmed to its first frame. Causes are then dumped recursively, each after a blank line. A
 * failure while dumping adds a short fallback line instead of propagating.
 */
using System;

using com.lornetro.trace;

namespace com.lornetro.trace{
[System.Serializable]
public class CException : java.lang.Exception{

//-------------------------
public const int CANT_LOAD_CONFIG = 10; 
public const System.String CANT_LOAD_CONFIG_LIB = "CANT_LOAD_CONFIG";

public const int WHY_UNKNOWN = - 1;
public const System.String WHY_UNKNOWN_MESS = "Unknown why Trace exception";

/// <summary>
/// Marks the first stack frame in printed trace text; eStackToString drops everything before it,
/// including the exception header line.
/// </summary>
public const System.String STACK_PREFIX= "\tat ";

private const long serialVersionUID = 3257849878812963122L;

private const char CHAR_OD = '\r';

// The following strings are stored in files
// Do not modify but have outside private definitions 
//---
private const System.String LIB_CLASS= "class:[";
private const System.String LIB_WHY  = "why:[";
private const System.String LIB_MESS = "mess:[";
private const System.String LIB_STACK= "stack:[";
private const System.String LIB_NULL = "null";
//___
private int pWhy;
//______________________________________________________________________ constructor
/// <param name="aWhy">
/// </param>
[IKVM.Attributes.HideFromJava]
protected CException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :base( info, context)
{
}

/// <summary>
/// Passes a null message, so the why code is the only detail this exception carries.
/// </summary>
public CException( int aWhy ) :base( (System.String)null)
{
  //============
  setWhy( aWhy);
}

//______________________________________________________________________ constructor
/// <param name="aWhy">
/// </param>
/// <param name="s">
/// </param>
public CException( int aWhy, System.String s) :base( s)
{
	//============
	setWhy( aWhy);
}

//______________________________________________________________________ constructor
/// <param name="aWhy">
/// </param>
/// <param name="aFormat">
/// </param>
/// <param name="aArgs">
/// </param>
public CException( int aWhy, System.String aFormat, params System.Object[] aArgs) :base( java.lang.String.format( aFormat, aArgs) )
{
	//============
	this.setWhy( aWhy);
}

//______________________________________________________________________ setWhy
private void  setWhy( int aWhy)
{
	pWhy= aWhy;
}

public virtual int getWhy()
{
	return pWhy;
}

public virtual System.String getWhyString()
{
	return whyToString( pWhy);
}

/// <summary>
/// Returns the label for a known code, for example 10 gives "CANT_LOAD_CONFIG". Any other value,
/// WHY_UNKNOWN included, goes through padNumString with width 3. Because the method is virtual, a
/// subclass that maps more codes changes both getWhyString and toString.
/// </summary>
public virtual System.String whyToString( int aWhy)
{
	switch( aWhy) {
	case CANT_LOAD_CONFIG: 
		return CANT_LOAD_CONFIG_LIB;
						   
	default: 
		break;
	}
	return com.lornetro.trace.CTraceUtil.padNumString(aWhy, 3);
}
 //+++++++++++++++++ whyToString


private System.String getName()
{
    // Uses the runtime class, so a subclass prints its own name rather than CException.
    return CTraceUtil.getClasseName( ikvm.runtime.Util.getClassFromObject( this));
}

public override System.String toString()
{
    java.lang.StringBuilder lSB = new java.lang.StringBuilder();
    lSB.append( '{').append( getName());
    CTraceUtil.addInStringDescr( lSB, "why", whyToString( pWhy));
    CTraceUtil.addInStringDescr( lSB, "mess", base.getMessage());
    lSB.append( '}');
    return lSB.toString();
}

//______________________________________________ eToName
/// <param name="e">
/// </param>
private static System.String eToName( System.Exception e)
{
  if( null == e) {
    return LIB_NULL;
  }
  return ikvm.runtime.Util.getClassFromObject( e).getSimpleName();
}

//___________________________________________________________________ getWhyMethod
/// <param name="e">
/// </param>
private static java.lang.reflect.Method getWhyMethod( System.Exception e)
{
	// Looks the method up by name on the runtime class, so any exception type with a public
	// no-argument getWhyString gets a why block, not only CException; when no such method exists
	// the result is null and the block is skipped.
	try {
		return ikvm.runtime.Util.getClassFromObject( e).getMethod( "getWhyString", new java.lang.Class[0]);
	}
	catch( java.lang.NoSuchMethodException) {
	}
	return null;
}

//___________________________________________________________________________ eToString
/// Dump the exception.
/// <param name="e">
/// </param>
public static System.String eToString( System.Exception e)
{
  if( null == e) {
    return LIB_NULL;
  }
  return addThrowableInSB( new java.lang.StringBuilder( 2048), e).toString();
}

//___________________________________________________ addThrowableInSB
/// <param name="aSB">
/// </param>
/// <param name="e">
/// </param>
public static java.lang.StringBuilder addThrowableInSB( java.lang.StringBuilder aSB, 
                                                        System.Exception e)
{
    // A null builder is returned as is, with nothing written.
    if( aSB == null )
        return aSB;
    // exception null
    if (e == null) {
        return aSB.append(LIB_NULL);
    }
    try {
        aSB.append(LIB_CLASS).append(eToName(e)).append(']').append('\n');
        //--- why -------------------
        java.lang.reflect.Method M = getWhyMethod(e);
        if( null != M ){
            aSB.append( LIB_WHY);
            // The result is cast to String; a method returning another type throws here and ends
            // up in the fallback branch below.
            aSB.append( (System.String)
                   M.invoke(e, new System.Object[] {}));
            aSB.append(']').append('\n');
        }
        //----------------
        aSB.append(LIB_MESS).append(java.lang.Throwable.instancehelper_getLocalizedMessage(e)).append(']').append('\n');
        aSB.append(LIB_STACK).append(eStackToString(e)).append(']').append('\n');
        // Recurses down the cause chain, each cause following a newline so that causes read as
        // separate blocks.
        if (java.lang.Throwable.instancehelper_getCause(e) != null) {
            addThrowableInSB(aSB.append('\n'), 
                             java.lang.Throwable.instancehelper_getCause(e));
        }
    }
    catch( System.Exception t ) {
        // Text already appended before the failure stays in the builder; the newline keeps the
        // fallback message on its own line.
        if( aSB.length() > 0 )
            aSB.append( '\n');
        aSB.append( java.lang.String.format( "Unable to dump the throwable [%s]. Exception [%s,%s]", new System.Object[] { eToName(e), eToName(t), java.lang.Throwable.instancehelper_getLocalizedMessage(t) }));
    }
	return aSB;
}

//___________________________________________________ eStackToString
/// <param name="e">
/// </param>
private static System.String eStackToString( System.Exception e)
{
	if( null == e) {
		return LIB_NULL;
    }
	java.io.StringWriter lSW = new java.io.StringWriter();
	// printStackTrace is written into a string so the trace can be trimmed and reformatted.
	java.lang.Throwable.instancehelper_printStackTrace( e, new java.io.PrintWriter( lSW));
	System.String lS = lSW.toString();
	//------ cut until stack starts---------
	int iPos = lS.IndexOf( STACK_PREFIX);
	// For example "X: msg\r\n\tat a.b()\r\n" becomes "-at a.b(),\n": the header is cut, tabs
	// become dashes and carriage returns become commas. When no frame prefix is found, the full
	// text is returned unchanged.
	if( iPos > - 1) {
		lS = lS.Substring( iPos);
        lS = lS.Replace( '\t', '-');
        lS = lS.Replace( CHAR_OD, ',');
    }
	return lS;
}
} //+++++++++++++++ end of class
} //+++++++++++++++ end of package
