/*
 * Shows a debuff icon over a character in UI space. Init blanks the icon, and RefreshPosition
 * reparents the effect under the object named PlayerNameRoot and places it over the target.
 */
using UnityEngine;

public class DebuffBlockEff : BaseEff 
{
	public UISprite m_SprDebuff;

	public override void Init(int uid)
	{
		base.Init (uid);

		m_SprDebuff.spriteName = string.Empty;
	}

	public void SetDebuffType(EnumDefine.DebuffT debuffT)
	{
		m_SprDebuff.spriteName = PlayHelper.GetDebuffSprName(debuffT);
	}

	public void RefreshPosition(_BaseCharacter target)
	{
		if(target == null)
		{
			return;
		}
		
		GameObject nameRootObj = GameObject.Find("PlayerNameRoot");
		if(nameRootObj == null)
		{
			return;
		}
		
		gameObject.transform.parent = nameRootObj.transform;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localRotation = Quaternion.identity;
		gameObject.transform.localScale = Vector3.one;
		
		Vector3 vPos = Vector3.zero;
		Vector3 screenPos = Vector3.zero;
		
		screenPos = Camera.main.WorldToScreenPoint(target.transform.position);
		// A point behind the camera comes back with z at or below zero and is mirrored in x and y.
		if (screenPos.z <=0)
		{
			screenPos.x *= -1;
			screenPos.y *= -1;
		}
		
		vPos = Vector3.zero;
		if(GeneralDefine.m_bNeedScreenAdjust)
		{
			float adjustX = (float)GeneralDefine.m_UIDefaultW / (float)Screen.width;
			float adjustY = (float)GeneralDefine.m_UIDefaultH / (float)Screen.height;
			
			vPos.x = screenPos.x * adjustX;
			vPos.y = screenPos.y * adjustY;
		}
		else
		{
			// With m_UIDefaultH 720 on a 1440-pixel-high screen the factor is 0.5, so screen point
			// (800, 600) maps to (400, 300), and then to (400, 450) after the 150 lift.
			float adjustY = (float)GeneralDefine.m_UIDefaultH / (float)Screen.height;
			
			vPos.x = screenPos.x * adjustY;
			vPos.y = screenPos.y * adjustY;
		}

		vPos.y += 150f;

		gameObject.transform.localPosition = vPos;
	}
}
