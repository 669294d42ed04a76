using TMPro;
using UnityEngine;

/// <summary>
/// An option entry; setting retranslate puts the text for this object's name into its label.
/// </summary>
public class OptionButton : MonoBehaviour
{
    public bool retranslate;

    //Update
    public void Update()
    {
        if (retranslate)
        {
            GetComponentInChildren<TextMeshProUGUI>().text = TextSystem.instance.GetText(gameObject.name);
            retranslate = false;
        }
    }
}
