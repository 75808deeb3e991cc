/*
 * Shows the stored room name in one of two panels, chosen by whether the player hosts or joins,
 * and prefills the name input with it. Awake clears the room labels and sets the change-name label
 * from text ID 0x7D. OnDestroy clears every reference, walking both arrays by the length of
 * m_objRoom, so m_LabelRoom must be at least that long.
 */
using UnityEngine;

public class SetRoomNameUI : MonoBehaviour
{
	public UIInput m_InputRoomName;

	public GameObject[] m_objRoom;

	public UILabel[] m_LabelRoom;

	public UILabel m_LabelChangeRoomName;

	private void Awake()
	{
		UIHelper.ResetUILabelContentArray(this.m_LabelRoom);
		UIHelper.ResetUILabelContent(this.m_LabelChangeRoomName);
		UIHelper.SetContent(this.m_LabelChangeRoomName, 0x7D, true);
	}

	private void OnDestroy()
	{
		this.m_InputRoomName = null;
		for (int i = 0; i < this.m_objRoom.Length; i++)
		{
			this.m_objRoom[i] = null;
			this.m_LabelRoom[i] = null;
		}
		this.m_LabelRoom = null;
		this.m_objRoom = null;
		this.m_LabelChangeRoomName = null;
	}

	/// <summary>
	/// Every panel is hidden first, so only the chosen one stays visible. Index 0 is the host panel
	/// and index 1 the member panel, so both arrays need at least two entries.
	/// </summary>
	public void SetRoomType(SetRoomNameUI.RoomMode roomT)
	{
		for (int i = 0; i < this.m_objRoom.Length; i++)
		{
			this.m_objRoom[i].SetActive(false);
		}
		this.m_InputRoomName.value = PlayerDataManager.GetRoomName();
		if (roomT == SetRoomNameUI.RoomMode.HOST)
		{
			this.m_objRoom[0].SetActive(true);
			this.m_LabelRoom[0].text = PlayerDataManager.GetRoomName();
		}
		else if (roomT == SetRoomNameUI.RoomMode.MEMBER)
		{
			this.m_objRoom[1].SetActive(true);
			this.m_LabelRoom[1].text = PlayerDataManager.GetRoomName();
		}
	}

	public enum RoomMode
	{
		HOST,
		MEMBER
	}
}
