/*
 * Holds a pause option and the current language and defines no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class QualityOption : MonoBehaviour
{

    public PauseOption po;
    public Language currentLanguage;
}
