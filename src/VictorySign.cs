using TMPro;
using UnityEngine;

/// <summary>
/// The victory sign; OwOify rewrites a text in UwU speech.
/// </summary>
public class VictorySign : MonoBehaviour
{
    public GameObject victoryTitle;

    /// <summary>
    /// r and l become w, keeping case.
    /// </summary>
    public void OwOify(TextMeshProUGUI t)
    {
        t.text = t.text.Replace('r', 'w').Replace('l', 'w').Replace('R', 'W').Replace('L', 'W');
    }
}
