/*
 * Keeps a label UI alive across scene loads: Awake clears the title and marks the object
 * undestroyable, then Start fills it through RefreshLabel.
 */
using UnityEngine;

// pair 유져 기다릴때 나오는 UI
public class TCPConnectingUI : MonoBehaviour 
{
	public UILabel m_LabelTitle = null;

	#region Mono
	private void Awake() {
		UIHelper.ResetUILabelContent(m_LabelTitle);

		DontDestroyOnLoad(gameObject);
	}

	void OnDestroy() {
		m_LabelTitle = null;
	}

	private void Start () {
		RefreshLabel();
	}
	#endregion Mono

	public void RefreshLabel() {
		UIHelper.SetContent(m_LabelTitle, 5195, false);
	}

	private void Update() {
	}
}
