public partial class Warrior007_Monster
{
    //상태 지정 enum
    public enum eState : int
    {
        /// <summary>
        /// Starts at 15, so these states are 15 through 18.
        /// </summary>
        NearAttack = 15,
        DropBulletAttack,
        RepeatAttackReady,
        RepeatAttack,

        Max
    }
}
