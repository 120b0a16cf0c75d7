// Stand-in for the solution runtime's listener (adxd): the com library's own server (CX3Runtime)
// on the runtime port, whose sessions answer the program calls that the console makes.
using System;
using System.IO;
using System.Threading;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.server;
using com.lornetro.x3.comm.server.lornetro;

namespace BeldeLix.Stubs.Adxd
{
    public static class Adxd
    {
        /// <summary>adxd -s NAME [PORT] or adxd -s PORT; a name alone takes its port from /etc/services.</summary>
        public static int Main(string[] args)
        {
            if (args.Length < 2 || args[0] != "-s")
            {
                Console.Error.WriteLine("usage: adxd -s NAME [PORT] | adxd -s PORT");
                return 2;
            }
            int port;
            if (!int.TryParse(args.Length > 2 ? args[2] : args[1], out port) && !LookUpService(args[1], out port))
            {
                Console.Error.WriteLine("adxd: no port for " + args[1] + " in /etc/services");
                return 2;
            }
            var tracer = new CTracerConsole();
            var runtime = new CX3Runtime(tracer, port);
            runtime.launchServices();
            // As the library's own tester does: the factory is set once the services run.
            runtime.getLornetroService().setSessionFactory(new SessionFactory());
            Console.WriteLine("adxd " + args[1] + " listening on port " + port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private static bool LookUpService(string name, out int port)
        {
            port = 0;
            foreach (string line in File.ReadAllLines("/etc/services"))
            {
                string[] fields = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length > 1 && fields[0] == name && fields[1].EndsWith("/tcp"))
                {
                    return int.TryParse(fields[1].Substring(0, fields[1].Length - 4), out port);
                }
            }
            return false;
        }
    }

    public class SessionFactory : java.lang.Object, ILornetroSessionFactory
    {
        public CSession newSession(ITracer aTracer, CLornetroSessions aSessions, java.net.Socket aSocket, CConnDeamon aDeamon)
        {
            return new Session(aTracer, aSessions, aSocket, aDeamon);
        }
    }

    public class Session : CSession
    {
        public Session(ITracer aTracer, CLornetroSessions aSessions, java.net.Socket aSocket, CConnDeamon aDeamon)
            : base(aTracer, aSessions, aSocket, aDeamon)
        {
        }

        public override CRunnerAction newActionRunner(CSegmentAction aSegmentAction)
        {
            if (!aSegmentAction.isActionCall())
            {
                return base.newActionRunner(aSegmentAction);
            }
            var runner = new CallRunner(pTracer, this, getProtocolNum());
            setCurrentActionRunner(runner);
            return runner;
        }
    }

    /// <summary>Answers the programs that the console calls, from the call's parameters.</summary>
    public class CallRunner : CRunnerAckCall
    {
        public CallRunner(ITracer aTracer, CSession aSession, int aProtocolVersion)
            : base(aTracer, aSession, aProtocolVersion)
        {
        }

        private static string Value(CAckCallParameters aParams, int aIdx)
        {
            return ((CAckCallParameter)aParams.get(aIdx)).getResu().getValue();
        }

        private static void Set(CAckCallParameters aParams, int aIdx, object aValue)
        {
            ((CAckCallParameter)aParams.get(aIdx)).setValue(aValue);
        }

        protected override CStructResu executeCall(string aTarget, CAckCallParameters aParams)
        {
            var line = new System.Text.StringBuilder(aTarget);
            for (int i = 0; i < aParams.size(); i++)
            {
                line.Append(i == 0 ? " " : ", ").Append(Value(aParams, i));
            }
            Console.WriteLine("call " + line);
            switch (aTarget)
            {
                case "ADEFPOOLWS:POOLWS":
                    // alias, library, solution, folder, web node ...: the pool is defined, nothing returned.
                    break;
                case "ADEFPOOLWS:SUPPOOLWS":
                    // solution, folder, web node, alias, message, status (2 = deleted)
                    Set(aParams, 4, "Pool " + Value(aParams, 3) + " of folder " + Value(aParams, 1) + " deleted on " + Value(aParams, 2));
                    Set(aParams, 5, "2");
                    break;
                case "PATCHABI:MAJBIARV3":
                    // origin folder, (empty), folder kind, JSON, file kind: status 1 = ok, trace file, message.
                    string folder = Value(aParams, 0) == "" ? pLornetroSession.getParameters().getFolder() : Value(aParams, 0);
                    Set(aParams, 2, "1");
                    Set(aParams, 3, folder + "/TRA/MAJBIARV3.tra");
                    Set(aParams, 4, "Business objects of folder " + folder + " updated");
                    break;
                default:
                    throw new com.lornetro.x3.comm.util.CCommException(62, "Unknown program " + aTarget);
            }
            return CStructResu.RESU_NULL;
        }
    }
}
