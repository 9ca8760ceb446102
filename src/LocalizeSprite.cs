/*
 * In Awake, swaps the Image's sprite for the matching Chinese variant. For English, the authored
 * sprite stays as it is.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Localize sprite.
/// </summary>
public class LocalizeSprite : MonoBehaviour 
{
    public Sprite m_spriteSChinese;
	public Sprite m_spriteTChinese;
	
    void Awake()
    {
        switch(LocalizationScript.Instance.GetLanguage())
		{
			case LocalizationScript.Language.SCHINESE:
				this.gameObject.GetComponent<Image> ().sprite = m_spriteSChinese;
				break;
			case LocalizationScript.Language.TCHINESE:
				this.gameObject.GetComponent<Image> ().sprite = m_spriteTChinese;
				break;
			default:
				break;
		}
    }
}
