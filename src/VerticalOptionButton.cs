using UnityEngine;

/// <summary>
/// An option entry with a vertical list of choices.
/// </summary>
public class VerticalOptionButton : MonoBehaviour
{
    public string[] subMenuPhrases;
}
