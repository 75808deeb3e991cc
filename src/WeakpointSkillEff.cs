/*
 * Places a UI marker with a skill icon over a monster's head dummy every LateUpdate. It projects
 * the dummy through Camera.main and scales screen pixels into the UI's default resolution.
 * SetMonster chooses what to track. Init and Enable clear it, so a pooled marker does not follow
 * its previous monster.
 */
using UnityEngine;

public class WeakpointSkillEff : BaseEff
{
    public UISprite m_SprSkill;

    protected _BaseMonster m_Monster;

    public override void Init(int uid)
    {
        base.Init(uid);
        m_Monster = null;
    }

    public override void Enable(Vector3 pos)
    {
        base.Enable(pos);
        m_Monster = null;
    }

    public void SetMonster(_BaseMonster mon)
    {
        m_Monster = mon;
    }

    public void SetSkillID(EnumDefine.SkillID skillID)
    {
        if (m_SprSkill == null)
        {
            return;
        }

        // The icon comes from the level 1 skill data. If the skill is not found, the current
        // sprite is kept.
        SkillBaseData skill = FileManager.findSkillBaseFromEnumID(skillID, 1);
        if (skill != null)
        {
            m_SprSkill.spriteName = skill.Icon;
        }
    }

    void LateUpdate()
    {
        UpdatePosition(Time.deltaTime);
    }
    
    void UpdatePosition(float delta)
    {
        if (m_Monster == null)
        {
            return;
        }

        GameObject dummy = m_Monster.GetHeadDummy();
        if (dummy == null)
        {
            return;
        }

        // 3D의 dummy의 위치를 2D화시켜 Camera.main(UICamera)의 좌표 내로 클램핑 시킨다.
        Vector3 viewPos = Vector3.zero;
        Vector3 modify = Vector3.zero;
        modify = Camera.main.WorldToScreenPoint(dummy.transform.position);
        // A z of 0 or less means the point is behind the camera, so x and y are mirrored to keep
        // the marker on the side the monster is on.
        if (modify.z <= 0)
        {
            modify.x *= -1;
            modify.y *= -1;
        }

        viewPos = Vector3.zero;

        // UICamera환경과 게임 환경이 다를것을 가정해서 체크한다.
        if (GeneralDefine.m_bNeedScreenAdjust == true)
        {
            // Each axis is scaled separately. Example: a UI width of 1280 on a 1920-pixel-wide
            // screen gives 0.667, so x 960 becomes 640.
            float scaleX = ((float)GeneralDefine.m_UIDefaultW / (float)Screen.width);
            float scaleY = ((float)GeneralDefine.m_UIDefaultH / (float)Screen.height);
            viewPos.x = modify.x * scaleX ;
            viewPos.y = modify.y * scaleY ;
        }
        else
        {
            // A single height-based factor keeps the aspect ratio. Example: UI height 720 on a
            // 1080-pixel screen gives 0.667, so y 540 becomes 360.
            float scale = ((float)GeneralDefine.m_UIDefaultH / (float)Screen.height);
            viewPos.x = modify.x * scale;
            viewPos.y = modify.y * scale;
        }

        // offset
        viewPos.y -= 30.0f;

        gameObject.transform.localPosition = viewPos;
    }
}
