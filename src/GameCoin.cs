/*
 * Drives a dropped coin through three states. Pop flings it in a random horizontal direction with
 * its collider off, Idle turns the collider on, and Pulling steers it toward the player's hero.
 * Touching the player's own hero plays a sound and flags the coin for removal, and the base item
 * class then returns it to the pool.
 */
using UnityEngine;

public class GameCoin : _BaseGameItem 
{   
    public enum eState
    {
        None = 0,
        Pop,
        Idle,
        Pulling,
        Max
    }

    protected SphereCollider m_SphereCol;

    public override void Init(int uid)
    {        
        base.Init(uid);

        m_SphereCol = gameObject.GetComponent<SphereCollider>();

        // The enter and update handlers are registered by state id. No exit handlers are given.
        RegistState((int)eState.Pop, new StateFunc.EnterFunc(Pop_Enter),
                                     new StateFunc.UpdateFunc(Pop_Update),
                                     null);

        RegistState((int)eState.Idle, new StateFunc.EnterFunc(Idle_Enter),
                                      new StateFunc.UpdateFunc(Idle_Update),
                                      null);

        RegistState((int)eState.Pulling, new StateFunc.EnterFunc(Pulling_Enter),
                                       new StateFunc.UpdateFunc(Pulling_Update),
                                       null);
    }

    public override void Enable(Vector3 pos)
    {
        base.Enable(pos);

        // Each enabled coin restarts at Pop, so a coin reused from the pool scatters again.
        ChangeState((int)eState.Pop);
    }
    
    protected void OnTriggerEnter(Collider collision)
    {
        // Only objects on the TypeRedEvent layer that carry a _BaseCharacter whose name is the
        // player's hero collect the coin. Anything else passes through.
        if (collision.gameObject.layer != (int)GameDefine.eLayerType.TypeRedEvent)
        {
            return;
        }

        _BaseCharacter player = collision.gameObject.GetComponent<_BaseCharacter>();
        if (player == null)
        {
            return;
        }

        if (PlayHelper.IsMyHero(player.GetName()) == false)
        {
            return;
        }

        SndManager.PlaySnd((int)FileManager.eSND.ETC_COIN, gameObject);        
        // Removal is deferred: _BaseGameItem.UpdateObj sees this flag on its next update and pays
        // the object back.
        m_bReserveRemove = true;
    }

    public void Pop_Enter(StateParam param)
    {
        // The collider stays off while the coin flies out, so it cannot be collected until
        // Idle_Enter turns it back on.
        m_SphereCol.enabled = false;
        PlayAni(GameItemDefine.m_PopAniName);

        float rnd = Random.Range(0f, 360f);
        Quaternion dir = Quaternion.AngleAxis(rnd, Vector3.up);
        
        Vector3 rndDir = dir * Vector3.forward;
        // Speed is drawn from 5 to 20 along a heading drawn from 0 to 360 degrees around the up
        // axis.
        float rndSpeed = Random.Range(5f, 20f);

        Look(rndDir);
        
        rigidbody.velocity = (rndDir * rndSpeed);
    }

    public void Pop_Update(float delta)
    {
        m_StateTimer += delta;
        // After 0.5 s of scatter the coin settles into Idle. Idle lasts 0.3 s before pulling
        // starts.
        if (m_StateTimer >= 0.5f)
        {
            ChangeState((int)eState.Idle);
            return;
        }
    }

    public void Idle_Enter(StateParam param)
    {
        PlayAni(GameItemDefine.m_IdleAniName, 0, true, 2.0f);
        m_SphereCol.enabled = true;
    }

    public void Idle_Update(float delta)
    {
        m_StateTimer += delta;
        if (m_StateTimer >= 0.3f)
        {
            ChangeState((int)eState.Pulling);
        }
    }

    public void Pulling_Enter(StateParam param)
    {        
    }

    public void Pulling_Update(float delta)
    {
        // While the hero cannot take items, the velocity is left unchanged. Once it can, the coin
        // is pushed straight at the hero at 15 units per second, and the heading is recomputed
        // every update.
        if (m_MyHero.IsPossibleGetItem())
        {            
            Vector3 targetDir = m_MyHero.transform.position - gameObject.transform.position;
            targetDir.Normalize();
            rigidbody.velocity = targetDir * 15.0f;
        }
    }
}
