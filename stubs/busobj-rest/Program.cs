// Stand-in for the REST web service of a business-objects server (a report and sign-in server,
// not rebuilt here), with only what the console's business-objects module calls
// (BusObjServerPanel.ConfigVerifBusObj, BusObjNewConfigurator: configuration and publication):
//   POST /biprws/logon/long  body <attrs><attr name="userName">..</attr><attr name="password">..</attr>
//                            <attr name="auth">..</attr></attrs>
//                            -> 200 <attrs xmlns="http://www.sap.com/rws/bip"><attr name="logonToken">
//                            a token made for this logon</attr></attrs>; 401 when the user name or
//                            the password is empty (it has no user accounts to check them against).
//   POST /biprws/logoff      the token of a logon, quoted, in the X-SAP-LogonToken header or, as the
//                            console sends it, in an attr of that name in the body
//                            -> 200 and the token is dropped; 401 for a token it did not give.
// Anything else gets 404. Start (from the repo root, after the build):
//   mono bin/busobj-rest.exe [PORT [HOST]]
// PORT is the server's busobj.rest.port (default 6405, the dictionary's value), HOST its
// component.busobj.servername (default this machine's name, which the stand-in installation's
// appdata.sh writes there); it listens on the address HOST resolves to, until it is ended.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace BusObjRest
{
    public static class Program
    {
        private const string BipNamespace = "http://www.sap.com/rws/bip";

        // logon tokens given and not yet logged off (the requests are answered one at a time)
        private static readonly HashSet<string> Tokens = new HashSet<string>();

        public static int Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : "6405";
            string host = args.Length > 1 ? args[1] : Dns.GetHostName();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://" + host + ":" + port + "/biprws/");
            try
            {
                listener.Start();
            }
            catch (Exception ex)
            {
                System.Console.Error.WriteLine("busobj-rest: cannot listen on " + host + ":" + port + ": " + ex.Message);
                return 1;
            }
            System.Console.WriteLine("busobj-rest: listening on http://" + host + ":" + port + "/biprws/");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                int status;
                string reply;
                try
                {
                    status = Answer(context.Request, out reply);
                }
                catch (XmlException ex)
                {
                    status = 400;
                    reply = Error("the body is not XML: " + ex.Message);
                }
                System.Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " -> " + status);
                byte[] buffer = Encoding.UTF8.GetBytes(reply);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/xml";
                context.Response.ContentLength64 = buffer.Length;
                context.Response.OutputStream.Write(buffer, 0, buffer.Length);
                context.Response.Close();
            }
        }

        private static int Answer(HttpListenerRequest request, out string reply)
        {
            string path = request.Url.AbsolutePath.TrimEnd('/');
            if (request.HttpMethod != "POST" || (path != "/biprws/logon/long" && path != "/biprws/logoff"))
            {
                reply = Error("no such service: " + request.HttpMethod + " " + path);
                return 404;
            }
            Dictionary<string, string> attrs = ReadAttrs(request);
            if (path == "/biprws/logon/long")
            {
                string user, password;
                attrs.TryGetValue("userName", out user);
                attrs.TryGetValue("password", out password);
                if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(password))
                {
                    reply = Error("logon refused: the user name and the password must not be empty");
                    return 401;
                }
                string token = request.Url.Host + ":" + request.Url.Port + "@" + user + "/" + Guid.NewGuid().ToString("N");
                Tokens.Add(token);
                reply = "<attrs xmlns=\"" + BipNamespace + "\"><attr name=\"logonToken\" type=\"string\">"
                    + Escape(token) + "</attr></attrs>";
                return 200;
            }
            string sent = request.Headers["X-SAP-LogonToken"];
            if (sent == null)
            {
                attrs.TryGetValue("X-SAP-LogonToken", out sent);
            }
            sent = (sent ?? "").Trim().Trim('"');
            if (!Tokens.Remove(sent))
            {
                reply = Error("logoff refused: unknown logon token");
                return 401;
            }
            reply = "";
            return 200;
        }

        // the attr elements of an <attrs> body, by name (with or without the bip namespace)
        private static Dictionary<string, string> ReadAttrs(HttpListenerRequest request)
        {
            Dictionary<string, string> attrs = new Dictionary<string, string>();
            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            if (body.Trim().Length == 0)
            {
                return attrs;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(body);
            foreach (XmlNode attr in doc.SelectNodes("//*[local-name()='attr'][@name]"))
            {
                attrs[attr.Attributes["name"].Value] = attr.InnerText;
            }
            return attrs;
        }

        private static string Error(string message)
        {
            return "<error><message>" + Escape(message) + "</message></error>";
        }

        private static string Escape(string text)
        {
            return System.Security.SecurityElement.Escape(text);
        }
    }
}
