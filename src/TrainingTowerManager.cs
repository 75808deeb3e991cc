/*
 * Drives the training-tower stage map. It builds a vertical stack of layer objects once, moves one
 * shared set of stage nodes and the camera target to the current layer, lights the nodes from the
 * player's clear progress, and places the hero model on the next stage to play. SetInfo must run
 * before the other entry points, because it builds the layers, saves the hero's town transform for
 * PushBackBtn and picks the start layer. Each frame Update first checks for a vertical swipe and
 * only treats a release as a node tap when no swipe happened.
 */
using UnityEngine;
using System.Collections.Generic;


public class TrainingTowerManager : MonoBehaviour
{
    /// <summary>
    /// Nodes per layer; a node's global zero-based stage index is node index + layer × this value,
    /// so node 3 on layer 2 is index 23.
    /// </summary>
    protected int m_iMaxlayerCount = 10;
	/// <summary>
	/// Layer count, set in Awake as the tower's max stage value divided by 10 with integer
	/// division, so 57 gives 5 layers.
	/// </summary>
	protected int m_iToplayer = 0;

	/// <summary>
	/// Local z spacing between built layers, taken from the bottom prefab's z scale.
	/// </summary>
	protected float m_fLayerDistance = 0.0f;

    public Camera m_UiCamera;

    public GameObject m_ObjTrainingTowerStageMap_Top;
    public GameObject m_ObjTrainingTowerStageMap_Middle;
	public GameObject m_ObjTrainingTowerStageMap_Under;

    /// <summary>
    /// One node map reused for every layer; SetCameraPos moves it onto the current layer instead of
    /// each layer holding its own nodes.
    /// </summary>
    public GameObject m_ObjTrainingTowerStageMap;

    public GameObject[] m_ObjStageNodePos;
    /// <summary>
    /// Cleared and uncleared visuals per node, indexed like the node index; SetStageNode leaves one
    /// of each pair active.
    /// </summary>
    public GameObject[] m_ObjStageOn;
    public GameObject[] m_ObjStageOff;

    /// <summary>
    /// Built layer instances; the list index equals the layer number, so its count bounds
    /// ChangeLayer.
    /// </summary>
    private List<GameObject> m_ObjLayerList = new List<GameObject>();

    /// <summary>
    /// Screen position of the last recorded press; Vector3.zero means no press is pending, so a
    /// press exactly at screen (0,0) counts as none.
    /// </summary>
    protected Vector3		m_SwipeTouchStartPos;

	EnumDefine.StageClearT	m_SelectedStageClearType;

    private TownScene m_TownScene = null;
    private TrainingTowerSelectStageUI m_TownSceneSelectUi = null;

	bool					 binit = false;

	//초기의 겹침 방지 시간.
	protected float m_SwipeCheckTimer = 0.0f;
	protected bool m_bPossibleSwipe = false;
	/// <summary>
	/// Lets Update skip the node tap on the same release that ended a swipe.
	/// </summary>
	bool m_bSwipedThisFrame = false;

    int m_iCurrentLayer = 0;
    int m_iCurStage = 0;

    /// <summary>
    /// Cleared while the camera moves between layers, so ChangeLayer ignores input until
    /// OnFinishedMoveCam.
    /// </summary>
    bool m_PossibleMove = false;

    public int GetLayer { get { return m_iCurrentLayer; } }
    public int GetMaxLayer { get { return m_iMaxlayerCount; } }


    /// <summary>
    /// Hero's town transform, saved by SetPosition and restored in PushBackBtn.
    /// </summary>
    Vector3 m_posTownHero;
    Quaternion m_rotTownHero;
    Vector3 m_scaleTownHero;
    /// <summary>
    /// True while the current press started on PF_LineChat.
    /// </summary>
    bool m_bLineChat = false;

    /// <summary>
    /// Compares the last tapped node's global zero-based index with the cleared stage ID: with 23
    /// cleared, on layer 2 node 3 (index 23) passes and node 4 (index 24) does not.
    /// </summary>
    bool IsPossibleStage()
    {
        int igetstage = PlayerDataManager.GetTrainingClearStageID();

        if (m_iCurStage + (m_iCurrentLayer * m_iMaxlayerCount) > igetstage)
            return false;

        return true;
    }

	/// <summary>
	/// Drops references to the map prefabs and node arrays.
	/// </summary>
	void OnDestroy()
	{
		m_ObjTrainingTowerStageMap_Top = null;
		m_ObjTrainingTowerStageMap_Middle = null;
		m_ObjTrainingTowerStageMap_Under = null;
		m_ObjTrainingTowerStageMap = null;

		for (int i = 0; i < m_ObjStageNodePos.Length; i++)
			m_ObjStageNodePos[i] = null;

		m_ObjStageNodePos = null;

		for (int i = 0; i < m_ObjStageOn.Length; i++)
			m_ObjStageOn[i] = null;

		m_ObjStageOn = null;

		for (int i = 0; i < m_ObjStageOff.Length; i++)
			m_ObjStageOff[i] = null;

		m_ObjStageOff = null;
	}

