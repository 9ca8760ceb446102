using UnityEngine;

public class ChangeImageBasedOnPlatform : MonoBehaviour {

    public Sprite m_androidSprite;
    public Sprite m_iosSprite;
    public float m_androidScale = 1.0f;
    public float m_iosScale = 1.0f;

	// Use this for initialization
	void Awake () {
#if UNITY_IPHONE
        gameObject.GetComponent<UnityEngine.UI.Image>().sprite = m_iosSprite;

        gameObject.transform.localScale = new Vector3(m_iosScale, m_iosScale, m_iosScale);
#else
        gameObject.GetComponent<UnityEngine.UI.Image>().sprite = m_androidSprite;

        gameObject.transform.localScale = new Vector3(m_androidScale, m_androidScale, m_androidScale);
#endif
    }
}
