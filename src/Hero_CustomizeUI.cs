/*
 * Builds and drives the hair and face pickers of character customization. SetListInfo fills two
 * NGUI grids from FileManager counts, configures each unit through SendMessage and highlights each
 * list's first entry. Units later call SelectHair or SelectFace with their 1-based id. Each
 * selection plays a sound, forwards the job and id to CharacterSelectScene when that scene object
 * exists, and re-highlights the matching grid child. OnEnable and Start re-lay the grids and reset
 * the scroll views so each list shows from its start.
 */
using UnityEngine;

public class Hero_CustomizeUI : MonoBehaviour 
{
	//public
	public UILabel  m_LabelHairTitle = null;
	public UILabel  m_LabelFaceTitle = null;
	/// <summary>
	/// Unit prefab instance loaded in Awake and passed to MakeGridNum when the hair grid is filled.
	/// </summary>
	GameObject Item_LayerHair = null;
	public GameObject m_GridObj_LayerHair = null;
	public UIScrollView m_ScrollView_LayerHair = null;
	GameObject Item_LayerFace = null;
	public GameObject m_GridObj_LayerFace = null;
	public UIScrollView m_ScrollView_LayerFace = null;

	//private
	private int m_IndexHair = 0;
	private int m_IndexFace = 0;
	public EnumDefine.JobT m_JobT = EnumDefine.JobT.None;

	//-------------------
	void Awake()
	{
 		UIHelper.ResetUILabelContent(m_LabelHairTitle);
		UIHelper.ResetUILabelContent(m_LabelFaceTitle);

		GameObject prefab = null;
		UIHelper.LoadPrefabUIEx(null, ref Item_LayerHair, ref prefab, "UIs/FaceUI/", "PF_Hair_Unit", "FaceUI.unity3d");
		UIHelper.LoadPrefabUIEx(null, ref Item_LayerFace, ref prefab, "UIs/FaceUI/", "PF_Face_Unit", "FaceUI.unity3d");
		
		UIHelper.SetContent(m_LabelHairTitle, 791);
		UIHelper.SetContent(m_LabelFaceTitle, 791, true);

		// Runs after both prefabs are loaded, since MakeGridNum needs them; m_JobT here is
		// whatever value it holds at Awake.
		SetListInfo();
	}
	void OnEnable()
	{
		if (m_GridObj_LayerHair != null)
		{
			m_GridObj_LayerHair.GetComponent<UIGrid>().Reposition();
		}
		if (m_GridObj_LayerFace != null)
		{
			m_GridObj_LayerFace.GetComponent<UIGrid>().Reposition();
		}
		if (m_ScrollView_LayerHair != null)
			m_ScrollView_LayerHair.ResetPosition();
		
		if (m_ScrollView_LayerFace != null)
			m_ScrollView_LayerFace.ResetPosition();
	}
	void OnDestroy()
	{
		m_LabelHairTitle = null;
		m_LabelFaceTitle = null;
		Item_LayerHair = null;
		m_GridObj_LayerHair = null;
		m_ScrollView_LayerHair = null;
		Item_LayerFace = null;
		m_GridObj_LayerFace = null;
		m_ScrollView_LayerFace = null;
	}
	
	void Start()
	{
		if (m_ScrollView_LayerHair != null)
			m_ScrollView_LayerHair.ResetPosition();

		if (m_ScrollView_LayerFace != null)
			m_ScrollView_LayerFace.ResetPosition();
	}

