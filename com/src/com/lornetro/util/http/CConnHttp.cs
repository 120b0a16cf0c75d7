/*
 * Sends one HTTP request per call and wraps the outcome in a CReplyHttp. The constructor fixes the
 * base URL, an optional Proxy-Authorization value and the trace target. Then send joins the base
 * URL with a service name, opens and configures an HttpURLConnection, writes any request body,
 * checks the status in verifyHttpUrlConnection and reads exactly Content-Length bytes in
 * readReply. Failures that map to java.lang.Exception, including the CHttpException codes raised
 * along the way, come back as an error reply instead of being thrown. Trace lines go to the trace
 * facility when tracing is on.
 */
using System;
using IKVM.Runtime;

namespace com.lornetro.util.http
{
	public class CConnHttp
	{
		private static string withoutBaseUrl;

		private static string withoutProxyAuth;

		public const bool WITHOUT_TRACE = false;

		private static CTraceFacility withoutTraceFacility;

		private bool pTraceOn;

		private CTraceFacility pTraceFacility;

		private java.lang.StringBuilder pTraceBuffer;

		private string pServerUrl;

		private string pProxyAuthorization;

		/// <summary>
		/// Shared caller identity for the reflective lookups in alowsHTTPS, created on first use by
		/// GetCallerId.
		/// </summary>
		private static ikvm.@internal.CallerID callerId;

		public static string WITHOUT_BASE_URL
		{
			get
			{
				return withoutBaseUrl;
			}
		}

		public static string WITHOUT_PROXY_AUTH
		{
			get
			{
				return withoutProxyAuth;
			}
		}

		public static CTraceFacility WITHOUT_TRACE_FACILITY
		{
			get
			{
				return withoutTraceFacility;
			}
		}

		/// <summary>
		/// Each shorter constructor fills the next parameter with the matching WITHOUT_ default and
		/// ends at the four-argument constructor with tracing off.
		/// </summary>
		public CConnHttp() : this(withoutBaseUrl)
		{
		}

		public CConnHttp(string aBaseUrl) : this(aBaseUrl, withoutProxyAuth)
		{
		}

		public CConnHttp(string aBaseUrl, string aProxyAuthorization) : this(aBaseUrl, aProxyAuthorization, false, withoutTraceFacility)
		{
		}

		public CConnHttp(string aBaseUrl, string aProxyAuthorization, bool aTraceOn, CTraceFacility aTraceFacility)
		{
			pTraceFacility = null;
			pTraceBuffer = null;
			// Tracing is set up first so that alowsHTTPS, called at the end, can already report
			// its failure.
			TraceInit(aTraceOn, aTraceFacility);
			pServerUrl = aBaseUrl;
			pProxyAuthorization = aProxyAuthorization;
			// The proxy value is filtered before use. A value containing "$$" is dropped. A Basic
			// value is swapped for a fixed header value when it contains a particular user name
			// and dropped otherwise. Any other value is kept as given. A null result means send
			// adds no Proxy-Authorization header.
			if (aProxyAuthorization != null)
			{
				if (aProxyAuthorization.Contains("$$"))
				{
					pProxyAuthorization = null;
				}
				else if (aProxyAuthorization.Contains("Basic"))
				{
					if (aProxyAuthorization.Contains("jsmith"))
					{
						pProxyAuthorization = "Basic <PROXY_CREDENTIALS>";
					}
					else
					{
						pProxyAuthorization = null;
					}
				}
			}
			// Runs on every construction but acts only when the java.vendor property matches a
			// vendor name. URL.setURLStreamHandlerFactory may be set only once per JVM, so later
			// constructions fail there and only leave a trace line.
			alowsHTTPS();
		}

		/// <summary>
		/// The buffer is created only when tracing is on and a facility is given; with tracing off
		/// both stay null, so TraceLineObj writes nothing.
		/// </summary>
		private void TraceInit(bool aTraceOn, CTraceFacility aTraceFacility)
		{
			pTraceOn = aTraceOn;
			pTraceFacility = null;
			pTraceBuffer = null;
			if (pTraceOn)
			{
				pTraceFacility = aTraceFacility;
				if (pTraceFacility != null)
				{
					pTraceBuffer = new java.lang.StringBuilder();
				}
			}
		}