    void Awake()
    {
        int maxlayerstage = FileManager.GetTrainingTowerMaxLayer();

        m_iToplayer = maxlayerstage / 10;

        m_UiCamera = GameObject.Find("Camera").gameObject.GetComponent<Camera>();

        GameObject under = m_ObjTrainingTowerStageMap_Under;

        m_fLayerDistance = under.transform.localScale.z;

        m_bPossibleSwipe = true;

        // Later methods use m_TownScene and m_TownSceneSelectUi without null checks, so this scene
        // object is expected to exist.
        GameObject townscene = GameObject.Find("_TownScene");

        if (townscene != null)
        {
            m_TownScene = townscene.GetComponent<TownScene>();

            m_TownSceneSelectUi = m_TownScene.GetTrainingTowerSelectStageUI().GetComponent<TrainingTowerSelectStageUI>();
            m_TownSceneSelectUi.SetTrainingTowerManager(this);
        }
    }

    void Update()
    {
        // Swipe comes first so that a release ending a swipe does not also open a stage's info.
        m_bSwipedThisFrame = false;
        CheckSwipe(Time.deltaTime);
        if (!m_bSwipedThisFrame)
            CheckStageNodeTouch(Time.deltaTime);    
    }

    public void SetInfo()
    {
		// Layers are built only on the first call; later calls reuse them and only refresh the
		// hero, the layer and the nodes.
		if(binit == false)
		{
			binit = true;
            MakeTower(m_iToplayer);
		}

        m_PossibleMove = true;

        // Must run before CharacterCamera moves and rescales the hero.
        SetPosition();

        SetStartLayer();

        m_TownSceneSelectUi.SetInfo();

        // Needed again because the SetStageNode call inside SetCameraPos ran before
        // m_iCurrentLayer was updated.
        SetStageNode();
    }

    void SetPosition()
    {
        GameObject myhero = ObjectManager.m_MyHero;

        m_posTownHero = myhero.transform.position;
        m_rotTownHero = myhero.transform.rotation;
        m_scaleTownHero = myhero.transform.localScale;
    }

    /// <summary>
    /// Starts on the layer holding the next unplayed stage, looking up the cleared count plus one
    /// capped at the last stage: with 5 layers, 23 cleared looks up 24 and 50 cleared looks up 50.
    /// The data's one-based Layer is made zero-based, and missing data falls back to layer 0.
    /// </summary>
    void SetStartLayer()
    {
        int igetstage = PlayerDataManager.GetTrainingClearStageID();

        int iLayer = 0;

        TrainingTowerStageData data = FileManager.findTrainingTowerStageDataFromId((int)Mathf.Min(m_iToplayer *m_iMaxlayerCount, igetstage + 1), true);

        if (data != null)
        {
            iLayer = data.Layer - 1;
        }
        
        SetCameraPos(iLayer);

        // Assigned after SetCameraPos, so the node refresh inside that call still sees the
        // previous layer.
        m_iCurrentLayer = iLayer;
    }

    /// <summary>
    /// With layer 2 and 23 cleared, nodes 0–2 and node 3 (index 23, the next to play) are lit,
    /// nodes 4–9 stay off, and the hero stands on node 3 facing node 4.
    /// </summary>
    void SetStageNode()
    {
        int igetstage = PlayerDataManager.GetTrainingClearStageID();

        int nextstage = 0;
        int stagecount = 0;

        for(int i=0; i< m_ObjStageOn.Length; i++)
        {
            // When every stage is cleared and the top layer is shown, the hero goes on the last
            // node; both positions are equal there, so it faces left.
            if (igetstage == m_iToplayer * m_iMaxlayerCount && m_iCurrentLayer + 1 == m_iToplayer)
            {
                m_ObjStageOff[i].SetActive(true);
                m_ObjStageOn[i].SetActive(false);

                if (i == m_ObjStageOn.Length - 1)
                    CharacterCamera(m_ObjStageOn[i].transform.position, m_ObjStageOn[i].transform.position);
            }

            int plus = (int)Mathf.Min(i , m_ObjStageOn.Length - 1);
            stagecount = i + (m_iCurrentLayer * m_iMaxlayerCount);
            // Clamped so the last node points at itself.
            nextstage = (int)Mathf.Min(plus + 1, m_ObjStageOn.Length - 1);

            m_ObjStageOff[i].SetActive(true);
            m_ObjStageOn[i].SetActive(false);

            // A fresh player on the bottom layer gets node 0 lit and the hero facing node 1, which
            // needs at least two nodes.
            if (igetstage == 0 && i == 0 && m_iCurrentLayer == 0)
            {
                m_ObjStageOn[i].SetActive(true);
                m_ObjStageOff[i].SetActive(false);
                CharacterCamera(m_ObjStageOn[i].transform.position, m_ObjStageOn[i + 1].transform.position);
                continue;
            }
		
            if (stagecount < igetstage)
            {
                m_ObjStageOn[i].SetActive(true);
                m_ObjStageOff[i].SetActive(false);
            }

            if (stagecount == igetstage)
            {
                m_ObjStageOn[i].SetActive(true);
                m_ObjStageOff[i].SetActive(false);
                CharacterCamera(m_ObjStageOn[plus].transform.position, m_ObjStageOn[nextstage].transform.position);
            }

        }
    }

