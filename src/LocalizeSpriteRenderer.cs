/*
 * In Start, swaps the SpriteRenderer's sprite for the matching Chinese variant. For English, the
 * sprite set in the editor stays as it is.
 */
using UnityEngine;

/// <summary>
/// Localize sprite renderer.
/// </summary>
public class LocalizeSpriteRenderer : MonoBehaviour 
{
    public Sprite m_spriteSChinese;
	public Sprite m_spriteTChinese;

    void Start()
    {
        switch(LocalizationScript.Instance.GetLanguage())
		{
			case LocalizationScript.Language.SCHINESE:
				this.gameObject.GetComponent<SpriteRenderer> ().sprite = m_spriteSChinese;
				break;
			case LocalizationScript.Language.TCHINESE:
				this.gameObject.GetComponent<SpriteRenderer> ().sprite = m_spriteTChinese;
				break;
			default:
				break;
		}
    }
}
