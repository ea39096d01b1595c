// Stand-in for the security system's client proxy service, which cannot be had here: a plain net.tcp
// server (duplex framing, negotiate upgrade, binary SOAP) that answers only the operations the token
// server calls, with operators from operators.txt and sessions kept in memory.
using BISClientProxy;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Security.Authentication;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace ClientProxyStandIn
{
    public static class Program
    {
        private const string Namespace = "http://BisClientProxyInterfaces";
        private const string ActionPrefix = Namespace + "/IClientProxyContracts/";
        private const int InitialSessionSeconds = 600;

        private static readonly ConcurrentDictionary<string, string> _passwords = new ConcurrentDictionary<string, string>();
        private static readonly ConcurrentDictionary<string, DateTime> _sessions = new ConcurrentDictionary<string, DateTime>();
        private static int _sessionCount;

        /// <summary>
        /// Listens at WCFConnection:Address of the token server's settings (args[0], default src/appsettings.json).
        /// </summary>
        public static async Task Main(string[] args)
        {
            var settings = JsonDocument.Parse(File.ReadAllText(args.Length > 0 ? args[0] : "src/appsettings.json"));
            var address = new Uri(settings.RootElement.GetProperty("WCFConnection").GetProperty("Address").GetString());
            foreach (var line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "operators.txt")))
            {
                var parts = line.Split(' ', 2);
                if (parts.Length == 2)
                {
                    _passwords[parts[0]] = parts[1];
                }
            }

            var listeners = Dns.GetHostAddresses(address.Host).Select(ip => new TcpListener(ip, address.Port)).ToList();
            listeners.ForEach(listener => listener.Start());
            Console.WriteLine($"Client proxy stand-in listening at {address}");
            await Task.WhenAll(listeners.Select(AcceptAsync));
        }

        private static async Task AcceptAsync(TcpListener listener)
        {
            while (true)
            {
                var client = await listener.AcceptTcpClientAsync();
                _ = Task.Run(() => ServeAsync(client));
            }
        }

        private static async Task ServeAsync(TcpClient client)
        {
            try
            {
                using (client)
                {
                    Stream stream = client.GetStream();
                    // Preamble: version, mode, via, encoding, then the negotiate upgrade and its end.
                    for (int record = stream.ReadByte(); record != 0x0C; record = stream.ReadByte())
                    {
                        switch (record)
                        {
                            case 0x00: await stream.ReadExactlyAsync(new byte[2]); break;
                            case 0x01: case 0x03: stream.ReadByte(); break;
                            case 0x02: await ReadRecordAsync(stream); break;
                            case 0x09:
                                await ReadRecordAsync(stream);
                                stream.WriteByte(0x0A);
                                var negotiate = new NegotiateStream(stream);
                                await negotiate.AuthenticateAsServerAsync(CredentialCache.DefaultNetworkCredentials, ProtectionLevel.EncryptAndSign, TokenImpersonationLevel.Identification);
                                stream = negotiate;
                                break;
                            default: return;
                        }
                    }

                    await stream.WriteAsync(new byte[] { 0x0B });
                    await stream.FlushAsync();

                    var encoder = new BinaryMessageEncodingBindingElement().CreateMessageEncoderFactory().CreateSessionEncoder();
                    var buffers = BufferManager.CreateBufferManager(0, int.MaxValue);
                    for (int record = stream.ReadByte(); record == 0x06; record = stream.ReadByte())
                    {
                        byte[] bytes = await ReadRecordAsync(stream);
                        Message request = encoder.ReadMessage(new ArraySegment<byte>(bytes), buffers);
                        Message reply = Answer(request);
                        reply.Headers.RelatesTo = request.Headers.MessageId;
                        ArraySegment<byte> data = encoder.WriteMessage(reply, int.MaxValue, buffers);
                        await stream.WriteAsync(new byte[] { 0x06 }.Concat(Varint(data.Count)).Concat(data).ToArray());
                        await stream.FlushAsync();
                    }

                    await stream.WriteAsync(new byte[] { 0x07 });
                }
            }
            catch (Exception ex) when (ex is IOException || ex is AuthenticationException || ex is SocketException)
            {
                // The client may drop the connection at any point.
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        private static Message Answer(Message request)
        {
            string operation = request.Headers.Action.Substring(ActionPrefix.Length);
            XElement body = (XElement)XNode.ReadFrom(request.GetReaderAtBodyContents());
            string Argument(string name) => (string)body.Element(XName.Get(name, Namespace));

            switch (operation)
            {
                case "SynchronLogon":
                    var logon = new AuthenticationResult { ELogonResult = CheckPassword(Argument("username"), Argument("password")) };
                    if (logon.ELogonResult == ELogonResult.Success)
                    {
                        logon.WcfSession = $"uuid:{Guid.NewGuid()};id={Interlocked.Increment(ref _sessionCount)}";
                        _sessions[logon.WcfSession] = DateTime.UtcNow.AddSeconds(InitialSessionSeconds);
                    }

                    return Reply(request, operation, logon);

                case "CheckUserAuthentication":
                    return Reply(request, operation, new AuthenticationResult { ELogonResult = CheckPassword(Argument("username"), Argument("password")) });

                case "ChangePassword":
                    string username = Argument("username");
                    var change = new AuthenticationResult { ELogonResult = ELogonResult.CPWrongUser };
                    if (_passwords.TryGetValue(username ?? "", out string password))
                    {
                        change.ELogonResult = password == Argument("oldPassword") && _passwords.TryUpdate(username, Argument("newPassword"), password)
                            ? ELogonResult.Success
                            : ELogonResult.CPOldPasswordFalse;
                    }

                    return Reply(request, operation, change);

                case "UpdateSessionInfo":
                    string sessionId = Argument("sessionId") ?? "";
                    if (!_sessions.TryGetValue(sessionId, out DateTime expiry) || expiry < DateTime.UtcNow)
                    {
                        _sessions.TryRemove(sessionId, out _);
                        return Fault(request, "UNKNOWN_SESSION");
                    }

                    _sessions[sessionId] = DateTime.UtcNow.AddSeconds(int.Parse(Argument("Expirationtime")));
                    return Reply(request, operation, null);

                default:
                    return Fault(request, $"The client proxy stand-in does not serve {operation}.");
            }
        }

        private static ELogonResult CheckPassword(string username, string password)
        {
            return _passwords.TryGetValue(username ?? "", out string known) && known == password
                ? ELogonResult.Success
                : ELogonResult.WrongUsernameOrPassword;
        }

        private static Message Reply(Message request, string operation, AuthenticationResult result)
        {
            var body = new XElement(XName.Get(operation + "Response", Namespace));
            if (result != null)
            {
                var document = new XDocument();
                using (var writer = document.CreateWriter())
                {
                    new DataContractSerializer(typeof(AuthenticationResult), operation + "Result", Namespace).WriteObject(writer, result);
                }

                body.Add(document.Root);
            }

            return Message.CreateMessage(request.Version, ActionPrefix + operation + "Response", body.CreateReader());
        }

        private static Message Fault(Message request, string reason)
        {
            return Message.CreateMessage(request.Version, new FaultCode("Receiver"), reason, "http://www.w3.org/2005/08/addressing/soap/fault");
        }

        private static async Task<byte[]> ReadRecordAsync(Stream stream)
        {
            int size = 0;
            for (int shift = 0, part = 0x80; (part & 0x80) != 0; shift += 7)
            {
                part = stream.ReadByte();
                if (part < 0)
                {
                    throw new IOException("Connection closed inside a record.");
                }

                size |= (part & 0x7F) << shift;
            }

            var bytes = new byte[size];
            await stream.ReadExactlyAsync(bytes);
            return bytes;
        }

        private static byte[] Varint(int value)
        {
            var bytes = new System.Collections.Generic.List<byte>();
            for (; value >= 0x80; value >>= 7)
            {
                bytes.Add((byte)(value | 0x80));
            }

            bytes.Add((byte)value);
            return bytes.ToArray();
        }
    }
}