    /// <summary>
    /// Uses the hero model as a marker: offset −0.5 on x and +1 on z, uniform scale 3.5, facing +x
    /// when the next node lies further right and −x otherwise, muted and playing Move.
    /// </summary>
    void CharacterCamera(Vector3 curpos, Vector3 nextpos)
    {
        GameObject myhero = ObjectManager.m_MyHero;
        _BaseHero herotype = ObjectManager.m_MyHeroScript;

        Vector3 hero_pos;
        Vector3 hero_scale = new Vector3();
        Quaternion hero_quaternion;

        hero_pos = curpos;
        myhero.transform.position = Vector3.zero;
        myhero.transform.rotation = new Quaternion(0, 0, 0, 0);

        hero_scale.x = hero_scale.y = hero_scale.z = 3.5f;

        hero_pos.x =  hero_pos.x - 0.5f;
        hero_pos.z =  hero_pos.z + 1.0f;

        float fdir = nextpos.x - curpos.x;

        Vector3 lookat;

        if (fdir > 0)
        {
            lookat = Vector3.right;
            lookat.y = 0.5f;
        }
        else
        {
            lookat = Vector3.left;
            lookat.y = 0.5f;
        }

        hero_quaternion = Quaternion.LookRotation(lookat, Vector3.forward);

        myhero.transform.position = hero_pos;
        myhero.transform.localRotation = hero_quaternion;
        myhero.transform.localScale = hero_scale;

        herotype.SetMute(true);
        herotype.PlayAni("Move", 0.0f, false, 1.0f);
    }

    /// <summary>
    /// Instantiates ilayercount layers under this object, i × m_fLayerDistance apart on local z.
    /// The first uses the bottom prefab, the last the top prefab and the rest the middle one; with
    /// a count of 1 only the bottom prefab is used.
    /// </summary>
    void MakeTower(int ilayercount)
    {
        GameObject mapobj = null;

        for (int i = 0; i < ilayercount ; i++)
        {
            if (i == 0)
            {
                mapobj = m_ObjTrainingTowerStageMap_Under;
            }
			else if(i == ilayercount - 1)
			{
				mapobj = m_ObjTrainingTowerStageMap_Top;
			}
            else
            {
                mapobj = m_ObjTrainingTowerStageMap_Middle;
            }

            GameObject layer = (GameObject)GameObject.Instantiate(mapobj);

            layer.transform.parent = gameObject.transform;
            layer.transform.localPosition = new Vector3(0, 0, i * m_fLayerDistance);
            
            m_ObjLayerList.Add(layer);
        }
    }

