namespace BehaviorDesigner.Runtime.Tasks
{
    /// <summary>
    /// Default value is GetFirst, the first member.
    /// </summary>
    public enum GetEnemyBy
    {
        GetFirst,       // The first enemy will always be used.
        ClosestToPlayer,    // The enemy closest to the player will be used.
    }
}
