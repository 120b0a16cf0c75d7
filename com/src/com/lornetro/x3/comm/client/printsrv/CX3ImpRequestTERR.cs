namespace com.lornetro.x3.comm.client.printsrv{
/// <summary>
/// Requête terminaison erreur </summary>
internal class CX3ImpRequestTERR:CX3ImpRequest{private int pLenMess;
/// <param name="aTracer"> analyseur </param>
/// <param name="aSeq"> requête </param>
/// @directed 
internal CX3ImpRequestTERR(com.lornetro.tracecli.ITracer aTracer,com.lornetro.x3.comm.util.CSequence aSeq):base(aTracer,aSeq,6){pLenMess=0;}
internal virtual int readReplyA(byte[] aBuffer){
// Only byte 1 of the two-byte reply is kept, as the length of the error text that follows; byte 0
// is not read here.
pLenMess=new java.lang.Byte(aBuffer[1]).intValue();
/* if */
if(pTracer.traceLevelFilter(9))
{com.lornetro.tracecli.CTraceBuffer traceBuff=pTracer.popTraceBuffer();
traceBuff.appendMethodName(nameof(readReplyA));
traceBuff.appendDescr("LenMess",pLenMess);
pTracer.trace(this,9,traceBuff);
pTracer.pushTraceBuffer(traceBuff);
}
// Left not complete so that a second read of pLenMess bytes is requested before the request can
// finish.
setNotComplete();return getStatus();}
/// <summary>
/// Decodes exactly pLenMess bytes with the platform default encoding; a length of 0 gives an empty
/// message.
/// </summary>
internal virtual int readReplyB(byte[] aBuffer){string mess=System.Text.Encoding.Default.GetString(aBuffer,0,pLenMess);
/* if */
if(pTracer.traceLevelFilter(9))
{com.lornetro.tracecli.CTraceBuffer traceBuff=pTracer.popTraceBuffer();
traceBuff.appendMethodName(nameof(readReplyA));
traceBuff.appendDescr("Mess",new string[]{mess});
pTracer.trace(this,9,traceBuff);
pTracer.pushTraceBuffer(traceBuff);
}
pSeq.getCommReply().getMessages().addMessageError(mess);
// Any T_ERR reply marks the whole sequence reply as not OK once its text is recorded.
pSeq.getCommReply().setStatusNOTOK();
setComplete();return getStatus();}
public override string toStringDescr(){return base.toStringDescr();}
public override byte[] buildBuffer140B(){// --8<--- GENERE ET NON MODIFIABLE --8<---
// The frame is 0, a two-byte length of 1, then the code 6, so four bytes in all.
int LongRequestBytes=1;int sizeBuffer=3+LongRequestBytes;
byte[] aBuffer=new byte[sizeBuffer];
int index=0;
//début de requête
aBuffer[index]=0;
index++;
//longueur des données trasmises
index=com.lornetro.util.CBytesFacilities.appendShortInBuffer(aBuffer,index,LongRequestBytes);
//données émises
aBuffer[index]=6;
index++;
/* if */
if(pTracer.traceLevelFilter(9))
{com.lornetro.tracecli.CTraceBuffer traceBuff=pTracer.popTraceBuffer();
traceBuff.appendMethodName("buildBuffer130");
traceBuff.appendDescr("Req[0]:0",0);
traceBuff.appendDescr("Req[1]+1:Longueur a suivre",LongRequestBytes);
traceBuff.appendDescr("Req[3]:T_ERR",6);
pTracer.trace(this,9,traceBuff);
pTracer.pushTraceBuffer(traceBuff);
}
return aBuffer;
}
public override byte[] buildBuffer130(){// --8<--- GENERE ET NON MODIFIABLE --8<---
// The same frame with a one-byte length: 0, 1, 6, so three bytes in all.
int LongRequestBytes=1;int sizeBuffer=2+LongRequestBytes;
byte[] aBuffer=new byte[sizeBuffer];
int index=0;
//début de requête
aBuffer[index]=0;
index++;
//longueur des données trasmises
index=com.lornetro.util.CBytesFacilities.appendByteInBuffer(aBuffer,index,LongRequestBytes);
//données émises
aBuffer[index]=6;
index++;
/* if */
if(pTracer.traceLevelFilter(9))
{com.lornetro.tracecli.CTraceBuffer traceBuff=pTracer.popTraceBuffer();
traceBuff.appendMethodName("buildBuffer130");
traceBuff.appendDescr("Req[0]:0",0);
traceBuff.appendDescr("Req[1]+1:Longueur a suivre",LongRequestBytes);
traceBuff.appendDescr("Req[3]:T_ERR",6);
pTracer.trace(this,9,traceBuff);
pTracer.pushTraceBuffer(traceBuff);
}
return aBuffer;
}
/// <exception cref="com.lornetro.x3.comm.util.CCommException"> if trouble </exception>
public override int getWaitedLength(){pNumReply++;/*used by each request method*/
switch(pNumReply){case 0:return 2;//2bytes :lenMessSup256+retourTerr
case 1:return pLenMess;//longueur message
default:return base.getWaitedLength();//get from super
}/* end switch */
}
/// <exception cref="com.lornetro.x3.comm.util.CCommException"> if trouble </exception>
public override int readReply(byte[] aBuffer){switch(pNumReply){case 0:return readReplyA(aBuffer);//lit 2 bytes
case 1:return readReplyB(aBuffer);//lit les infos dans le buffer
default:
throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_READ,"wrong NumReply=["+pNumReply+"]");
}/* end switch */
}
public override string ToString(){return toStringDescr();}}}