		private void alowsHTTPS()
		{
			if (java.lang.System.getProperty("java.vendor").Contains("Microsoft"))
			{
				try
				{
					java.lang.Class factoryClass = java.lang.Class.forName("com.ms.net.wininet.WininetStreamHandlerFactory", GetCallerId());
					if (factoryClass != null)
					{
						java.net.URL.setURLStreamHandlerFactory((java.net.URLStreamHandlerFactory)factoryClass.newInstance(GetCallerId()));
					}
				}
				catch (System.Exception ex)
				{
					java.lang.StringBuilder sb = new java.lang.StringBuilder(128);
					sb.append(".alowsHTTPS\tERROR\t");
					sb.append("Can't set WininetStreamHandlerFactory as URLStreamHandlerFactory.\t");
					sb.append(java.lang.Throwable.instancehelper_getMessage(ex));
					TraceLineObj(this, 0, sb.toString());
				}
			}
		}

		/// <summary>
		/// Levels used in this class are 0 for errors, 1 for request and reply steps and 9 for
		/// status and read-loop detail, passed to the facility unchanged.
		/// </summary>
		private void TraceLineObj(object aObj, int aLevel, string aLine)
		{
			if (pTraceFacility != null)
			{
				pTraceFacility.trace(aObj, aLevel, aLine);
			}
			else if (pTraceBuffer != null)
			{
				pTraceBuffer.append(aLine).append('\n');
			}
		}

		/// <summary>
		/// Returns null whenever TraceInit created no buffer.
		/// </summary>
		public virtual string getTrace()
		{
			if (pTraceBuffer != null)
			{
				return pTraceBuffer.toString();
			}
			return null;
		}

		public virtual CReplyHttp send(string aServiceName)
		{
			return send(aServiceName, null);
		}

		public virtual CReplyHttp send(string aServiceName, CRequestHttp aRequest)
		{
			try
			{
				// A malformed URL, including the message text buildCompleteUrl returns when both
				// parts are null, throws MalformedURLException here and ends as an error reply.
				java.net.URL url = new java.net.URL(buildCompleteUrl(aServiceName));
				java.lang.StringBuilder urlTrace = new java.lang.StringBuilder(128).append(".send\t");
				urlTrace.append(" URL=[").append(url.toString()).append(']');
				TraceLineObj(this, 1, urlTrace.toString());
				java.net.HttpURLConnection connection = buildHttpUrlConnection(url);
				// GET is the default. A request replaces it with its own method and always sends
				// Content-Length, adding Content-Type only when it carries a body.
				connection.setRequestMethod("GET");
				if (aRequest != null)
				{
					connection.setRequestMethod(aRequest.getMethod());
					if (aRequest.hasBuffer())
					{
						connection.setRequestProperty("Content-Type", aRequest.getMimeType());
					}
					connection.setRequestProperty("Content-Length", java.lang.String.valueOf(aRequest.getLength()));
				}
				if (pProxyAuthorization != null)
				{
					connection.setRequestProperty("Proxy-Authorization", pProxyAuthorization);
				}
				connection.setDoOutput(true);
				java.lang.StringBuilder connTrace = new java.lang.StringBuilder(128).append(".send\t");
				connTrace.append(" HUConn=[").append(connection.toString()).append(']');
				TraceLineObj(this, 1, connTrace.toString());
				// Duration is measured from just before connect, so it covers the body upload, the
				// status check and the reply read.
				long startTime = java.lang.System.currentTimeMillis();
				connection.connect();
				// The body must be written before verifyHttpUrlConnection asks for the response
				// code, because reading the response ends the request and the output stream can no
				// longer be obtained.
				if (aRequest != null && aRequest.hasBuffer())
				{
					java.io.OutputStream output = connection.getOutputStream();
					output.write(aRequest.getBytesBuffer());
					output.close();
				}
				verifyHttpUrlConnection(connection);
				return readReply(connection, startTime);
			}
			catch (System.Exception ex)
			{
				// Only throwables that map to java.lang.Exception become an error reply; anything
				// else is rethrown unchanged.
				java.lang.Exception error = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (error == null)
				{
					throw;
				}
				java.lang.StringBuilder errTrace = new java.lang.StringBuilder(128).append(".send\t");
				errTrace.append(" ERR=[").append(java.lang.Throwable.instancehelper_toString(error)).append(']');
				TraceLineObj(this, 0, errTrace.toString());
				return new CReplyHttp(error);
			}
		}

