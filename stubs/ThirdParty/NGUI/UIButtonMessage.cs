// Stands in for the NGUI-style UI library's UIButtonMessage: the wiring of a button to a script's method,
// as the game's scene and prefab files hold it (they are not here: the host's scene table and the
// prefab description files under Resources give target and functionName; give both, an unset target
// is a blank placeholder here). A click sends functionName to the target object, with the button's
// object as the argument.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (!enabled || target == null || string.IsNullOrEmpty(functionName))
			return;
		target.SendMessage(functionName, gameObject);
	}
}
