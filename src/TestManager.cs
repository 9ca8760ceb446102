/*
 * Test switches set in the editor. In Awake it can set the DiamondsManager flag that wipes saves,
 * and for pattern testing it swaps which objects are active. In Start it can reset opened
 * characters, and it can jump straight into the Start state with the music moved to the chosen
 * background and pattern.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestManager : MonoBehaviour 
{
	public static TestManager Instance;
	[Tooltip("score and diamonds will be zero every start in play mode")]
	public bool nyllifyScoreAndDiamonds;
	[Tooltip("activate this checkbox to test patterns, player will not die")]
	public bool characterInvinciple;
	[Tooltip("disabling all screen and start test play mode, only character and active obtacles, without generation, without any random")]
	public bool testCurrentPattern;
	[Tooltip("activate this to nyllify all opened characters (except first, red character of course")]
	public bool nyllifyOpenedCharacters;

	public GameObject[] objectsToHideOnStart;
	public GameObject[] objectsToShowOnStart;

	void Awake()
	{
		Instance = this;
		if (nyllifyScoreAndDiamonds)
		{
			DiamondsManager.Instance.testNyllifySaves = true;
		}
		if (testCurrentPattern)
		{
			foreach (GameObject objToHide in objectsToHideOnStart)
			{
				if (objToHide != null)
				{
					objToHide.SetActive(false);
				}
			}

			// Unlike the hide list, these entries are not checked for null, so every slot must be
			// assigned.
			foreach (GameObject objToShow in objectsToShowOnStart)
			{
                objToShow.SetActive(true);
			}
		}

        if (nyllifyCoinsToggle.isOn)
        {
            DiamondsManager.Instance.testNyllifySaves = true;
        }
    }

    public int musicBackgroundNumber;
    public int patternNumber;
    public Toggle nyllifyCoinsToggle;
    public Toggle nyllifyCharsToggle;

    void Start()
    {
        if(nyllifyOpenedCharacters)
        {
            CharManager.Instance.NyllifyOpenedCharacters();
        }

        // Setting Start here lets GameManager.Update build the characters on its next frame, with
        // no menu. musicBackgroundNumber and patternNumber choose the position TestStartPattern
        // moves the music to.
        if(testCurrentPattern)
        {
            GameManager.Instance.gameState = GameManager.GameState.Start;
            MusicManager.Instance.TestStartPattern(musicBackgroundNumber, patternNumber);
        }

        if(nyllifyCharsToggle.isOn)
        {
            CharManager.Instance.NyllifyOpenedCharacters();
        }
    }
}