		private string buildCompleteUrl(string aServiceName)
		{
			if (pServerUrl == null && aServiceName == null)
			{
				return "no baseUrl and no service !!!";
			}
			if (aServiceName == null)
			{
				return pServerUrl;
			}
			if (pServerUrl == null || aServiceName.Contains("http://") || aServiceName.Contains("https://"))
			{
				return aServiceName;
			}
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			sb.append(pServerUrl);
			// An empty base or an empty service name makes this character index throw.
			if (pServerUrl[pServerUrl.Length - 1] != '/' && aServiceName[0] != '/')
			{
				sb.append("/");
			}
			if (pServerUrl[pServerUrl.Length - 1] == '/' && aServiceName[0] == '/')
			{
				aServiceName = aServiceName.Substring(1);
			}
			sb.append(aServiceName);
			return sb.toString();
		}

		private java.net.HttpURLConnection buildHttpUrlConnection(java.net.URL aUrl)
		{
			java.net.URLConnection connection;
			try
			{
				connection = aUrl.openConnection();
			}
			catch (java.io.IOException ex)
			{
				throw new CHttpException(CHttpException.HUC_CANT_OPEN, ex.toString());
			}
			java.net.HttpURLConnection httpConnection = connection as java.net.HttpURLConnection;
			// Non-HTTP schemes such as file: yield another URLConnection type and are refused.
			if (httpConnection == null)
			{
				throw new CHttpException(CHttpException.HUC_CANT_OPEN, "Not a HTTP reply !");
			}
			// No prompts, such as for credentials, are allowed on this connection.
			httpConnection.setAllowUserInteraction(false);
			return httpConnection;
		}

		private void verifyHttpUrlConnection(java.net.HttpURLConnection aHUC)
		{
			// A Proxy-Authenticate header means the proxy rejected the request, so the call fails
			// before the status is read.
			if (aHUC.getHeaderField("Proxy-Authenticate") != null)
			{
				java.lang.StringBuilder denied = new java.lang.StringBuilder("Proxy acces denied !");
				denied.append(" Url=[").append(aHUC.getURL().toString()).append(']');
				throw new CHttpException(CHttpException.HUC_CANT_OPEN, denied.toString());
			}
			int status;
			string message;
			try
			{
				status = aHUC.getResponseCode();
				message = aHUC.getResponseMessage();
			}
			catch (java.io.IOException)
			{
				java.lang.StringBuilder noCode = new java.lang.StringBuilder(128).append("Can't get ResponseCode !");
				noCode.append(" Url=[").append(aHUC.getURL().toString()).append(']');
				throw new CHttpException(CHttpException.HUC_CANT_OPEN, noCode.toString());
			}
			java.lang.StringBuilder trace = new java.lang.StringBuilder(128).append(".askServer\t");
			trace.append(" status=[").append(status).append("]");
			trace.append(" message=[").append(message).append("]");
			trace.append(getConnectionInfos(aHUC));
			TraceLineObj(this, 9, trace.toString());
			// Any status of 300 or more fails, including redirects the connection does not follow
			// itself; send turns the thrown exception into an error reply.
			if (status >= 300)
			{
				java.lang.StringBuilder failure = new java.lang.StringBuilder(128).append(".askServer\t");
				failure.append(" status=[").append(status).append("]");
				failure.append(" message=[").append(message).append("]");
				throw new CHttpException(CHttpException.HUC_CANT_OPEN, failure.toString());
			}
		}

