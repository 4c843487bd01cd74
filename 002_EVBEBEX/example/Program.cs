/*
 * Command-line tool with two modes, chosen by the first argument. Serve builds one protocol server
 * per name=port argument, attaches printers to its events and starts it, then blocks on
 * Console.ReadLine so output keeps coming until Enter. Send connects a Surgard client and sends
 * one packet once the client reports it is connected. It then waits on a ManualResetEvent that the
 * SendStatus handler sets. Exit code 0 means acknowledged, 1 means no answer within ten seconds
 * and 2 means bad arguments.
 */
using System;
using System.Threading;
using EVBEBEX.Protocols;
using EVBEBEX.Protocols.BaseClasses;

namespace EvbebexExample
{
    /// <summary>
    /// serve almaz711=PORT kondor=PORT cerberip=PORT surgard=PORT: starts those servers and prints every event
    /// they raise until Enter is pressed.
    /// send HOST PORT NUMBER CODE SECTION ZONE: sends one packet through the Surgard client and
    /// prints what the client reports until the receiver answers or ten seconds pass.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            // At least one name=port pair must follow "serve"; "serve" alone falls through to the
            // usage text.
            if (args.Length > 1 && args[0] == "serve")
                return Serve(args);
            // Exactly six values must follow "send", read below as args[1] to args[6].
            if (args.Length == 7 && args[0] == "send")
                return Send(args);
            Console.Error.WriteLine("usage: serve almaz711=PORT kondor=PORT cerberip=PORT surgard=PORT");
            Console.Error.WriteLine("       send HOST PORT NUMBER CODE SECTION ZONE");
            return 2;
        }

        static int Serve(string[] args)
        {
            for (var i = 1; i < args.Length; i++)
            {
                // For example, "kondor=5000" gives the name kondor in pair[0] and the port 5000 in
                // pair[1].
                var pair = args[i].Split('=');
                MainTcpServer server;
                switch (pair[0])
                {
                    case "almaz711": server = new EVBEBEX.Protocols.Almaz711.TcpServer(); break;
                    case "kondor": server = new EVBEBEX.Protocols.Kondor.TcpServer(); break;
                    case "cerberip": server = new EVBEBEX.Protocols.CerberIP.TcpServer(); break;
                    case "surgard": server = new EVBEBEX.Protocols.Surgard.TcpServer(); break;
                    // Returning here skips the remaining pairs, and servers already started for
                    // earlier pairs are not stopped.
                    default: Console.Error.WriteLine("unknown server: " + pair[0]); return 2;
                }
                var name = pair[0];
                server.ServerStatus += (s, e) => Print(name, "status " + e);
                server.ClientConnected += (s, id) => Print(name, "client " + id + " connected");
                server.ClientDisconnected += (s, id) => Print(name, "client " + id + " disconnected");
                server.ReceiveData += (s, e) => Print(name, "event " + Describe(e));
                server.ReceiveDataDouble += (s, e) => Print(name, "repeated event " + Describe(e));
                server.StatusData += (s, e) => Print(name, $"answer {e.Type} number {e.Number} section {e.Section} zone {e.Zone} result {e.Result}");
                server.ErrorMessage += (s, e) => Print(name, "error " + e.Message);
                server.DataStream += (s, e) => Print(name, $"{e.StreamType} {e.DataHex}");
                // The handlers are attached before Start, so events raised while the server starts
                // are printed too.
                server.Start(int.Parse(pair[1]));
            }
            // Keeps Main from returning while the servers run; Enter ends the program.
            Console.ReadLine();
            return 0;
        }

        static int Send(string[] args)
        {
            // Starts unsignalled; only the SendStatus handler sets it, when the receiver
            // acknowledges.
            var answered = new ManualResetEvent(false);
            var client = new EVBEBEX.Protocols.Surgard.TcpClient(args[1], int.Parse(args[2]));
            client.ClientStatus += (s, e) => Print("surgard", "status " + e);
            client.ErrorMessage += (s, e) => Print("surgard", "error " + e.Message);
            client.DataStream += (s, e) => Print("surgard", $"{e.StreamType} {e.DataHex}");
            client.SendStatus += (s, e) =>
            {
                Print("surgard", "acknowledged " + Describe(e));
                answered.Set();
            };
            // Sending from the Connect status keeps the packet from going out before a connection
            // exists; args[3] to args[6] are the number, code, section and zone.
            client.ClientStatus += (s, e) =>
            {
                if (e == ClientStatus.Connect)
                    client.Send(new ItemMainPacket(args[3], args[4], args[5], args[6]));
            };
            client.Connect();
            // done is false when ten seconds pass with no acknowledgement.
            var done = answered.WaitOne(TimeSpan.FromSeconds(10));
            // Disconnects in both cases before the exit code is chosen.
            client.Disconnect();
            return done ? 0 : 1;
        }

        static string Describe(ItemMainPacket p)
        {
            return $"line {p.Line} receiver {p.Receiver} number {p.Number} code {p.Code} section {p.Section} zone {p.Zone}";
        }

        static void Print(string source, string text)
        {
            Console.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {source}: {text}");
        }
    }
}
