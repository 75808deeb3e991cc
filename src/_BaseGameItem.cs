/*
 * Base class for pickup items that need the player's hero. It looks up the hero when an item is
 * enabled and returns the item to the game-item pool once a subclass sets m_bReserveRemove.
 */
using UnityEngine;

public class _BaseGameItem : _BaseActor
{
    protected _BaseHero m_MyHero;

    public override void Enable(Vector3 pos)
    {
        base.Enable(pos);

        // The hero is looked up again on every Enable, so pooled items track the current hero. If
        // the component is missing, an error is logged and m_MyHero stays null.
        m_MyHero = ObjectManager.m_MyHero.GetComponent<_BaseHero>();
        if (m_MyHero == null)
        {
            Debug.LogError("Not Found MyHero");
            return;
        }
    }

    protected override void UpdateObj(float delta)
    {
        base.UpdateObj(delta);

        // The pay-back happens after the base update, in the update that follows the one where the
        // flag was set.
        if (m_bReserveRemove)
        {
            ObjectManager.PayBackGameItem(m_Id, gameObject);
            return;
        }
    }
}
