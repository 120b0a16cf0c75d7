using System;


namespace com.lornetro.trace {
/// <since> 3.7
/// </since>
internal class CFile : java.lang.Object {
    internal System.String pClientId;
    internal System.String pFileId;

/// <summary> Constructor
/// * @since 3.7
/// </summary>
internal CFile( System.String aClientId, System.String aFileId) {
  pClientId= aClientId;
  pFileId  = aFileId;
}

internal virtual System.String getClientId() {
  return pClientId;
}

internal virtual System.String getFileId() {
  return pFileId;
}

/// <param name="aClientId">  client id is a pathname for xml dir
/// </param>
/// <returns> true if this clientId starts with parameter
/// </returns>
/// <since> 3.6.0.6
/// </since>
internal virtual bool isForClient( System.String aClientId ) {
  // This is a prefix test, so a client id stored as a parent path matches every client path
  // beneath it.
  return aClientId.StartsWith( pClientId);
}
} //+++++++++++++++++++ end of class
} //+++++++++++++++++++ end of package
