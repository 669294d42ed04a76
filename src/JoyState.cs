/// <summary>
/// The player's mood, from neutral to worst.
/// </summary>
public enum JoyState {
    Normal,
    Bad,
    Worst
};
