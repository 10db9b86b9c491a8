using UnityEngine;
using Xunit;

public class BuildTests
{
	[Fact]
	public void Md5SumGivesTheKnownDigest()
	{
		Assert.Equal("5eb63bbbe01eeed093cb22bb8f5acdc3", MD5Wrapper.Md5Sum("hello world"));
		Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", MD5Wrapper.Md5Sum(""));
	}

	[Fact]
	public void MessageBarFadesInHoldsAndFadesOut()
	{
		Host.Reset();
		GameObject bar = new GameObject("MessageBar");
		bar.AddComponent<UIPanel>();
		GameObject background = new GameObject("Background");
		background.transform.parent = bar.transform;
		background.AddComponent<UISprite>();
		GameObject label = new GameObject("Label");
		label.transform.parent = bar.transform;
		UILabel text = label.AddComponent<UILabel>();
		MessageBar messageBar = bar.AddComponent<MessageBar>();
		UIPanel panel = bar.GetComponent<UIPanel>();
		Assert.Equal(0f, panel.alpha);

		messageBar.Show("Hello", Color.white);
		Assert.Equal("Hello", text.text);
		Host.Run(0.5f, 0.1f);
		Assert.InRange(panel.alpha, 0.3f, 0.7f);
		Assert.Equal((1f - panel.alpha) * messageBar.hideOffset, bar.transform.localPosition.y, 3);

		Host.Run(1f, 0.1f);
		Assert.Equal(1f, panel.alpha);
		Assert.Equal(0f, bar.transform.localPosition.y, 3);

		Host.Run(1.5f, 0.1f);
		Assert.Equal(1f, panel.alpha);

		Host.Run(2f, 0.1f);
		Assert.Equal(0f, panel.alpha);
		Assert.Equal(messageBar.hideOffset, bar.transform.localPosition.y, 3);
	}
}
