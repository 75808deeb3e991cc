/*
 * Shows one difficulty row in the selection popup. SetInfo fills its label, icon and description
 * and starts it deselected. SetSelect then shows or hides the highlight object when the parent
 * popup changes the selection.
 */
using UnityEngine;

public class Popup_PosAdventDifficulty_UnitUI : MonoBehaviour
{
	public UILabel	m_LabelDiff;
	public UISprite	m_ImgSprite;
	public UILabel	m_LabelDesc;
	
	public GameObject m_SelectObj;
	
	void Awake()
	{
		UIHelper.ResetUILabelContent( m_LabelDiff );
		UIHelper.ResetUILabelContent( m_LabelDesc );
	}

	void OnDestroy()
	{
		m_LabelDiff				= null;
		m_ImgSprite				= null;
		m_LabelDesc 			= null;
		m_SelectObj				= null;
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	/// <summary>
	/// The difficulty value indexes the shared ID and desc-flag tables. The icon comes from the
	/// atlas named in the data. The row is deselected so the parent can highlight exactly one row
	/// afterwards.
	/// </summary>
	public void SetInfo( PosAdventData data )
	{
		int msgNameID = EnumDefine.m_PosAdventDiffTID[(int)data.Diff];
		bool bDesc	= EnumDefine.m_PosAdventDiffTDesc[(int)data.Diff];

		UIHelper.SetLabelContent( m_LabelDiff, msgNameID, bDesc );
		
		UIAtlas atlasBtn	= UIHelper.LoadAtlas("UIs/__Basic/", data.AtlasName_Small, "BasicUI.unity3d" );
		m_ImgSprite.atlas	= atlasBtn;
		m_ImgSprite.spriteName	= data.SpriteName_Small;
		
		UIHelper.SetLabelContent( m_LabelDesc, data.NameID, false );
		
		m_SelectObj.SetActive(false);
	}
	
	public void SetSelect( bool bSelect )
	{
		if( bSelect )
		{
			m_SelectObj.SetActive(true);
		}
		else
		{
			m_SelectObj.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
