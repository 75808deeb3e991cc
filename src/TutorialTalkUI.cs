using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Plays one actor's queued dialogue lines through a small state machine: Init, then AddTalkText
/// for each line, then SetEndHandler; the Idle delay and appear timer drive the rest from Update.
/// </summary>
public class TutorialTalkUI : MonoBehaviour
{
	public enum eState
	{
		Idle			= 0,
		AppearActor				,
		PrepareTalk				,
		TalkFirst				,
		TalkSecond				,
		WaitInput				,
		Next					,
		Epilogue				,
	};

	public GameObject			m_NextBtn;
	public GameObject			m_NameObj;
	public GameObject			m_NameDlgBG;
	public GameObject			m_TextObj;
	public GameObject			m_TextDlgBG;

	public UILabel				m_LabelName;
	public UILabel[]			m_LabelTexts;
	public UILabel				m_LabelTemp;            // 可変解決用
	public GameObject			m_SkipBtn;

	public GameObject[]			m_ActorSlots;

	protected int									m_CurState = 0;
	protected float									m_StateTimer;
	protected Dictionary<int, StateFunc>			m_StateFunc = new Dictionary<int, StateFunc>();

	protected bool									m_bReserveTalk;
	protected List<string>							m_TalkTextUp = new List<string>();		/// 会話内容
	protected List<string>							m_TalkTextDown = new List<string>();
	protected int									m_CurTalkIdx;

	protected GameObject							m_ActorSource;
	protected StoryActor							m_Actor;

	protected int									m_CurSlotIdx;
	
	protected float									m_DelayTimer;

