/// <summary>
/// An enemy's states; a fresh enemy attacks.
/// </summary>
public enum EnemyState {
    Attacking,
    Absorbing,
    Defeated,
    Dead
};
