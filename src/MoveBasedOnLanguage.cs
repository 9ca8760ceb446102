/*
 * In Awake, moves this UI element to an alternate anchored position, but only when the flag is
 * ticked and the language is Simplified Chinese.
 */
using UnityEngine;

/// <summary>
/// Move based on language.
/// </summary>
public class MoveBasedOnLanguage : MonoBehaviour
{
	public bool m_translateOnSimplifiedChinese;
	public Vector2 m_anchoredPositionOnSimplifiedChinese;

	void Awake()
	{
		if (m_translateOnSimplifiedChinese)
		{
			LocalizationScript.Language selectedLanguage = LocalizationScript.Instance.GetLanguage();
			if (selectedLanguage == LocalizationScript.Language.SCHINESE)
			{
				this.gameObject.GetComponent<RectTransform>().anchoredPosition = m_anchoredPositionOnSimplifiedChinese;
			}
		}
	}
}
