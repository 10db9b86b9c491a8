/*
 * Fills a dialog's title, extra and OK labels, treating each argument as a key passed through
 * Localization.Get.
 */
using UnityEngine;

public class MessageMenu : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel extraLabel;
	public UILabel okLabel;

	public void SetData(string titleText, string extraText, string okText)
	{
		titleLabel.text = Localization.Get(titleText);
		extraLabel.text = Localization.Get(extraText);
		okLabel.text = Localization.Get(okText);
	}
}
