/*
 * Tests the game's server layer over real loopback sockets. WithServer gives each test its own
 * copy of the server data file, starts a GameServerStandIn on a port the OS picks, and points
 * HTTP_PROXY at it while the test body runs; the finally block undoes all three. The GetFriends
 * and oil-delivery tests push the game through Host frames until a callback or a balance change
 * shows up. ServeCanned and Fetch drive WebRequest directly against a listener that echoes the
 * request path back as the reply. The last test checks that FakeGameServer answers without any
 * frames.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BG2.Shared;
using StandIns;
using UnityEngine;
using Xunit;

public class ServerTests
{
	/// <summary>
	/// Each call makes a folder named by a fresh GUID, so repeated runs never share a data file.
	/// The old HTTP_PROXY value is read before the server starts and put back in finally, even when
	/// body throws; if it was unset, passing null removes it again. Stop also runs in finally after
	/// a body that already stopped the server, as the friends test does, so the server must accept
	/// a second Stop.
	/// </summary>
	static void WithServer(Action<GameServerStandIn> body)
	{
		string folder = Path.Combine(Path.GetTempPath(), "servertests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		string dataFile = Path.Combine(folder, "serverdata.json");
		// The source is copied from the test output directory, so serverdata.json must be deployed
		// beside the test assembly; anything the server changes stays in the temporary copy.
		File.Copy(Path.Combine(AppContext.BaseDirectory, "serverdata.json"), dataFile);
		string proxy = Environment.GetEnvironmentVariable("HTTP_PROXY");
		// Port 0 lets the OS pick a free port; server.Port then reports it for the proxy address.
		GameServerStandIn server = GameServerStandIn.Start("127.0.0.1:0", dataFile);
		try
		{
			Environment.SetEnvironmentVariable("HTTP_PROXY", string.Format("http://127.0.0.1:{0}", server.Port));
			body(server);
		}
		finally
		{
			server.Stop();
			Environment.SetEnvironmentVariable("HTTP_PROXY", proxy);
			// The recursive delete also removes any files the server created in the folder.
			Directory.Delete(folder, true);
		}
	}

	/// <summary>
	/// Registers a prefab under that name carrying a GameServer component, so the game gets a real
	/// GameServer when it asks Host for it; both tests call this right after Host.Reset.
	/// </summary>
	static void SetupGameServerPrefab()
	{
		GameObject prefab = Host.CreatePrefab("FacebookHelper");
		prefab.AddComponent<GameServer>();
		Host.RegisterPrefab("FacebookHelper", prefab);
	}

	/// <summary>
	/// The check runs before each frame, so a condition that is already met costs no frames. The
	/// 30-frame cap ends the wait if the callback never fires; the assertion that follows then
	/// fails on the null response instead of hanging.
	/// </summary>
	static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 30 && !done(); i++)
		{
			Host.Frame();
		}
	}

	/// <summary>
	/// Binds port 0, reads the port the OS assigned and releases it at once, giving a port with no
	/// listener for the unreachable-host case. Another process could take the port in between.
	/// </summary>
	static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	[Fact]
	public void GetFriendsCallsBackWithTheServersFriends()
	{
		Host.Reset();
		SetupGameServerPrefab();
		WithServer(delegate(GameServerStandIn server)
		{
			GetFriendsResponse friends = null;
			// The callback only stores the response; RunUntil below supplies the frames in which
			// it can arrive.
			GameServerManager.Instance.GetGameServer().GetFriends(new GetFriendsRequest(), delegate(GetFriendsResponse r) { friends = r; });
			RunUntil(delegate { return friends != null; });
			Assert.True(friends.Success);
			// Order matters: names and PlayerIDs are compared position by position against the
			// copied data file.
			Assert.Equal(new[] { "Alice", "Bob" }, friends.Friends.ConvertAll(delegate(ServerPlayer p) { return p.Name; }));
			Assert.Equal(new[] { "2", "3" }, friends.Friends.ConvertAll(delegate(ServerPlayer p) { return p.PlayerID; }));

			// With the server gone the next request must fail. Assert.Empty would throw on null,
			// so a failed response carries an empty Friends list, not a null one.
			server.Stop();
			GetFriendsResponse failed = null;
			GameServerManager.Instance.GetGameServer().GetFriends(new GetFriendsRequest(), delegate(GetFriendsResponse r) { failed = r; });
			RunUntil(delegate { return failed != null; });
			Assert.False(failed.Success);
			Assert.Empty(failed.Friends);
		});
	}

	/// <summary>
	/// With the camera at the origin, the screen point 480,320 lands on the 40-unit collider placed
	/// at world origin in the oil test, and 100,100 misses it. The button is held down for one
	/// frame and released, so the release is seen on the next frame.
	/// </summary>
	static void Click(bool onButton)
	{
		Host.MousePosition = onButton ? new Vector3(480f, 320f, 0f) : new Vector3(100f, 100f, 0f);
		Host.SetMouseButton(0, true);
		Host.Frame();
		Host.SetMouseButton(0, false);
	}

	/// <summary>
	/// The one second of host time lets the code request reach the server and its reply come back
	/// before the caller asserts on the balance.
	/// </summary>
	static void Submit(string code)
	{
		Host.TypeText(code);
		Host.PressGUIButton("Submit");
		Host.Run(1f);
	}

	static void EnterCode(string code)
	{
		// Six hits on the hidden button open the code entry, the same count the oil test reaches
		// before its first successful submit.
		for (int i = 0; i < 6; i++)
		{
			Click(true);
		}
		Submit(code);
	}

	[Fact]
	public void OilDeliveryCodeAddsItsRewardToSoftCurrency()
	{
		Host.Reset();
		SetupGameServerPrefab();
		new GameObject("Menu").AddComponent<Menu>();
		GameObject eye = new GameObject("Camera");
		eye.transform.position = new Vector3(0f, 0f, -10f);
		Camera camera = eye.AddComponent<Camera>();
		GameObject hidden = new GameObject("HiddenButton");
		hidden.layer = LayerMask.NameToLayer("OilDeliveryButton");
		hidden.AddComponent<Collider>().size = new Vector3(40f, 40f, 1f);
		new GameObject("OilDelivery").AddComponent<OilDeliveryButton>().CameraToUse = camera;
		WithServer(delegate(GameServerStandIn server)
		{
			Host.Frame();
			// Five hits and then a miss leave the entry closed, so the first OIL500 changes
			// nothing. One more hit then opens it, so in this test the miss neither counts nor
			// resets the tally of hits.
			for (int i = 0; i < 5; i++)
			{
				Click(true);
			}
			Click(false);
			Submit("OIL500");
			Assert.Equal(0, Menu.Instance.Data.SoftCurrency);

			Click(true);
			Submit("OIL500");
			Assert.Equal(500, Menu.Instance.Data.SoftCurrency);

			// An unknown code leaves the balance at 500. WELCOME then adds 250, giving 750.
			EnterCode("NOSUCHCODE");
			Assert.Equal(500, Menu.Instance.Data.SoftCurrency);

			EnterCode("WELCOME");
			Assert.Equal(750, Menu.Instance.Data.SoftCurrency);
		});
	}

	/// <summary>
	/// Runs on a background thread and serves one connection at a time. It reads the request line,
	/// skips the headers while noting Content-Length, drains the request body, then replies 200
	/// with the URL-decoded path, without its leading slash, as the body. For example, a request
	/// for /Er:1 gets the reply Er:1. The loop ends when listener.Stop makes AcceptTcpClient throw
	/// a SocketException.
	/// </summary>
	static void ServeCanned(object state)
	{
		TcpListener listener = (TcpListener)state;
		while (true)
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
			using (client)
			{
				NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream, Encoding.ASCII);
				// For the request line "GET /Er:1 HTTP/1.1", the second space-separated field is
				// "/Er:1".
				string target = reader.ReadLine().Split(' ')[1];
				int length = 0;
				string line;
				while ((line = reader.ReadLine()).Length > 0)
				{
					if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
					{
						// Substring(15) skips the 15 characters of "Content-Length:" and leaves
						// the number.
						length = int.Parse(line.Substring(15).Trim());
					}
				}
				// Reads and discards the request body so it is consumed before the reply is
				// written. Without a Content-Length header the length stays 0 and nothing is read.
				reader.ReadBlock(new char[length], 0, length);
				byte[] body = Encoding.UTF8.GetBytes(Uri.UnescapeDataString(target.Substring(1)));
				byte[] head = Encoding.ASCII.GetBytes(string.Format("HTTP/1.1 200 OK\r\nContent-Length: {0}\r\nConnection: close\r\n\r\n", body.Length));
				stream.Write(head, 0, head.Length);
				stream.Write(body, 0, body.Length);
			}
		}
	}

	/// <summary>
	/// Runs the MakeRequest coroutine synchronously. Each yielded WWW is polled every 5 ms until
	/// isDone, and any other yielded value is passed over at once. The request's result fields are
	/// read only after the enumerator finishes. There is no timeout, so a WWW that never completes
	/// blocks the test.
	/// </summary>
	static WebRequest Fetch(string url)
	{
		WebRequest request = new WebRequest(url);
		IEnumerator steps = request.MakeRequest();
		while (steps.MoveNext())
		{
			WWW www = steps.Current as WWW;
			while (www != null && !www.isDone)
			{
				Thread.Sleep(5);
			}
		}
		return request;
	}

	/// <summary>
	/// Pins down how WebRequest reads a reply. "Ok:" gives success with the rest as ReturnValue,
	/// and surrounding quotes are dropped. "Er:1" gives Unauthorized, while another Er code such as
	/// 7 gives UnknownError. Any other text gives UnknownError with a null ReturnValue. A failed
	/// connection completes with an Error message but ErrorCode None.
	/// </summary>
	[Fact]
	public void WebRequestReadsOkAndErReplies()
	{
		Host.Reset();
		string proxy = Environment.GetEnvironmentVariable("HTTP_PROXY");
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		new Thread(ServeCanned) { IsBackground = true }.Start(listener);
		try
		{
			// HTTP_PROXY is cleared so requests go straight to this listener rather than to a
			// proxy left set by the environment.
			Environment.SetEnvironmentVariable("HTTP_PROXY", null);
			string root = string.Format("http://127.0.0.1:{0}/", ((IPEndPoint)listener.LocalEndpoint).Port);

			// Escaping keeps the quotes, braces and colon intact in the path, and ServeCanned
			// unescapes them back into the reply body.
			WebRequest quoted = Fetch(root + Uri.EscapeDataString("\"Ok:{\"A\":1}\""));
			Assert.True(quoted.Success);
			Assert.Equal("{\"A\":1}", quoted.ReturnValue);
			WebRequest empty = Fetch(root + "Ok:");
			Assert.True(empty.Success);
			Assert.Equal("", empty.ReturnValue);

			WebRequest unauthorized = Fetch(root + "Er:1");
			Assert.False(unauthorized.Success);
			Assert.Equal(WebRequestErrorCode.Unauthorized, unauthorized.ErrorCode);
			Assert.Equal("1", unauthorized.Error);
			Assert.Equal(WebRequestErrorCode.UnknownError, Fetch(root + "Er:7").ErrorCode);
			WebRequest unknown = Fetch(root + "Hello");
			Assert.False(unknown.Success);
			Assert.Equal(WebRequestErrorCode.UnknownError, unknown.ErrorCode);
			Assert.Null(unknown.ReturnValue);

			WebRequest unreachable = Fetch(string.Format("http://127.0.0.1:{0}/Ok:1", FreePort()));
			Assert.True(unreachable.RequestComplete);
			Assert.False(unreachable.Success);
			Assert.False(string.IsNullOrEmpty(unreachable.Error));
			Assert.Equal(WebRequestErrorCode.None, unreachable.ErrorCode);
		}
		finally
		{
			listener.Stop();
			Environment.SetEnvironmentVariable("HTTP_PROXY", proxy);
		}
	}

	/// <summary>
	/// FakeGameServer calls back before GetFriends returns, so the asserts need no frames; it
	/// reports four friends.
	/// </summary>
	[Fact]
	public void FakeGameServerAnswersFriendsAtOnce()
	{
		Host.Reset();
		GetFriendsResponse friends = null;
		new FakeGameServer().GetFriends(new GetFriendsRequest(), delegate(GetFriendsResponse r) { friends = r; });
		Assert.True(friends.Success);
		Assert.Equal(4, friends.Friends.Count);
		Assert.Equal("Alice", friends.Friends[0].Name);
	}
}
