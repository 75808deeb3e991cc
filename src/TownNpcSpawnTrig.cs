/*
 * When activated, spawns a batch of monsters evenly spaced on a circle around this object and
 * gives each one a controller and an NPC card. OnAction moves to SpawnMons, whose enter handler
 * spawns and then returns to Sleep, so each activation produces one batch. Spawning needs a
 * SphereCollider, because its radius sets the circle. A trigger with only a BoxCollider passes
 * Init but spawns nothing.
 */
using UnityEngine;

public class TownNpcSpawnTrig : _BaseTrig
{
    public enum eState
    {
        Sleep,
        SpawnMons,
    }

    public int m_Id             = 0;
    public TownNpcSpawnTrig.eState m_InitState = TownNpcSpawnTrig.eState.Sleep;
    public int m_MonId = 0;
    public int m_MonLv = 0;
    public EnumDefine.MonGrade m_MonGrade;
    public int m_MonCount = 0;
    protected SphereCollider m_SphereCol = null;
    protected BoxCollider m_BoxCol = null;

    public override void Init()
    {
        base.Init();

        this.m_SphereCol = this.gameObject.GetComponent<SphereCollider>();
        this.m_BoxCol = this.gameObject.GetComponent<BoxCollider>();

        if (this.m_SphereCol == null && this.m_BoxCol == null)
        {
            Debug.LogError("Not Set TownNpc Spawn Collider");
            return;
        }
        
        this.RegistState((int)TownNpcSpawnTrig.eState.SpawnMons, new StateFunc.EnterFunc(SpawnMons_Enter), null, null);

        this.ChangeState((int)m_InitState);
    }

    public override void OnAction()
    {
        this.ChangeState((int)TownNpcSpawnTrig.eState.SpawnMons);
    }

    protected void SpawnMonstersInSphere()
    {
        Vector3 centerPos = this.gameObject.transform.position;
        Vector3 spawnPos = Vector3.zero;
        float startAngle = 0.0f;
        // Spreads the monsters evenly around a full turn. For example, m_MonCount 4 gives 90
        // degrees, placing monsters at 0, 90, 180 and 270 degrees.
        float addAngle = (360.0f / (float)this.m_MonCount);

        // The first monster sits at m_Direction scaled by the collider's radius value. Each later
        // one is that offset rotated around the world Y axis.
        Vector3 offsetStartPos = (this.m_Direction * this.m_SphereCol.radius);

        for (int i = 0; i < this.m_MonCount; ++i)
        {
            Quaternion rotation = Quaternion.AngleAxis(startAngle, Vector3.up);

            Vector3 spawnOffsetPos = rotation * offsetStartPos;
            spawnPos = centerPos + spawnOffsetPos;

            startAngle += addAngle;

            // Each monster gets a fresh uid from ObjectManager, so every spawn in every batch has
            // a separate name.
            string uid = "Monster_" + ObjectManager.GetMonUid().ToString();
            GameObject monObj = ObjectManager.IssueMon(this.m_MonId, uid, this.m_MonGrade);

            monObj.SendMessage("SetTeamId", 0);
            monObj.SendMessage("SetLevel", this.m_MonLv);
            monObj.SendMessage("Enable", spawnPos);
            monObj.SendMessage("Look", this.m_Direction);
            monObj.SendMessage("SetCollisionMove", false);

            GameObject monCtrlObj = CtrlManager.IssueMonCtrl(monObj);
            monCtrlObj.SendMessage("SetAwake", true);

            // Each monster gets an NPC card under the town scene's card root, linked to the
            // monster's Npc001_Monster component.
            GameObject playerCard = ObjectManager.IssueNpcCard( PlayHelper.GetTownScene().m_PlayerCardRoot );
            playerCard.SendMessage( "SetNpcMon", monObj.GetComponent<Npc001_Monster>() );
        }
    }

    public void SpawnMons_Enter(StateParam param)
    {
        // With the training tower closed, monster id 10005 is never spawned, and the trigger
        // returns straight to Sleep.
        if (GeneralDefine.m_OpenTrainingTower == false && this.m_MonId == 10005)
        {
            ChangeState((int)TownNpcSpawnTrig.eState.Sleep);
            return;
        }
        // A negative m_MonId also skips spawning, as does a missing sphere collider.
        if (this.m_SphereCol && this.m_MonId >= 0)
        {
            SpawnMonstersInSphere();
        }

        // Returns to Sleep, so the next OnAction can enter SpawnMons again.
        ChangeState((int)TownNpcSpawnTrig.eState.Sleep);
    }
}
