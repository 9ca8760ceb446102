/*
 * At Start, deactivates its own GameObject when the language chosen by LocalizationScript matches
 * any of the ticked flags. Several flags can be set together, so one object can be hidden for more
 * than one language.
 */
using UnityEngine;

/// <summary>
/// Disable based on language.
/// </summary>
public class DisableBasedOnLanguage : MonoBehaviour
{
	public bool m_disableOnSimplifiedChinese;
	public bool m_disableOnTraditionalChinese;
	public bool m_disableOnEnglish;
	
	// Use this for initialization
	void Start ()
	{
		if(m_disableOnEnglish)
		{
			// Each check reads the current language separately, and any single match deactivates
			// the object.
			LocalizationScript.Language selectedLanguage = LocalizationScript.Instance.GetLanguage ();
			if(selectedLanguage == LocalizationScript.Language.ENGLISH)
			{
				this.gameObject.SetActive (false);
			}
		}
		if(m_disableOnSimplifiedChinese)
		{
			LocalizationScript.Language selectedLanguage = LocalizationScript.Instance.GetLanguage ();
			if(selectedLanguage == LocalizationScript.Language.SCHINESE)
			{
				this.gameObject.SetActive (false);
			}
		}
		if(m_disableOnTraditionalChinese)
		{
			LocalizationScript.Language selectedLanguage = LocalizationScript.Instance.GetLanguage ();
			if(selectedLanguage == LocalizationScript.Language.TCHINESE)
			{
				this.gameObject.SetActive (false);
			}
		}
	}
}
