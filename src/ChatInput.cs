using UnityEngine;

/// <summary>
/// The chat input field. The chat screens point textList at the list of the channel or group being
/// shown, and their OnSubmitTalk sends what was typed.
/// </summary>
public class ChatInput : MonoBehaviour
{
	public UITextList	textList		= null;

	void OnDestroy()
	{
		textList = null;
	}
}
