// Stand-in for the game's server (host side): answers the game's POST /home/<Method> calls,
// also sent as proxy requests, with "Ok:<json>" or "Er:<code>" from a JSON data file of its own.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIns
{
	public class GameServerStandIn
	{
		private readonly HttpListener listener = new HttpListener();
		private readonly string dataFile;
		private readonly int port;
		private JObject data;

		private GameServerStandIn(int port, string dataFile)
		{
			this.port = port;
			this.dataFile = dataFile;
			data = JObject.Parse(File.ReadAllText(dataFile));
			// Any host name, so that proxy requests for the game's own server address are received too.
			listener.Prefixes.Add(string.Format("http://*:{0}/", port));
		}

		/// <summary>
		/// Port actually listened on (a free one when started with port 0).
		/// </summary>
		public int Port
		{
			get { return port; }
		}

		/// <summary>
		/// Starts listening on the port of address ("127.0.0.1:5080"; port 0 picks a free port), with
		/// the data kept in dataFile.
		/// </summary>
		public static GameServerStandIn Start(string address, string dataFile)
		{
			int port = int.Parse(address.Substring(address.LastIndexOf(':') + 1));
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			GameServerStandIn server = new GameServerStandIn(port, dataFile);
			server.listener.Start();
			Thread thread = new Thread(server.Serve);
			thread.IsBackground = true;
			thread.Start();
			return server;
		}

		public void Stop()
		{
			listener.Close();
		}

		private void Serve()
		{
			while (true)
			{
				// Stop can close the listener while a request is still being answered; either way
				// the loop ends once the listener is closed.
				try
				{
					HttpListenerContext context = listener.GetContext();
					string path = context.Request.Url.AbsolutePath;
					const string prefix = "/home/";
					string reply = null;
					if (context.Request.HttpMethod == "POST" && path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
					{
						string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
						reply = Answer(path.Substring(prefix.Length), HttpUtility.ParseQueryString(body)["request"]);
					}
					context.Response.StatusCode = reply == null ? 404 : 200;
					context.Response.ContentType = "text/plain; charset=utf-8";
					context.Response.Close(Encoding.UTF8.GetBytes(reply ?? "Not found"), false);
				}
				catch (HttpListenerException)
				{
					if (!listener.IsListening)
					{
						return;
					}
				}
				catch (ObjectDisposedException)
				{
					if (!listener.IsListening)
					{
						return;
					}
				}
			}
		}

		/// <summary>
		/// The reply body for a method, or null for an unknown method.
		/// </summary>
		private string Answer(string method, string requestJson)
		{
			JObject request = string.IsNullOrEmpty(requestJson) ? new JObject() : JObject.Parse(requestJson);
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
			Console.WriteLine(string.Format("Game server stand-in listening on port {0} (data: {1})", server.Port, dataFile));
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