	public void SetListInfo()
	{
		// Without both grids nothing is built and the indexes keep their previous values.
		if(m_GridObj_LayerHair == null || m_GridObj_LayerFace == null)
			return;
		
		int infoNum = FileManager.GetChHairUIDataNum();
		int infoNumFace = FileManager.GetChFaceUIDataNum();
		
		GameObject select = null;
		
		UIHelper.MakeGridNum(m_GridObj_LayerHair, infoNum, Item_LayerHair);
		
		for(int i=0; i<infoNum; ++i)
		{
			GameObject child = m_GridObj_LayerHair.transform.GetChild(i).gameObject;
			child.SetActive(true);
			child.transform.localScale = new Vector3(1, 1, 1);
			// SetJobT is sent before SetInfo because the unit's sprite lookup reads its job; ids
			// start at 1, so child i gets i+1.
			child.SendMessage("SetParent", gameObject);
			child.SendMessage("SetJobT", m_JobT);
			child.SendMessage("SetInfo", i+1);
			
			if (select == null)
			{
				select = child;
				child.SendMessage("Select", true);
			}
			else
			{
				child.SendMessage("Select", false);
			}
		}

		// Cleared so the face loop also highlights its own first entry, independent of the hair
		// list.
		select = null;	
		m_GridObj_LayerHair.GetComponent<UIGrid>().Reposition();
		SpringPanel.Begin(m_ScrollView_LayerHair.gameObject, Vector3.zero, 8.0f);


		UIHelper.MakeGridNum(m_GridObj_LayerFace, infoNumFace, Item_LayerFace);
		
		for(int i=0; i<infoNumFace; ++i)
		{
			GameObject child = m_GridObj_LayerFace.transform.GetChild(i).gameObject;
			child.SetActive(true);
			child.transform.localScale = new Vector3(1, 1, 1);
			child.SendMessage("SetParent", gameObject);
			child.SendMessage("SetJobT", m_JobT);
			child.SendMessage("SetInfo", i+1);

			if (select == null)
			{
				select = child;
				child.SendMessage("Select", true);
			}
			else
			{
				child.SendMessage("Select", false);
			}
		}

		m_GridObj_LayerFace.GetComponent<UIGrid>().Reposition();
		SpringPanel.Begin(m_ScrollView_LayerFace.gameObject, Vector3.zero, 8.0f);


		
		// Both indexes read 0 until a unit reports a selection.
		m_IndexHair = 0;
		m_IndexFace = 0;
	}
	
	public void SelectHair(int index)
	{
		SndManager.PlaySnd(161);

		m_IndexHair = index;

		// Looked up by name on every selection; when the scene object is absent only the highlight
		// changes.
		GameObject obj = GameObject.Find("_CharacterSelectScene");
		if(obj != null)
		{
			CharacterSelectScene cs = obj.GetComponent<CharacterSelectScene>();
			cs.ChangeHair(m_JobT, index);
		}

		int childNum = m_GridObj_LayerHair.transform.childCount;
		for(int i=0; i<childNum; i++)
		{
			Transform child = m_GridObj_LayerHair.transform.GetChild(i);
			GameObject go = child.gameObject;
			// Inactive children are skipped; child i matches id i+1, so selecting id 3 highlights
			// the third child and clears the rest.
			if( go != null && go.activeSelf == true )
			{
				if(i+1 == m_IndexHair)
				{
					go.SendMessage("Select", true);
				}
				else
				{
					go.SendMessage("Select", false);
				}
			}
		}
	}
	
	public void SelectFace(int index)
	{
		SndManager.PlaySnd(161);

		m_IndexFace = index;
		
		GameObject obj = GameObject.Find("_CharacterSelectScene");
		if(obj != null)
		{
			CharacterSelectScene cs = obj.GetComponent<CharacterSelectScene>();
			cs.ChangeFace(m_JobT, index);
		}
		
		// Same 1-based matching as SelectHair, applied to the face grid.
		int childNum = m_GridObj_LayerFace.transform.childCount;
		for(int i=0; i<childNum; i++)
		{
			Transform child = m_GridObj_LayerFace.transform.GetChild(i);
			GameObject go = child.gameObject;
			if( go != null && go.activeSelf == true )
			{
				if(i+1 == m_IndexFace)
				{
					go.SendMessage("Select", true);
				}
				else
				{
					go.SendMessage("Select", false);
				}
			}
		}
	}

	void Update ()
	{	
	}
}
