/*
 * Gives scene objects an id, name and type, plus a table of per-command message handlers. Init
 * resets that state, subclasses register handlers, and OnObjMsg dispatches commands to them.
 * Unity's Update and OnDestroy are forwarded to virtual hooks.
 */
using UnityEngine;
using System.Collections.Generic;

public class _BaseObject : MonoBehaviour
{
	public delegate void OnMsgFunc(BaseMsgData baseData);

	// State ids every object kind shares (the values of _BaseCharacter.eState).
	public enum eState
	{
		Idle = 3,
		IDLE = Idle,
	}
		
	protected int m_Uid ;
	protected string m_Name;
	protected int m_Id;
	
	protected bool m_bReserveRemove ;
	
	protected EnumDefine.ObjType m_ObjType;
	
	protected Dictionary<eCmd,OnMsgFunc> m_MsgFuncs = new Dictionary<eCmd, OnMsgFunc>();
	
	public EnumDefine.ObjType GetObjType()
	{
		return   m_ObjType ;
	}

	void OnDestroy()
	{
		OnObjectDestroy();
	}

	public int GetUid()
	{

		return m_Uid;
	}

	public void SetName(string name)
	{
		m_Name = name ;
		gameObject.name = name ;
	}

	public string GetName()
	{
		return m_Name;
	}

	public void SetId(int id)
	{
		m_Id = id;
	}

	public int GetId()
	{
		return m_Id;
	}

    public virtual void OnObjectDestroy()
	{
	}

	/// <summary>
	/// Clears the handler table and resets the type to None, so a reinitialised object starts with
	/// no handlers.
	/// </summary>
	public virtual void Init(int uid )
	{
		m_Uid = uid ;
		m_ObjType = EnumDefine.ObjType.None;

		m_MsgFuncs.Clear();
	}

	/// <summary>
	/// Also clears the pending-removal flag.
	/// </summary>
	public virtual void Enable(Vector3 pos)
	{
		gameObject.transform.position = pos;

		m_bReserveRemove = false;
	}

	public virtual void Disable()
	{
	}
	
	/// <summary>
	/// Dictionary.Add throws on an already registered cmd, so each command gets one handler per
	/// Init.
	/// </summary>
	protected   void RegistMsgHandler( eCmd cmd, OnMsgFunc func )
	{
		m_MsgFuncs.Add( cmd , func );
	}

	public void OnObjMsg( eCmd cmd ,BaseMsgData baseData )
	{
		// Commands without a handler are ignored.
		if (m_MsgFuncs.ContainsKey(cmd))
        {
            m_MsgFuncs[cmd](baseData);
        }
	}
	
	// Update is called once per frame
	protected void Update () 
	{
		UpdateObj(Time.deltaTime);
	}

	protected virtual void UpdateObj(float delta)
	{
	}
}
