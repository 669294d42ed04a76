/// <summary>
/// Game-wide notifications. Each starts as an empty delegate, so raising one with no listener is
/// safe; they are plain fields, not events, because other classes raise them.
/// </summary>
public static class Observer
{
    public static System.Action PlayerDeath = delegate { };
    public static System.Action ToggleFullScreen = delegate { };
    public static System.Action UpdateText = delegate { };
    public static System.Action SetPause = delegate { };
    public static System.Action SetRestart = delegate { };
    public static System.Action ChangeFramerateCounter = delegate { };
    public static System.Action ResetCheckpoint = delegate { };
    public static System.Action ItemCollision_Bounce = delegate { };
    public static System.Action ItemCollision_PlaySword = delegate { };
    public static System.Action ItemCollision_PlayShuriken = delegate { };
    public static System.Action OnLoadNewScene = delegate { };
}
