/*
 * Replaces the Text component's own content with its translation in Awake, so the text authored on
 * the label serves as the English lookup key.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Localize label.
/// </summary>
public class LocalizeLabel : MonoBehaviour 
{
    void Awake()
    {
        this.gameObject.GetComponent<Text>().text = LocalizationScript.Instance.GetLocalizedText(this.gameObject.GetComponent<Text>().text);
    }
}
