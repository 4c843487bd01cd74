using System;
using System.IO;
using System.Text;
using System.Net.Sockets;

namespace EVBEBEX.Kobra8NetSdk
{
    /// <summary>
    /// An object the Kobra-8 server knows.
    /// </summary>
    public class Kobra8Object
    {
        public string number;

        public string name;
    }

    /// <summary>
    /// Client of the Kobra-8 object-name server. One TCP connection a question: the object number
    /// goes out as a line, and the server answers with its "number;name" line, or an empty line
    /// when it has no such object.
    /// </summary>
    public class Kobra8Sdk
    {
        const int Timeout = 3000;

        string server = string.Empty;

        int port;

        public void SetNewConfig(string server, string port)
        {
            this.server = server;
            int.TryParse(port, out this.port);
        }

        public bool TestConnection()
        {
            try
            {
                using (Open())
                    return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The object with this number, or null when the server does not know it.
        /// </summary>
        public Kobra8Object GetObject(string number)
        {
            using (var client = Open())
            {
                var stream = client.GetStream();
                var question = Encoding.UTF8.GetBytes(number + "\n");
                stream.Write(question, 0, question.Length);
                var line = new StreamReader(stream, Encoding.UTF8).ReadLine() ?? string.Empty;
                var separator = line.IndexOf(';');
                return separator < 0 ? null : new Kobra8Object { number = line.Substring(0, separator), name = line.Substring(separator + 1) };
            }
        }

        TcpClient Open()
        {
            var client = new TcpClient { ReceiveTimeout = Timeout };
            try
            {
                if (!client.ConnectAsync(server, port).Wait(Timeout))
                    throw new TimeoutException("No answer from " + server + ":" + port);
                return client;
            }
            catch
            {
                client.Close();
                throw;
            }
        }
    }
}
