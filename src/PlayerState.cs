/// <summary>
/// Six player states, from moving and ground pounding to title and loading.
/// </summary>
public enum PlayerState {
    Moving,
    GroundPounding,
    Dead,
    Victory,
    Title,
    Loading
};