	protected GameObject							m_EndHandlerObj;
	protected string								m_EndHandlerFuncName;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		UIHelper.ResetUILabelContent( m_LabelName );
		UIHelper.ResetUILabelContentArray( m_LabelTexts );
		UIHelper.ResetUILabelContent( m_LabelTemp );
	}

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable()
	{
		m_NextBtn.SetActive( false );
		m_NameObj.SetActive( false );
		m_TextObj.SetActive( false );
		m_SkipBtn.SetActive( false );

		m_TalkTextUp.Clear();
		m_TalkTextDown.Clear();

		// アクター削除
		for( int ii = 0; ii < m_ActorSlots.Length; ii++ ) {
			m_ActorSlots[ii].SetActive( true );

			// 別の親にいるStoryActorを削除
			StoryActor[] sa_list = m_ActorSlots[ii].GetComponentsInChildren<StoryActor>();
			for( int jj = 0; jj < sa_list.Length; jj++ ) {
				sa_list[jj].gameObject.transform.parent = null;
				sa_list[jj].gameObject.SetActive( false );
			}
		}

		m_EndHandlerObj = null;
	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable()
	{
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy()
	{
		m_NextBtn = null;
		m_LabelName = null;
		m_SkipBtn = null;
		for( int ii = 0; ii < m_LabelTexts.Length; ii++ ) {
			m_LabelTexts[ii] = null;
		}
		m_LabelTexts = null;
		m_StateFunc.Clear();
		m_Actor = null;
		m_ActorSource = null;
		m_EndHandlerObj = null;
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
	}

	/// <summary>
	/// Registrations the state.
	/// </summary>
	/// <param name="state">State.</param>
	/// <param name="enter">Enter.</param>
	/// <param name="update">Update.</param>
	/// <param name="exit">Exit.</param>
	protected void RegistState( int state, StateFunc.EnterFunc enter, StateFunc.UpdateFunc update, StateFunc.ExitFunc exit )
	{
		StateFunc func = new StateFunc();
		func.enterFunc = enter;
		func.updateFunc = update;
		func.exitFunc = exit;

		m_StateFunc.Add( state, func );
	}

	/// <summary>
	/// Changes the state.
	/// </summary>
	/// <param name="state">State.</param>
	/// <param name="param">Parameter.</param>
	public void ChangeState( int state, StateParam param = null )
	{
		if( m_StateFunc.ContainsKey( m_CurState ) && m_StateFunc[m_CurState].exitFunc != null ) {
			m_StateFunc[m_CurState].exitFunc();
		}

		if( m_StateFunc.ContainsKey( state ) && m_StateFunc[state].enterFunc != null ) {
			m_StateFunc[state].enterFunc( param );
		}

		m_CurState = state;
		m_StateTimer = 0.0f;
	}

	/// <summary>
	/// Gets the state of the cur.
	/// </summary>
	/// <returns>The cur state.</returns>
	public int GetCurState()
	{
		return m_CurState;
	}

	/// <summary>
	/// Init the specified actorId and slotIdx.
	/// </summary>
	/// <param name="actorId">Actor identifier.</param>
	/// <param name="slotIdx">Slot index.</param>
	public void Init( int actorId, int slotIdx, float delay = 0.0f )
	{
		// State登録
		m_StateFunc.Clear();
		// -1 is not a registered state, so the ChangeState to Idle below runs no exit function for
		// a stale state.
		m_CurState = -1;
		m_StateTimer = 0.0f;
		RegistState( (int)eState.Idle,			new StateFunc.EnterFunc( this.Idle_Enter ),				new StateFunc.UpdateFunc( this.Idle_Update ),		null );
		RegistState( (int)eState.AppearActor,	new StateFunc.EnterFunc( this.AppearActor_Enter ),		new StateFunc.UpdateFunc( this.AppearActor_Update ),null );
		RegistState( (int)eState.PrepareTalk,	new StateFunc.EnterFunc( this.PrepareTalk_Enter ),		new StateFunc.UpdateFunc( this.PrepareTalk_Update ),null );
		RegistState( (int)eState.TalkFirst,		new StateFunc.EnterFunc( this.TalkFirst_Enter ),		new StateFunc.UpdateFunc( this.TalkFirst_Update ),	null );
		RegistState( (int)eState.TalkSecond,	new StateFunc.EnterFunc( this.TalkSecond_Enter ),		new StateFunc.UpdateFunc( this.TalkSecond_Update ),	null );
		RegistState( (int)eState.WaitInput,		new StateFunc.EnterFunc( this.WaitInput_Enter ),		new StateFunc.UpdateFunc( this.WaitInput_Update ),	null );
		RegistState( (int)eState.Next,			new StateFunc.EnterFunc( this.Next_Enter ),				new StateFunc.UpdateFunc( this.Next_Update ),		null );
		RegistState( (int)eState.Epilogue,		new StateFunc.EnterFunc( this.Epilogue_Enter ),			new StateFunc.UpdateFunc( this.Epilogue_Update ),	null );

		m_bReserveTalk = false;
		m_TalkTextUp.Clear();
		m_TalkTextDown.Clear();
		m_CurTalkIdx = 0;

		// アクター情報を構築
		StoryActorData actorData = FileManager.findStoryActorData( actorId );
		// On a missing actor the method returns before entering Idle, so with m_CurState at -1
		// Update runs no state function and this UI stays inert.
		if( actorData == null ) {
			Debug.LogError( "Not Found ActorData: " + actorId );
			return;
		}

		// アクター名
		m_LabelName.text = actorData.Name;

		// アクターはスロットにアタッチ
		if( slotIdx >= 0 ) {
			// ソース準備
			if( m_Actor == null ) {
				// 復帰しない前提で演出中は保持する(使い回しするほどではないけど・・・)

				GameObject obj = null;
				GameObject prefab = null;
				// The loaded instance is kept for the rest of the presentation and reused by the
				// next Init rather than loaded again.
				UIHelper.LoadPrefabUIEx( null, ref obj, ref prefab, "UIs/StoryModeUI/", actorData.Res, "StoryModeUI.unity3d", true );
				m_Actor = prefab.GetComponent<StoryActor>();

				prefab.SetActive( false );
			} else {
				// A reused actor is first unparented and hidden so AttachActorSlot can move it to
				// the new slot; it reappears in AppearActor.
				m_Actor.transform.parent = null;
				m_Actor.gameObject.SetActive( false );
			}

			// 位置づけ
			AttachActorSlot( slotIdx );
		}

		// パラメータ保存
		m_CurSlotIdx = slotIdx;
		// Idle waits this many seconds before the actor appears; 0 moves on at the first Update.
		m_DelayTimer = delay;

		m_EndHandlerObj = null;
		m_EndHandlerFuncName = string.Empty;

		ChangeState( (int)eState.Idle );
	}

	/// <summary>
	/// Attachs the actor slot.
	/// </summary>
	/// <param name="slotIdx">Slot index.</param>
	protected void AttachActorSlot( int slotIdx )
	{
		if( m_Actor == null ) {
			return;
		}

		// スロットに移動
		m_Actor.SetAttachSlotType( (StoryActor.AttachSlotType)slotIdx );
		// slotIdx is used both as a StoryActor.AttachSlotType value and as an index into
		// m_ActorSlots, so it must be in range for both.
		m_Actor.transform.parent = m_ActorSlots[slotIdx].transform;
		m_Actor.transform.localPosition = Vector3.zero;
		m_Actor.transform.localRotation = Quaternion.identity;
		m_Actor.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	protected void Update()
	{
		UpdateState( Time.deltaTime );
	}

	/// <summary>
	/// Updates the state.
	/// </summary>
	/// <param name="delta">Delta.</param>
	protected void UpdateState( float delta )
	{
		if( m_StateFunc.ContainsKey( m_CurState ) && m_StateFunc[m_CurState].updateFunc != null ) {
			m_StateFunc[m_CurState].updateFunc( delta );
		}
	}

	/// <summary>
	/// Reserves the talk.
	/// </summary>
	/// <param name="text1">Text1.</param>
	/// <param name="text2">Text2.</param>
	protected void ReserveTalk( string text1, string text2 )
	{
		m_bReserveTalk = true;

		// The temp label receives both halves joined; the two visible labels start hidden at width
		// 0 and are widened by the talk states to reveal the text.
		m_LabelTemp.text = text1 + text2;
		m_LabelTexts[0].gameObject.SetActive( false );
		m_LabelTexts[1].gameObject.SetActive( false );
		m_LabelTexts[0].text = text1;
		m_LabelTexts[1].text = text2;
		m_LabelTexts[0].SetDimensions( 0, 55 );
		m_LabelTexts[1].SetDimensions( 0, 55 );
	}

	/// <summary>
	/// Adds the talk text.
	/// </summary>
	/// <param name="textId">Text identifier.</param>
	public void AddTalkText( int textId )
	{
		TextData textData = FileManager.findTextDataFromId( textId );
		if( textData == null ) {
			return;
		}

		// Up and down lists are always added to together, so one index addresses both halves of
		// the same line; a missing text id adds nothing.
		m_TalkTextUp.Add( textData.name );
		m_TalkTextDown.Add( textData.desc );
	}

	/// <summary>
	/// Sets the end handler.
	/// </summary>
	/// <param name="handler">Handler.</param>
	/// <param name="funcName">Func name.</param>
	public void SetEndHandler( GameObject handler = null, string funcName = "" )
	{
		m_EndHandlerObj = handler;
		m_EndHandlerFuncName = funcName;
	}

	/// <summary>
	/// Commands the talk.
	/// </summary>
	/// <returns><c>true</c>, if talk was commanded, <c>false</c> otherwise.</returns>
	public bool Command_Talk()
	{
		// Returns false with no state change when the queue is exhausted, so the caller decides
		// the next state.
		if( m_CurTalkIdx >= m_TalkTextUp.Count ) {
			return false;
		}

		ReserveTalk( m_TalkTextUp[m_CurTalkIdx], m_TalkTextDown[m_CurTalkIdx] );
		ChangeState( (int)eState.PrepareTalk );
		// The index advances after the line is reserved, so after the last line m_CurTalkIdx
		// equals the count and Next goes to Epilogue.
		m_CurTalkIdx++;

		return true;
	}

/// ----------------------------------------------- State Function

	/// <summary>
	/// Idles the enter.
	/// </summary>
	/// <param name="param">Parameter.</param>
	public void Idle_Enter( StateParam param )
	{
	}

	/// <summary>
	/// Idles the update.
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void Idle_Update( float delta )
	{
		m_StateTimer += delta;
		if( m_StateTimer >= m_DelayTimer ) {
			ChangeState( (int)eState.AppearActor );
			return;
		}
	}

	/// <summary>
	/// Appears the actor enter.
	/// </summary>
	/// <param name="param">Parameter.</param>
	public void AppearActor_Enter( StateParam param )
	{
		// A negative slot means no actor was attached, so nothing is shown; the text still plays.
		if( m_CurSlotIdx >= 0 ) {
			m_Actor.gameObject.SetActive( true );

			// 演出指示
			m_Actor.FadeIn();
		}
	}

	/// <summary>
	/// Appears the actor update.
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void AppearActor_Update( float delta )
	{
		m_StateTimer += delta;
		// One second is allowed for the actor's fade-in before the first line starts.
		if( m_StateTimer >= 1.0f ) {
			if( !Command_Talk() ) {
				ChangeState( (int)eState.Epilogue );
			}
			return;
		}
	}

	/// <summary>
	/// Prepares the talk enter.
	/// </summary>
	/// <param name="param">Parameter.</param>
	public void PrepareTalk_Enter( StateParam param )
	{
	}

	/// <summary>
	/// Prepares the talk update.
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void PrepareTalk_Update( float delta )
	{
		m_StateTimer += delta;
		if( m_StateTimer >= 0.3f ) {
			ChangeState( (int)eState.TalkFirst );
			return;
		}
	}

	/// <summary>
	/// Talks the first enter.
	/// </summary>
	/// <param name="param">Parameter.</param>
	public void TalkFirst_Enter( StateParam param )
	{
		m_bReserveTalk = false;

		m_NameObj.SetActive( true );
		TweenHelper.PlayAlpha( m_NameDlgBG, true, 0.15f, 0.0f, 1.0f, null, string.Empty );
		m_TextObj.SetActive( true );
		TweenHelper.PlayAlpha( m_TextDlgBG, true, 0.15f, 0.0f, 0.8f, null, string.Empty );
		m_LabelTexts[0].gameObject.SetActive( true );
	}

	/// <summary>
	/// Talks the first update.
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void TalkFirst_Update( float delta )
	{
		m_StateTimer += delta;

		float interval = 0.5f;
		if( m_StateTimer >= interval ) {
			// The final width is set explicitly because the last frame's rate can stop short of
			// 1.0.
			m_LabelTexts[0].SetDimensions( 1100, 55 );
			// An empty second half skips TalkSecond and goes straight to waiting for input.
			if( m_LabelTexts[1].text.Length > 0 ) {
				ChangeState( (int)eState.TalkSecond );
			} else {
				ChangeState( (int)eState.WaitInput );
			}
			return;
		} else {
			// Reveals the line by widening the label from 0 to 1100 over 0.5 s; at 0.25 s the
			// width is 550.
			float rate = m_StateTimer / interval;
			float width = 1100.0f * rate;
			m_LabelTexts[0].SetDimensions( (int)width, 55 );
		}
	}

	/// <summary>
	/// Talks the second enter.
	/// </summary>
	/// <param name="param">Parameter.</param>
	public void TalkSecond_Enter( StateParam param )
	{
		m_LabelTexts[1].gameObject.SetActive( true );
	}

	/// <summary>
	/// Talks the second update.
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void TalkSecond_Update( float delta )
	{
		m_StateTimer += delta;

		float interval = 0.5f;
		if( m_StateTimer >= interval ) {
			m_LabelTexts[1].SetDimensions( 1100, 55 );
			ChangeState( (int)eState.WaitInput );
			return;
		} else {
			float rate = m_StateTimer / interval;
			float width = 1100.0f * rate;
			m_LabelTexts[1].SetDimensions( (int)width, 55 );
		}
	}

	/// <summary>
	/// Waits the input enter.
	/// </summary>
	/// <param name="param">Parameter.</param>
	public void WaitInput_Enter( StateParam param )
	{
		// Both branches show the same button, so the last line and earlier lines wait the same
		// way.
		if( m_CurTalkIdx >= m_TalkTextUp.Count ) {
			m_NextBtn.SetActive( true );
		} else {
			m_NextBtn.SetActive( true );
		}
	}

	/// <summary>
	/// Waits the input update.
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void WaitInput_Update( float delta )
	{
	}

	/// <summary>
	/// Next the enter.
	/// </summary>
	/// <param name="param">Parameter.</param>
	public void Next_Enter( StateParam param )
	{
	}

	/// <summary>
	/// Next the update.
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void Next_Update( float delta )
	{
		m_StateTimer += delta;
		if( m_StateTimer >= 0.3f ) {
			if( m_CurTalkIdx >= m_TalkTextUp.Count ) {
				ChangeState( (int)eState.Epilogue );
			} else {
				// 会話を進める
				Command_Talk();
			}
			return;
		}
	}

	/// <summary>
	/// Epilogues the enter.
	/// </summary>
	/// <param name="param">Parameter.</param>
	public void Epilogue_Enter( StateParam param )
	{
		// 入力を無効化
		m_NextBtn.SetActive( false );

		// フェードアウト開始
		if( m_Actor != null && m_CurSlotIdx >= 0 ) {
			m_Actor.FadeOut();
		}
	}

	/// <summary>
	/// Epilogues the update.
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void Epilogue_Update( float delta )
	{
		m_StateTimer += delta;

		float interval = 0.5f;
		if( m_StateTimer >= interval ) {
			// Disabling this object stops Update, so the handler below is sent exactly once;
			// OnEnable clears it again next time.
			gameObject.SetActive( false );

			// 演出を次に進める
			if( m_EndHandlerObj != null ) {
				// SendMessage by name; an empty name or a receiver without that method gets no
				// call here.
				m_EndHandlerObj.SendMessage( m_EndHandlerFuncName );
			}
			return;
		}
	}

	/// <summary>
	/// Pushs the buton.
	/// </summary>
	public void PushNextBtn()
	{
		// Label
		m_LabelTexts[0].text = string.Empty;
		m_LabelTexts[1].text = string.Empty;
		m_LabelTexts[0].gameObject.SetActive( false );
		m_LabelTexts[1].gameObject.SetActive( false );
		m_LabelTexts[0].SetDimensions( 0, 55 );
		m_LabelTexts[1].SetDimensions( 0, 55 );

		// ダイアログ
		m_NameObj.SetActive( false );
		m_TextObj.SetActive( false );

		m_NextBtn.SetActive( false );

		// Clears and hides everything for the current line before Next waits 0.3 s and either
		// reserves the following line or ends.
		ChangeState( (int)eState.Next );
	}
}