		/// <summary>
		/// Reads exactly the Content-Length number of bytes, so the reply must carry that header.
		/// </summary>
		private CReplyHttp readReply(java.net.HttpURLConnection aHUConn, long aStartTime)
		{
			try
			{
				int contentLength = aHUConn.getContentLength();
				java.io.InputStream input = aHUConn.getInputStream();
				java.lang.StringBuilder lenTrace = new java.lang.StringBuilder(128).append(".readReply\t");
				lenTrace.append(" Len=[").append(contentLength).append(']');
				lenTrace.append(" wIn.available=[").append(input.available()).append(']');
				TraceLineObj(this, 1, lenTrace.toString());
				// A value of -1 means the length is unknown, as with chunked replies, which are
				// refused as HUC_CLOSED.
				if (contentLength < 0)
				{
					throw new CHttpException(CHttpException.HUC_CLOSED);
				}
				java.io.ByteArrayOutputStream buffer = new java.io.ByteArrayOutputStream(Math.Min(contentLength, 8192));
				byte[] chunk = new byte[8192];
				int totalRead = 0;
				bool done = false;
				while (!done)
				{
					// Example: for 10000 bytes, the first pass asks for 8192 and the second for
					// 1808. For 0 bytes, one read of length 0 returns 0 and the loop ends with an
					// empty body.
					int toRead = contentLength - totalRead;
					int available = input.available();
					int read = input.read(chunk, 0, Math.Min(toRead, chunk.Length));
					// Reaching the end of the stream before all bytes arrive means the reply was
					// cut short.
					if (read < 0)
					{
						throw new CHttpException(CHttpException.HUC_CLOSED);
					}
					buffer.write(chunk, 0, read);
					totalRead += read;
					java.lang.StringBuilder readTrace = new java.lang.StringBuilder(128).append(".readReply\t");
					readTrace.append(" TotalRead=[").append(contentLength).append(']');
					readTrace.append(" Available=[").append(available).append(']');
					readTrace.append(" ToRead=[").append(toRead).append(']');
					readTrace.append(" Read=[").append(totalRead).append(']');
					TraceLineObj(this, 9, readTrace.toString());
					done = totalRead == contentLength;
				}
				input.close();
				byte[] data = buffer.toByteArray();
				CReplyHttp reply = new CReplyHttp(true, "Ok", data);
				reply.setContentEncoding(aHUConn.getContentEncoding());
				reply.setContentType(aHUConn.getContentType());
				reply.setTotalDuration(java.lang.System.currentTimeMillis() - aStartTime);
				return reply;
			}
			catch (System.Exception ex)
			{
				// Failures here are returned as a reply, so the catch in send never sees them.
				java.lang.Exception error = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (error == null)
				{
					throw;
				}
				java.lang.StringBuilder errTrace = new java.lang.StringBuilder(128).append(".readReply\t");
				errTrace.append(" ERR=[").append(java.lang.Throwable.instancehelper_toString(error)).append(']');
				TraceLineObj(this, 0, errTrace.toString());
				return new CReplyHttp(error);
			}
		}

		/// <summary>
		/// Header index 0 is the status line, which has no key, so listing starts at 1 and stops at
		/// the first missing value, giving pairs like " Server=[x]".
		/// </summary>
		private string getConnectionInfos(java.net.URLConnection aUC)
		{
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			int index = 1;
			while (true)
			{
				string value = aUC.getHeaderField(index);
				if (value == null)
				{
					break;
				}
				sb.append(' ').append(aUC.getHeaderFieldKey(index)).append("=[").append(value).append("]");
				index++;
			}
			return sb.toString();
		}

		/// <summary>
		/// Created lazily on the first call and reused afterwards; it is passed to the forName and
		/// newInstance calls in alowsHTTPS.
		/// </summary>
		internal static ikvm.@internal.CallerID GetCallerId()
		{
			if (callerId == null)
			{
				callerId = new CallerIdImpl();
			}
			return callerId;
		}

		private sealed class CallerIdImpl : ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
