/*
 * A list of CFile entries, each pairing a client id prefix with a file id. A client name matches
 * an entry when the name starts with the entry's client id. Lookups scan in insertion order, so
 * the earliest matching entry wins. toStringDescr lists every entry in order.
 */
using System;

using com.lornetro.trace;

namespace com.lornetro.trace {
[System.Serializable]
/// <since> 3.7
/// </since>
internal class CFiles : java.util.Vector {
  private const long serialVersionUID = 4120852144422662704L;

/// <summary> Constructor
/// * @since 3.7
/// </summary>
internal CFiles() {
}


/// <since> 3.7
/// </since>
internal virtual void  add( System.String aClientId, System.String aFileId) {
  add( (System.Object)(new CFile( aClientId, aFileId)));
}

/// <since> 3.7
/// </since>
internal virtual System.String getFileIdForClient( System.String aClientName) {
  int size = this.size();
  for( int i=0; i<size; i++) {
    CFile lFile= (CFile)this.get(i);
    if( lFile.isForClient( aClientName)) {
      return lFile.getFileId();
    }
  }
  return null;
}

/// <since> 3.7
/// </since>
internal virtual bool hasFileIdForClient( System.String aClientName) {
  int size = this.size();
  for( int i=0; i<size; i++) {
    CFile lFile= (CFile)this.get(i);
    if( lFile.isForClient( aClientName)) {
      return true;
    }
  }
  return false;
}

/// <since> 3.7
/// </since>
internal virtual System.String toStringDescr() {
  // Each entry adds " File=[client=c,file=f,]"; an empty list yields an empty string.
  System.Text.StringBuilder lSB= new System.Text.StringBuilder();
  int size = this.size();
  for( int i=0; i<size; i++) {
    CFile lFile= (CFile)this.get(i);
    lSB.Append( " File=[");
    lSB.Append( "client=").Append(lFile.getClientId()).Append( ",");
    lSB.Append( "file=").Append(lFile.getFileId()).Append( ",");
    lSB.Append( "]");
  }
  return lSB.ToString();
}
} //+++++++++++++ end of class
} //+++++++++++++ end of package
