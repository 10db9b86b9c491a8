/*
 * Checks the bundled SDK code against the test host. It covers ad rewards paid into Menu data,
 * items queued in GA_Queue by GA_User, the GA_Example ball game, app tracking on start, the
 * Android share intent, prefs, MD5 sums, vector JSON converters and BsonObjectId's length rule.
 * Tests that read GA_Queue by index or count clear it first, because the queue is static. Helpers
 * build the ad scene, read the last queued item's parameters and fake collisions by sending
 * OnCollisionEnter.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using JsonDotNet.Extras.CustomConverters;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class SdkTests
{
	static Hashtable LastEvent()
	{
		// Reads the newest item's parameters. With an empty queue the index is -1 and the indexer
		// throws.
		return GA_Queue.Items[GA_Queue.Items.Count - 1].Parameters;
	}

	static MyFyberManager AdScene(out GameObject button)
	{
		Host.Reset();
		GA_Queue.Items.Clear();
		// The tests read the reward from Menu.Instance.Data, so a Menu is created here. The button
		// raises WatchAdForReward, and videoOilReward sets the 50 expected.
		new GameObject("Menu").AddComponent<Menu>();
		MyFyberManager fyber = new GameObject("Fyber").AddComponent<MyFyberManager>();
		new GameObject("Ads").AddComponent<AdController>().videoOilReward = 50;
		button = new GameObject("WatchAd");
		button.AddComponent<UIButtonEvent>().eventName = "WatchAdForReward";
		return fyber;
	}

	[Fact]
	public void WatchedAdAddsTheOilReward()
	{
		GameObject button;
		AdScene(out button);
		// After 1.1 a video is ready, so the click pays 50 and queues the Watched Video Ad:For
		// Reward event.
		Host.Run(1.1f);
		UICamera.Click(button);
		Assert.Equal(50, Menu.Instance.Data.SoftCurrency);
		Assert.Equal("Watched Video Ad:For Reward", LastEvent()["event_id"]);
	}

	[Fact]
	public void AdRewardNeedsAReadyVideo()
	{
		GameObject button;
		MyFyberManager fyber = AdScene(out button);
		// At 0.5 no video is ready: the click pays nothing and exactly one item is queued.
		Host.Run(0.5f);
		UICamera.Click(button);
		Assert.Equal(0, Menu.Instance.Data.SoftCurrency);
		Assert.Single(GA_Queue.Items);

		// By 1.5 videoReady is true. Two clicks pay 50 only once, because videoReady is false
		// again after the first.
		Host.Run(1f);
		Assert.True(fyber.videoReady);
		UICamera.Click(button);
		UICamera.Click(button);
		Assert.Equal(50, Menu.Instance.Data.SoftCurrency);
		Assert.False(fyber.videoReady);
	}

	[Fact]
	public void NewUserQueuesTheGivenFields()
	{
		Host.Reset();
		GA_Queue.Items.Clear();
		// Only gender, birth year and friend count are given, so exactly three parameters are
		// queued under GA_User. Gender is stored as a char and the numbers as strings.
		new GA_User().NewUser(GA_User.Gender.Female, 1990, 3);
		GA_Queue.Item item = GA_Queue.Items[0];
		Assert.Equal(GA_Submit.CategoryType.GA_User, item.Category);
		Assert.Equal(3, item.Parameters.Count);
		Assert.Equal('F', item.Parameters[GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender]]);
		Assert.Equal("1990", item.Parameters[GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Birth_year]]);
		Assert.Equal("3", item.Parameters[GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Friend_Count]]);
	}

	[Fact]
	public void NewUserLeavesOutMissingFieldsAndWarnsWhenEmpty()
	{
		Host.Reset();
		GA_Queue.Items.Clear();
		GA_User user = new GA_User();
		// The expected keys are gender, friend_count as 0, android_id, an empty platform and
		// android_ad_id. Null arguments and a birth year of 0 are left out, while a friend count
		// of 0 and an empty string are kept.
		user.NewUser(GA_User.Gender.Male, 0, 0, null, "droid", "", null, null, null, null, "ad-1");
		Hashtable p = GA_Queue.Items[0].Parameters;
		Assert.Equal(5, p.Count);
		Assert.Equal('M', p["gender"]);
		Assert.Equal("0", p["friend_count"]);
		Assert.Equal("droid", p["android_id"]);
		Assert.Equal("", p["platform"]);
		Assert.Equal("ad-1", p["android_ad_id"]);

		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		// The finally block restores Console.Out even if NewUser throws, so later tests do not
		// write into this StringWriter.
		Console.SetOut(log);
		try
		{
			user.NewUser(GA_User.Gender.Unknown, 0, null);
		}
		finally
		{
			Console.SetOut(console);
		}
		// Unknown gender with a 0 birth year and a null friend count queues nothing new and writes
		// the warning instead.
		Assert.Single(GA_Queue.Items);
		Assert.Contains("No data to send with NewUser event", log.ToString());
	}

	static void Hit(GameObject what, GameObject by)
	{
		// RequireReceiver turns a missing OnCollisionEnter handler into an error instead of a
		// silent no-op.
		what.SendMessage("OnCollisionEnter", new Collision(by), SendMessageOptions.RequireReceiver);
	}

	static GameObject Body(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		// Every body gets a Renderer and a Rigidbody, since the tests read material colours and
		// velocities from them.
		go.AddComponent<Renderer>();
		go.AddComponent<Rigidbody>();
		return go;
	}

	[Fact]
	public void ExampleGamePlaysToGameOver()
	{
		Host.Reset();
		// Calling GameOver first zeroes the static score total, and clearing the queue afterwards
		// drops its event.
		GA_ExampleHighScore.GameOver(Vector3.zero);
		GA_Queue.Items.Clear();
		GameObject ball = Body("Ball", new Vector3(0, 5, 0));
		ball.AddComponent<GA_ExampleBall>().Speed = 4f;
		GameObject paddle = Body("Paddle", Vector3.zero);
		paddle.AddComponent<GA_ExampleController>();
		GameObject target = Body("Target", new Vector3(0, 8, 0));
		target.AddComponent<GA_ExampleTarget>();
		GameObject floor = Body("Floor", new Vector3(0, -1, 0));
		floor.AddComponent<GA_ExampleFloor>();
		Body("Wall", new Vector3(5, 0, 0)).AddComponent<GA_ExampleWall>();

		Host.SetAxis("Horizontal", 1f);
		Host.Run(1f);
		Assert.Equal(4f, ball.GetComponent<Rigidbody>().velocity.magnitude, 3);
		Assert.True(ball.transform.position.y < 2f);
		// The ball keeps its Speed of 4 whatever the direction. (6, 8) has length 10, so it is
		// scaled by 0.4 to (2.4, 3.2).
		ball.GetComponent<Rigidbody>().velocity = new Vector3(6f, 8f, 0f);
		Host.Frame();
		Assert.Equal(2.4f, ball.GetComponent<Rigidbody>().velocity.x, 3);
		Assert.Equal(3.2f, ball.GetComponent<Rigidbody>().velocity.y, 3);
		Assert.Equal(1f, paddle.transform.position.x, 1);

		Hit(target, ball);
		Hit(floor, ball);
		Host.Frame();
		// A destroyed Unity object converts to false, so this checks that the floor hit removed
		// the ball. The game over event carries the 10 from the single target hit.
		Assert.False(ball);
		Assert.StartsWith("GameOver:10:", (string)LastEvent()["event_id"]);
	}

	[Fact]
	public void ExampleGameRules()
	{
		Host.Reset();
		GA_ExampleHighScore.GameOver(Vector3.zero);
		GA_Queue.Items.Clear();
		GameObject ball = Body("Ball", new Vector3(1, 2, 0));
		GameObject paddle = Body("Paddle", Vector3.zero);
		GA_ExampleController controller = paddle.AddComponent<GA_ExampleController>();
		GameObject follower = new GameObject("Follower");
		follower.AddComponent<GA_ExampleMoveWithPlayer>().Player = paddle;
		GameObject target = Body("Target", Vector3.zero);
		target.AddComponent<GA_ExampleTarget>();
		GameObject floor = Body("Floor", Vector3.zero);
		floor.AddComponent<GA_ExampleFloor>();

		// Paddle: reaches the axis speed at once, clamped by MaxVelocityChange, only along x.
		controller.Speed = 3f;
		controller.MaxVelocityChange = 2f;
		paddle.GetComponent<Rigidbody>().velocity = new Vector3(0, 1, 0);
		Host.SetAxis("Horizontal", -1f);
		Host.Frame();
		// First frame: the change from 0 toward -3 is capped at 2, so x is -2 and y keeps its 1.
		// The second frame closes the remaining 1.
		Assert.Equal(-2f, paddle.GetComponent<Rigidbody>().velocity.x, 3);
		Assert.Equal(1f, paddle.GetComponent<Rigidbody>().velocity.y, 3);
		Host.Frame();
		Assert.Equal(-3f, paddle.GetComponent<Rigidbody>().velocity.x, 3);
		Assert.Equal(paddle.transform.position + new Vector3(0, 0.5f, 0), follower.transform.position);

		// Target: yellow and spinning; a hit scores once, flashes green for half a second.
		Renderer look = target.GetComponent<Renderer>();
		Assert.Equal(Color.yellow, look.material.color);
		Assert.True(target.GetComponent<Rigidbody>().angularVelocity.z > 0f);
		Hit(target, paddle);
		Assert.Empty(GA_Queue.Items);
		Hit(target, ball);
		Hit(target, ball);
		Assert.Single(GA_Queue.Items);
		// The score event carries the ball's position (1, 2, 0). The second hit during the flash
		// adds nothing, and the spin stays the same through the flash.
		Assert.Equal("Score:Target:10:(1, 2, 0)", LastEvent()["event_id"]);
		Assert.Equal(new Color(0, 1, 0), look.material.color);
		float spin = target.GetComponent<Rigidbody>().angularVelocity.z;
		Host.Run(0.3f);
		Assert.Equal(spin, target.GetComponent<Rigidbody>().angularVelocity.z);
		Host.Run(0.3f);
		Assert.Equal(Color.yellow, look.material.color);
		// After 0.6 the flash is over, so a new hit scores again.
		Hit(target, ball);
		Assert.Equal(2, GA_Queue.Items.Count);

		// Floor: red; only the ball ends the game, with the total, which then starts again.
		Assert.Equal(new Color(1, 0, 0), floor.GetComponent<Renderer>().material.color);
		Hit(floor, paddle);
		Assert.Equal(2, GA_Queue.Items.Count);
		Hit(floor, ball);
		Assert.Equal("GameOver:20:(1, 2, 0)", LastEvent()["event_id"]);
		// An immediate second GameOver reports 0, showing that the previous game over reset the
		// total.
		GA_ExampleHighScore.GameOver(Vector3.zero);
		Assert.StartsWith("GameOver:0:", (string)LastEvent()["event_id"]);

		// The follower stays put once its player is gone.
		UnityEngine.Object.Destroy(paddle);
		Host.Frame();
		Vector3 last = follower.transform.position;
		Host.Frame();
		Assert.Equal(last, follower.transform.position);
	}

	[Fact]
	public void AppTrackingMeasuresTheSessionAtStart()
	{
		Host.Reset();
		// SessionCount is read before the component exists, so the check counts exactly one new
		// session after two frames.
		int sessions = MATBinding.SessionCount;
		new GameObject("MAT").AddComponent<MobileAppTracking>();
		Host.Frame();
		Host.Frame();
		// The component must pass exactly these advertiser id and conversion key strings to
		// MATBinding.
		Assert.Equal("YOUR_MAT_ADVERTISER_ID", MATBinding.AdvertiserId);
		Assert.Equal("YOUR_MAT_CONVERSION_KEY", MATBinding.ConversionKey);
		Assert.Equal(sessions + 1, MATBinding.SessionCount);
	}

	[Fact]
	public void ShareStartsTheSendIntent()
	{
		Host.Reset();
		Share.ShareToSocial("My score", "/sdcard/shot.jpg");
		AndroidJavaObject intent = (AndroidJavaObject)Assert.Single(AndroidJavaObject.StartedActivities);
		Assert.Equal("android.content.Intent", intent.ClassName);
		AndroidJavaCall[] calls = AndroidJavaObject.Calls.FindAll(delegate(AndroidJavaCall c) { return c.Target == intent; }).ToArray();
		Assert.Equal(new[] { "setAction", "putExtra", "putExtra", "setType" }, Array.ConvertAll(calls, delegate(AndroidJavaCall c) { return c.Method; }));
		Assert.Equal(new object[] { "android.content.Intent.ACTION_SEND" }, calls[0].Args);
		Assert.Equal(new object[] { "android.content.Intent.EXTRA_TEXT", "My score" }, calls[1].Args);
		AndroidJavaObject uri = (AndroidJavaObject)calls[2].Args[1];
		Assert.Equal(new object[] { "file:///sdcard/shot.jpg" }, uri.Args);
		Assert.Equal(new object[] { "image/jpeg" }, calls[3].Args);
	}

	[Fact]
	public void PrefsGiveTheDefaultOnlyForAMissingKey()
	{
		// DeleteAll clears the stored prefs first, so the default 7 comes back only because coins
		// is absent. After DeleteKey, the string getter returns its own default too.
		P31PrefsHelper.DeleteAll();
		Assert.Equal(7, P31PrefsHelper.GetInt("coins", 7));
		P31PrefsHelper.SetInt("coins", 120);
		Assert.Equal(120, P31PrefsHelper.GetInt("coins", 7));
		P31PrefsHelper.DeleteKey("coins");
		Assert.Equal("none", P31PrefsHelper.GetString("coins", "none"));
	}

	[Fact]
	public void Md5SumGivesTheKnownDigest()
	{
		// Each call must return exactly the given lowercase 32-character hex string.
		Assert.Equal("5eb63bbbe01eeed093cb22bb8f5acdc3", MD5Wrapper.Md5Sum("hello world"));
		Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", MD5Wrapper.Md5Sum(""));
	}

	[Fact]
	public void VectorConvertersListTheKeysFirst()
	{
		// Each converter writes a Keys array naming the components before the values, with floats
		// written as 1.0 rather than 1. In an array, each element goes through the converter for
		// its own type.
		Assert.Equal("{\"Keys\":[\"x\",\"y\"],\"x\":1.0,\"y\":2.5}", JsonConvert.SerializeObject(new Vector2(1f, 2.5f), new Vector2Converter()));
		Assert.Equal("{\"Keys\":[\"x\",\"y\",\"z\"],\"x\":1.0,\"y\":2.0,\"z\":3.0}", JsonConvert.SerializeObject(new Vector3(1f, 2f, 3f), new Vector3Converter()));
		Assert.Equal("{\"Keys\":[\"x\",\"y\",\"z\",\"w\"],\"x\":1.0,\"y\":2.0,\"z\":3.0,\"w\":4.0}", JsonConvert.SerializeObject(new Vector4(1f, 2f, 3f, 4f), new Vector4Converter()));
		Assert.Equal("[{\"Keys\":[\"x\",\"y\"],\"x\":0.0,\"y\":0.0},{\"Keys\":[\"x\",\"y\",\"z\"],\"x\":0.0,\"y\":1.0,\"z\":0.0}]",
			JsonConvert.SerializeObject(new object[] { new Vector2(), new Vector3(0f, 1f, 0f) }, new Vector2Converter(), new Vector3Converter()));
	}

	[Fact]
	public void BsonObjectIdTakesTwelveBytesOnly()
	{
		// The package has a BsonObjectId of its own; the project's copy is reached by name.
		Type id = typeof(Menu).Assembly.GetType("Newtonsoft.Json.Bson.BsonObjectId");
		// Activator wraps a constructor's exception in TargetInvocationException. Rethrowing the
		// inner exception lets Assert.Throws see the constructor's own exception type.
		Func<byte[], object> make = delegate(byte[] b)
		{
			try
			{
				return Activator.CreateInstance(id, new object[] { b });
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		};
		// A 12-byte array is accepted. Null throws ArgumentNullException for value, and 11 bytes
		// throw a plain Exception with the 12-byte message. Assert.Throws<Exception> requires
		// exactly that type.
		byte[] bytes = new byte[12];
		make(bytes);
		Assert.Equal("value", Assert.Throws<ArgumentNullException>(delegate { make(null); }).ParamName);
		Assert.Equal("An ObjectId must be 12 bytes", Assert.Throws<Exception>(delegate { make(new byte[11]); }).Message);
	}
}
