using UnityEngine;

/// <summary>
/// Shows its item panel after 1 s and its screen button after 4 s each time it is enabled, and
/// closes when the screen is pushed.
/// </summary>
public class TutorialUI : MonoBehaviour
{
	public GameObject			m_ItemRoot;			/// アイテム枠

	public UILabel[]			m_Labels;
	public int[]				m_TextIds;			/// 表示テキスト

	public GameObject			m_ScreenBtn;
	public UILabel				m_ScreenLabel;
	public int					m_ScreenTextId;

	public GameObject			m_FreeGachaBtnObj;

	protected int				m_Id;

	protected float				m_ActiveTimer;		/// 表示ディレイ用
	protected float				m_BtnActiveTimer;	/// ボタン表示タイマー

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		// Reset
		UIHelper.ResetUILabelContentArray( m_Labels );
		UIHelper.ResetUILabelContent( m_ScreenLabel );
	}

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable()
	{
		m_ItemRoot.SetActive( false );
		// Both timers restart on every enable so the delays repeat whenever the panel is shown
		// again.
		m_ActiveTimer = 1.0f;

		m_ScreenBtn.SetActive( false );
		m_BtnActiveTimer = 4.0f;

		if( m_FreeGachaBtnObj != null ) {
			int jobType = (int)PlayerDataManager.GetActiveJobT();

			Vector3 pos = m_FreeGachaBtnObj.transform.localPosition;
			// jobType indexes the position table directly, so every active job type needs an entry
			// there.
			pos.x = EnumDefine.m_JobTutorialRewardGachaBtnX[jobType];
			m_FreeGachaBtnObj.transform.localPosition = pos;
		}
	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable()
	{
		// sndSE:担当チュートリアル卒業
		SndManager.PlaySnd( 148 );
	}


	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy()
	{
		// アイテム枠(NGUI)
		for( int ii = 0; ii < m_Labels.Length; ii++ ) {
			m_Labels[ii] = null;
		}
		m_Labels = null;

		m_TextIds = null;
	}

	/// <summary>
	/// Sets the identifier.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void SetId( int id )
	{
		m_Id = id;
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		// テキスト反映
		for( int ii = 0; ii < m_Labels.Length; ii++ ) {
			// Labels without a matching text id keep the content reset in Awake.
			if( ii < m_TextIds.Length ) {
				UIHelper.SetLabelContent( m_Labels[ii], m_TextIds[ii] );
			}
		}
		UIHelper.SetLabelContent( m_ScreenLabel, m_ScreenTextId );
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		// Each timer only counts while its object is hidden, so it stops once shown and plays the
		// appear sound only once.
		if( m_ItemRoot.activeSelf == false ) {
			UpdateActive( Time.deltaTime );
		}

		if( m_ScreenBtn.activeSelf == false ) {
			UpdateScreenBtnActive( Time.deltaTime );
		}
	}

	/// <summary>
	/// Updates the active.
	/// </summary>
	/// <param name="delta">Delta.</param>
	protected void UpdateActive( float delta )
	{
		m_ActiveTimer -= delta;
		if( m_ActiveTimer <= 0.0f ) {
			m_ActiveTimer = 0.0f;

			m_ItemRoot.SetActive( true );

			// sndSE:PS操作デバイス出現
			SndManager.PlaySnd( 33 );
		}
	}

	/// <summary>
	/// Updates the screen button active.
	/// </summary>
	/// <param name="delta">Delta.</param>
	protected void UpdateScreenBtnActive( float delta )
	{
		m_BtnActiveTimer -= delta;
		if( m_BtnActiveTimer <= 0.0f ) {
			m_BtnActiveTimer = 0.0f;

			m_ScreenBtn.SetActive( true );
		}
	}

	/// <summary>
	/// Pushs the screen.
	/// </summary>
	public void PushScreen()
	{
		// 終了
		this.gameObject.SetActive( false );
	}
}
