/// <summary>
/// Names five Calli states: moving, damaged, still, walking and toasting.
/// </summary>
public enum CalliState {
    moving,
    damaged,
    Still,
    Walking,
    Toasting
}