    /// <summary>
    /// Runs only while the select-stage UI is the top popup. The release raycasts the main camera
    /// against the StageNode layer and parses the text after the collider name's last underscore,
    /// so a name ending in _3 on layer 2 opens one-based stage 24; a non-numeric suffix makes
    /// int.Parse throw.
    /// </summary>
    void CheckStageNodeTouch(float ftime)
    {
        if (UIHelper.GetCurrentTopPopup() != m_TownScene.GetTrainingTowerSelectStageUI())
        {
            return;
        }

        if(Input.GetMouseButtonUp(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

			if(Physics.Raycast(ray, out hit, 1000, 1 << LayerMask.NameToLayer("StageNode")))
			{
				string[] sptemp = hit.collider.gameObject.name.Split('_');
                m_iCurStage = int.Parse(sptemp[sptemp.Length - 1]);

                int igetstage = PlayerDataManager.GetTrainingClearStageID();

                SndManager.PlaySnd(33);

                ShowStageInfo(m_iCurStage + (m_iCurrentLayer * m_iMaxlayerCount) + 1);
			}
		}
    }

    /// <summary>
    /// Hides the town's other sub-UIs, then passes the stage to the info UI through an Init
    /// message.
    /// </summary>
    void ShowStageInfo(int istage)
    {
        m_TownScene.AllHideSubUI();

        m_TownScene.GetTrainingTowerStageInfoUI().SetActive(true);
        m_TownScene.GetTrainingTowerStageInfoUI().SendMessage("Init", istage);
    }

    /// <summary>
    /// A vertical drag of at least 50 pixels becomes a layer request. The timer runs even while
    /// this UI is not on top, and every release with a recorded press resets it, so the next swipe
    /// needs a full second.
    /// </summary>
    void CheckSwipe(float ftime)
    {
        m_SwipeCheckTimer += ftime;

        if (UIHelper.GetCurrentTopPopup() != m_TownScene.GetTrainingTowerSelectStageUI())
        {
            return;
        }

        if (m_bPossibleSwipe == false)
        {
            return;
        }

        if (m_SwipeCheckTimer < 1.0f)
            return;

        if (Input.GetMouseButtonDown(0))
        {
            if (m_bLineChat)
            {
                m_bLineChat = false;
            }

            Ray ray = m_UiCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            // A press on PF_LineChat records no start, so its release stops at the zero check.
            if (Physics.Raycast(ray, out hit, 1000))
            {
                if (hit.transform.name == "PF_LineChat")
                {
                    m_bLineChat = true;
                    return;
                }
            }

            m_SwipeTouchStartPos = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Also ends a release whose press came while swipes were blocked.
            if (m_SwipeTouchStartPos == Vector3.zero)
                return;

            m_SwipeCheckTimer = 0f;

            float distance = Vector3.Distance(m_SwipeTouchStartPos, Input.mousePosition);

            if (distance >= 50f)
            {
				// Only the vertical screen delta stays in y: dragging from (100,300) to (100,200)
				// gives y = −100, so PushUpBtn runs, while an upward drag runs PushDownBtn.
				Vector3 vector = Input.mousePosition - m_SwipeTouchStartPos;
				Vector3 vDir = vector;
				vDir.x = 0.0f;
				vDir.z = vector.x;
				vDir.Normalize();

                if (m_bLineChat)
                {
                    m_bLineChat = false;
                    return;
                }

				m_bSwipedThisFrame = true;

				if (vDir.y > 0)
				{
					PushDownBtn();
				}
				else
				{
					PushUpBtn();
				}
            }

            // Cleared on every release, short taps included, so each release needs a new press.
            m_SwipeTouchStartPos = Vector3.zero;
        }
    }

    public void PushDownBtn()
    {
        m_TownSceneSelectUi.PushDownBtn();
    }

    public void PushUpBtn()
    {
        m_TownSceneSelectUi.PushUpBtn();
    }

    /// <summary>
    /// Undoes the marker setup from SetInfo: town transform, idle animation, sound and pet state.
    /// </summary>
    public void PushBackBtn()
    {
        ObjectManager.m_MyHero.transform.position = m_posTownHero;
        ObjectManager.m_MyHero.transform.rotation = m_rotTownHero;
        ObjectManager.m_MyHero.transform.localScale = m_scaleTownHero;

        ObjectManager.m_MyHeroScript.PlayAni("Idle", 0.0f, false, 1.0f);
        ObjectManager.m_MyHeroScript.SetMute(false);
        ObjectManager.m_MyHeroScript.RefreshEquipedPetState();
    }

    /// <summary>
    /// Steps one layer within 0 and the built count minus one. It then clears m_PossibleMove and
    /// hides the select UI, so further calls do nothing until OnFinishedMoveCam.
    /// </summary>
    public void ChangeLayer(bool IsMoveUp)
    {
        if(!m_PossibleMove)
            return;

        if (IsMoveUp)
        {
            if (m_iCurrentLayer + 1 >= m_ObjLayerList.Count) 
                return;

            m_iCurrentLayer++;
        }
        else
        {
            if(m_iCurrentLayer - 1 < 0)
                return;

            m_iCurrentLayer--;
        }
        
        m_PossibleMove = false;

        m_TownSceneSelectUi.HideUI(true);

        SetCameraPos(m_iCurrentLayer);

        m_TownSceneSelectUi.SetStageRank();

        SndManager.PlaySnd(148);
    }

    /// <summary>
    /// Points the town's tower camera at the layer object and moves the shared node map onto it;
    /// iLayer must index m_ObjLayerList.
    /// </summary>
    void SetCameraPos(int iLayer)
    {
        m_TownScene.SetTrainingTowerCamRef(m_ObjLayerList[iLayer], true);

        m_ObjTrainingTowerStageMap.transform.localPosition = m_ObjLayerList[iLayer].transform.localPosition;

        SetStageNode();
    }

    /// <summary>
    /// Re-enables layer changes and shows the select UI again with its stage name refreshed.
    /// </summary>
    public void OnFinishedMoveCam()
    {
        m_PossibleMove = true;

        m_TownSceneSelectUi.HideUI(false);

        m_TownSceneSelectUi.RefleshStageName();
    }
}
