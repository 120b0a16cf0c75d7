/*
 * Receives SAX-style parse callbacks and turns each one into a descriptive text line, which it
 * passes to the CTesterXml instance given to the constructor. startElement builds its line in a
 * fresh buffer from the element name, the attributes when present, and the content. Data, comment
 * and end-element callbacks each send a single descriptor string. The three error callbacks pass
 * the exception object itself, and startDocument records nothing.
 */
using System;

using com.lornetro.util;
using com.lornetro.util.xml;

namespace com.lornetro.testers.util.xml{

public class CXmlSaxHandlerTester: java.lang.Object, CXmlSaxHandler{
  private java.lang.StringBuilder pSB;
  private CTesterXml              pTesterXml;

/// <summary> Constructor
/// </summary>
public CXmlSaxHandlerTester( CTesterXml aTesterXml ){
  //----------------
  pSB       = new java.lang.StringBuilder( 1024);
  pTesterXml= aTesterXml;
  //----------------
} //+++++++++++++++++ constructor

public virtual void  startDocument() {
}

public virtual void  startElement( System.String aName, CXmlAttributs attrs, System.String aContent) {
  // A new buffer on each call keeps the previous element's text out of this line; the buffer made
  // in the constructor is replaced here before anything is written to it.
  pSB= new java.lang.StringBuilder( 1024);
  CStringFacilities.addInStringDescr( pSB, "startElement", aName);
  // Attributes are optional: when null, the attrs entry is left out, while name and content always
  // appear.
  if( attrs!= null ){
    CStringFacilities.addInStringDescr( pSB, "attrs", attrs.toString());
  }
  CStringFacilities.addInStringDescr( pSB, "content", aContent);
  //--- add line
  pTesterXml.addLine( pSB.toString());
}

public virtual void  elementData( System.String aContent) {
  //--- add line
  pTesterXml.addLine( CStringFacilities.toStringDescr( "elementData", aContent));
}

public virtual void  elementComment( System.String aContent) {
  //--- add line
  pTesterXml.addLine( CStringFacilities.toStringDescr( "elementComment", aContent));
}

public virtual void  endElement( System.String aName) {
  //--- add line
  pTesterXml.addLine( CStringFacilities.toStringDescr( "endElement", aName));
}

public virtual void  warning( CXmlException ex) {
  //--- add line
  pTesterXml.addLine( ex);
}

public virtual void  error( CXmlException ex) {
  //--- add line
  pTesterXml.addLine( ex);
}

public virtual void  fatalError( CXmlException ex) {
    //--- add line
	pTesterXml.addLine( ex);
}

public virtual void  localAddLineObj( System.Object aObject, int aLevel, System. String aLine)
{
	// Forwards the object, level and text unchanged, so the tester does all formatting.
	pTesterXml.addLineObj( aObject, aLevel, aLine);
} //+++++++++++++++++ addLine
} //+++++++++++++ end of class
} //+++++++++++++ end of package
