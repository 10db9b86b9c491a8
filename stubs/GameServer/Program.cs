// Stand-in for the game's server (host side): answers the game's POST /home/<Method> calls,
// also sent as proxy requests, with "Ok:<json>" or "Er:<code>" from a JSON data file of its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIns
{
	public class GameServerStandIn
	{
		private readonly TcpListener listener;
		private readonly string dataFile;
		private readonly object dataLock = new object();
		private JObject data;
		private volatile bool stopped;

		private GameServerStandIn(IPEndPoint endPoint, string dataFile)
		{
			this.dataFile = dataFile;
			data = JObject.Parse(File.ReadAllText(dataFile));
			listener = new TcpListener(endPoint);
		}

		/// <summary>
		/// Port actually listened on (a free one when started with port 0).
		/// </summary>
		public int Port
		{
			get { return EndPoint.Port; }
		}

		public IPEndPoint EndPoint
		{
			get { return (IPEndPoint)listener.LocalEndpoint; }
		}

		/// <summary>
		/// Starts listening on address ("127.0.0.1:5080"; port 0 picks a free port), with the data
		/// kept in dataFile.
		/// </summary>
		public static GameServerStandIn Start(string address, string dataFile)
		{
			int colon = address.LastIndexOf(':');
			IPEndPoint endPoint = new IPEndPoint(IPAddress.Parse(address.Substring(0, colon)), int.Parse(address.Substring(colon + 1)));
			GameServerStandIn server = new GameServerStandIn(endPoint, dataFile);
			server.listener.Start();
			Thread thread = new Thread(server.AcceptLoop);
			thread.IsBackground = true;
			thread.Start();
			return server;
		}

		public void Stop()
		{
			stopped = true;
			listener.Stop();
		}

		private void AcceptLoop()
		{
			while (!stopped)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (SocketException)
				{
					return;
				}
				catch (ObjectDisposedException)
				{
					return;
				}
				Thread thread = new Thread(Serve);
				thread.IsBackground = true;
				thread.Start(client);
			}
		}

		private void Serve(object state)
		{
			using (TcpClient client = (TcpClient)state)
			{
				try
				{
					NetworkStream stream = client.GetStream();
					while (ServeOne(stream))
					{
					}
				}
				catch (IOException)
				{
				}
			}
		}

		private bool ServeOne(NetworkStream stream)
		{
			string requestLine = ReadLine(stream);
			if (string.IsNullOrEmpty(requestLine))
			{
				return false;
			}
			int contentLength = 0;
			bool keepAlive = true;
			string line;
			while (!string.IsNullOrEmpty(line = ReadLine(stream)))
			{
				int colon = line.IndexOf(':');
				if (colon < 0)
				{
					continue;
				}
				string name = line.Substring(0, colon).Trim().ToLowerInvariant();
				string value = line.Substring(colon + 1).Trim();
				if (name == "content-length")
				{
					contentLength = int.Parse(value);
				}
				else if ((name == "connection" || name == "proxy-connection") && value.ToLowerInvariant() == "close")
				{
					keepAlive = false;
				}
			}
			byte[] body = new byte[contentLength];
			int read = 0;
			while (read < contentLength)
			{
				int n = stream.Read(body, read, contentLength - read);
				if (n <= 0)
				{
					return false;
				}
				read += n;
			}

			string[] parts = requestLine.Split(' ');
			string target = parts.Length > 1 ? parts[1] : "/";
			if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
			{
				target = new Uri(target).AbsolutePath;
			}

			int status = 200;
			string reply;
			const string prefix = "/home/";
			if (parts[0] != "POST" || !target.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
			{
				status = 404;
				reply = "Not found";
			}
			else
			{
				Dictionary<string, string> form = ParseForm(Encoding.UTF8.GetString(body));
				string request;
				form.TryGetValue("request", out request);
				reply = Answer(target.Substring(prefix.Length), request);
				if (reply == null)
				{
					status = 404;
					reply = "Not found";
				}
			}

			byte[] replyBytes = Encoding.UTF8.GetBytes(reply);
			string head = string.Format("HTTP/1.1 {0} {1}\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: {2}\r\nConnection: {3}\r\n\r\n",
				status, status == 200 ? "OK" : "Not Found", replyBytes.Length, keepAlive ? "keep-alive" : "close");
			byte[] headBytes = Encoding.ASCII.GetBytes(head);
			stream.Write(headBytes, 0, headBytes.Length);
			stream.Write(replyBytes, 0, replyBytes.Length);
			stream.Flush();
			return keepAlive;
		}

		private static string ReadLine(NetworkStream stream)
		{
			StringBuilder line = new StringBuilder();
			int b;
			while ((b = stream.ReadByte()) >= 0)
			{
				if (b == '\n')
				{
					return line.ToString().TrimEnd('\r');
				}
				line.Append((char)b);
			}
			return line.Length > 0 ? line.ToString() : null;
		}

		private static Dictionary<string, string> ParseForm(string body)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string pair in body.Split('&'))
			{
				if (pair.Length == 0)
				{
					continue;
				}
				int eq = pair.IndexOf('=');
				string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
				string value = eq < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(eq + 1));
				form[key] = value;
			}
			return form;
		}

		/// <summary>
		/// The reply body for a method, or null for an unknown method.
		/// </summary>
		private string Answer(string method, string requestJson)
		{
			JObject request = string.IsNullOrEmpty(requestJson) ? new JObject() : JObject.Parse(requestJson);
			lock (dataLock)
			{
				JObject response = new JObject();
				switch (method)
				{
					case "GetFriends":
						JArray friends = new JArray();
						JObject player = FindPlayer((string)data["PlayerID"]);
						if (player != null)
						{
							foreach (JToken id in (JArray)player["Friends"])
							{
								JObject friend = FindPlayer((string)id);
								if (friend != null)
								{
									friends.Add(new JObject(new JProperty("Name", friend["Name"]), new JProperty("PlayerID", friend["PlayerID"])));
								}
							}
						}
						response["Friends"] = friends;
						break;
					case "SubmitMaximumLevelReached":
						JObject me = FindPlayer((string)data["PlayerID"]);
						int level = (int?)request["MaximumLevel"] ?? 0;
						if (me != null && level > ((int?)me["MaximumLevel"] ?? 0))
						{
							me["MaximumLevel"] = level;
							File.WriteAllText(dataFile, data.ToString(Formatting.Indented));
						}
						break;
					case "GetCurrentEvent":
						JObject currentEvent = data["CurrentEvent"] as JObject;
						if (currentEvent != null)
						{
							response = (JObject)currentEvent.DeepClone();
						}
						break;
					case "GetOilDelivery":
						string key = (string)request["Key"];
						JObject deliveries = data["OilDeliveries"] as JObject;
						JToken reward = (key != null && deliveries != null) ? deliveries[key] : null;
						if (reward == null)
						{
							return "Er:1";
						}
						response["Result"] = Encode((int)reward, key);
						break;
					default:
						return null;
				}
				response["Success"] = true;
				return "Ok:" + response.ToString(Formatting.None);
			}
		}

		private JObject FindPlayer(string playerID)
		{
			foreach (JToken player in (JArray)data["Players"])
			{
				if ((string)player["PlayerID"] == playerID)
				{
					return (JObject)player;
				}
			}
			return null;
		}

		/// <summary>
		/// The reward's digits XOR-ed with the code, in Base64 (the game's OilDelivery.Decrypt
		/// undoes it).
		/// </summary>
		private static string Encode(int reward, string key)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(reward.ToString());
			byte[] keyBytes = Encoding.UTF8.GetBytes(key);
			for (int i = 0; i < bytes.Length; i++)
			{
				bytes[i] = (byte)(bytes[i] ^ keyBytes[i % keyBytes.Length]);
			}
			return Convert.ToBase64String(bytes);
		}
	}

	public static class Program
	{
		public static void Main(string[] args)
		{
			string address = args.Length > 0 ? args[0] : "127.0.0.1:5080";
			string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "serverdata.json");
			GameServerStandIn server = GameServerStandIn.Start(address, dataFile);
			Console.WriteLine(string.Format("Game server stand-in listening on {0} (data: {1})", server.EndPoint, dataFile));
			ManualResetEvent quit = new ManualResetEvent(false);
			Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e)
			{
				e.Cancel = true;
				quit.Set();
			};
			quit.WaitOne();
			server.Stop();
		}
	}
}
