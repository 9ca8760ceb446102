using UnityEngine;

public class ChangeImageBasedOnPlatform : MonoBehaviour {

    public Sprite m_androidSprite;
    public Sprite m_iosSprite;
    public float m_androidScale = 1.0f;
    public float m_iosScale = 1.0f;

	// Use this for initialization
	void Awake () {
        gameObject.GetComponent<UnityEngine.UI.Image>().sprite = m_androidSprite;

        gameObject.transform.localScale = new Vector3(m_androidScale, m_androidScale, m_androidScale);
    }
}
