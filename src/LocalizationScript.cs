/*
 * Keeps one persistent localization instance that picks a language and loads Chinese translations
 * from an XML asset. The language comes first from a saved "language" preference and otherwise
 * from the device's system language. For Chinese, the asset's <text> elements are read into a
 * dictionary keyed by their ENGLISH child. GetLocalizedText looks strings up in that dictionary,
 * and English returns its input unchanged. The label, sprite, move and disable helpers all read
 * this instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Localization script.
/// </summary>
public class LocalizationScript : MonoBehaviour {
	public TextAsset generalTextsXmlFile;
	public enum Language 
    {
        ENGLISH,
        SCHINESE,
		TCHINESE
    }

    Dictionary<string, string> textsSChinese;
	Dictionary<string, string> textsTChinese;

    Language selectedLanguage;
    /// <summary>
    /// Set by the first instance to be enabled. Any later copy destroys its own GameObject.
    /// </summary>
    static LocalizationScript instance = null;

    void OnEnable()
    {
        if (instance == null || instance == this)
        {
            instance = this;
            DontDestroyOnLoad(this);
			bool languageWasSet = false;
			if(PlayerPrefs.GetString("language") != null && PlayerPrefs.GetString("language").Length > 0){
				// Both checks run, so a value matching both the simplified and the traditional
				// markers ends up as TCHINESE.
				if(PlayerPrefs.GetString("language").Contains("zh-Hans")){
					selectedLanguage = Language.SCHINESE;
					languageWasSet = true;
				}
				if(PlayerPrefs.GetString("language").Contains("zh-Hant") || PlayerPrefs.GetString("language").Contains("zh-TW")){
					selectedLanguage = Language.TCHINESE;
					languageWasSet = true;
				}
			}
			if(!languageWasSet){
				if (UnityEngine.Application.systemLanguage == SystemLanguage.ChineseSimplified)
				{
					selectedLanguage = Language.SCHINESE;
				}
				else if (UnityEngine.Application.systemLanguage == SystemLanguage.ChineseTraditional)
				{
					selectedLanguage = Language.TCHINESE;
				}
				else
				{
					selectedLanguage = Language.ENGLISH;
				}
			}
			
            // The translations are loaded only after the language is known, because GetTexts
            // builds only the dictionary for that language.
            GetTexts();
        }
        else
		{
			Destroy(gameObject);
		}

    }

    public static LocalizationScript Instance
    {
       get
	   {                
			if (instance == null)
			{
				// Initializes on demand by running OnEnable on the scene object, so components
				// reading the language in Awake get a value even before this object has been
				// enabled.
				FindObjectOfType<LocalizationScript>().OnEnable();
			}
			return instance;
	    }
	}
	
	void GetTexts()
	{       
        // English needs no dictionary, and GetLocalizedText also returns early for English.
        if (selectedLanguage == Language.ENGLISH)
		{
			return;
		}
        if (selectedLanguage == Language.SCHINESE)
        {
	        textsSChinese = new Dictionary<string, string>();
		}
		else if (selectedLanguage == Language.TCHINESE)
        {
	        textsTChinese = new Dictionary<string, string>();
		}
		
		string englishText = null;
		string targetText = null;
		
		XmlDocument xmlDoc = new XmlDocument();
		// Clearing the resolver stops the parser from fetching any external resources referenced
		// by the asset.
		xmlDoc.XmlResolver = null;
	  	xmlDoc.LoadXml(generalTextsXmlFile.text);
		
  		XmlNodeList items = xmlDoc.GetElementsByTagName("text");
		foreach (XmlNode item in items)
		{
			XmlNodeList itemcontent = item.ChildNodes;
			if (selectedLanguage == Language.SCHINESE)
			{
				foreach (XmlNode itemdata in itemcontent)
				{
					if(itemdata.Name == "ENGLISH")
					{
						englishText = itemdata.InnerText;
					}
					if(itemdata.Name == "SCHINESE")
					{
						targetText = itemdata.InnerText;
					}
				}
				
				// The first entry for an English key wins, and later duplicates are ignored.
				if(!textsSChinese.ContainsKey(englishText))
				{
					textsSChinese.Add(englishText, targetText);
				}
			}
			else if (selectedLanguage == Language.TCHINESE)
			{
				foreach (XmlNode itemdata in itemcontent)
				{
					if(itemdata.Name == "ENGLISH")
					{
						englishText = itemdata.InnerText;
					}
					if(itemdata.Name == "TCHINESE")
					{
						targetText = itemdata.InnerText;
					}
				}
				
				if(!textsTChinese.ContainsKey(englishText))
				{
					textsTChinese.Add(englishText, targetText);
				}
			}
		}

	}

	/// <summary>
	/// Gets the language.
	/// </summary>
	/// <returns>The language.</returns>
	public Language GetLanguage()
	{
		return selectedLanguage;
	}

    /// <summary>
    /// Returns the input unchanged for English and for any key that has no translation.
    /// </summary>
    public string GetLocalizedText(string initialText)
    {
		if (selectedLanguage == Language.ENGLISH)
		{
			return initialText;
		}
        if (selectedLanguage == Language.SCHINESE)
        {
            if (textsSChinese.ContainsKey(initialText))
            {
                return textsSChinese[initialText];
            }
        }
		else if (selectedLanguage == Language.TCHINESE)
        {
			if (textsTChinese.ContainsKey(initialText))
			{
				return textsTChinese[initialText];
			}
		}

        return initialText;
    }
}
