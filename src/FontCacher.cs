/*
 * On every enable, asks the Text field's font to put the characters x, 0 to 9, asterisk and space
 * into its texture at the field's size and style.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FontCacher : MonoBehaviour {
	
	public Text TextField;
	
	private static readonly string kPrecacheFontGlyphsString = "x0123456789* ";
	
	void OnEnable() {
		// Falls back to the Text on this object when none was assigned.
		if(TextField == null) TextField = gameObject.GetComponent<Text>();
		StartCoroutine(CacheFont());
	}
	
	protected IEnumerator CacheFont() {
		Font font = TextField.font;
		font.RequestCharactersInTexture(kPrecacheFontGlyphsString,TextField.fontSize,TextField.fontStyle);
		yield break;
	}
}
