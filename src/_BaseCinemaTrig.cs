/*
 * A _BaseTrig that reports itself as pre-order and, by default, returns no action trigger objects.
 */
using UnityEngine;

public class _BaseCinemaTrig : _BaseTrig 
{
    // --------------------------
    public override bool    IsPreOrderTrig()
    {
        return true;
    }

    // --------------------------
    public virtual GameObject[]    GetActionTrigObj()
    {
        return null;
    }
}
