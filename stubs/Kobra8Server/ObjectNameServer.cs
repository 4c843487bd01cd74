// Stand-in for the Kobra-8 object-name server, which can't be had here. It answers EVBEBEX's
// Kobra8Sdk from a text file of "number;name" lines: one connection a question, the object number
// as a line in, that number's "number;name" line back, or an empty line for a number not listed.
//
//     mono Kobra8Server.exe PORT FILE
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Kobra8Server
{
    public class ObjectNameServer : IDisposable
    {
        readonly TcpListener listener;

        readonly Dictionary<string, string> lines = new Dictionary<string, string>();

        public ObjectNameServer(int port, string file)
        {
            foreach (var line in File.ReadAllLines(file, Encoding.UTF8).Where(l => l.Contains(";")))
                lines[line.Substring(0, line.IndexOf(';')).Trim()] = line.Trim();
            listener = new TcpListener(IPAddress.Any, port);
        }

        public int Count => lines.Count;

        public void Start()
        {
            listener.Start();
            AcceptLoop();
        }

        public void Dispose()
        {
            listener.Stop();
        }

        async void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                {
                    return;
                }
                Answer(client);
            }
        }

        async void Answer(TcpClient client)
        {
            using (client)
            {
                try
                {
                    var stream = client.GetStream();
                    var number = await new StreamReader(stream, Encoding.UTF8).ReadLineAsync();
                    if (number == null)
                        return;
                    lines.TryGetValue(number.Trim(), out var line);
                    var answer = Encoding.UTF8.GetBytes((line ?? "") + "\n");
                    await stream.WriteAsync(answer, 0, answer.Length);
                }
                catch (IOException)
                {
                    // The client left before its answer.
                }
            }
        }

        static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: Kobra8Server.exe PORT FILE   (FILE: one number;name a line)");
                Environment.Exit(2);
            }
            var server = new ObjectNameServer(int.Parse(args[0]), args[1]);
            server.Start();
            Console.WriteLine($"Kobra-8 stand-in listening on port {args[0]} with {server.Count} objects; Ctrl+C stops it.");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
