/*
 * Thin entry points that forward to UIManager and GenerationEngine.GenerationSystem.
 * GeneratePattern does nothing while TestManager's testCurrentPattern is on, so that test mode
 * generates no new parts.
 */
using UnityEngine;

public class Generation : MonoBehaviour
{
	public static Generation Instance;

    private bool helperPatternGenerated;

	void Awake()
	{
		Instance = this;
	}

    public void FirstStart()
    {
        UIManager.Instance.HideChooseCharacterCanvas();
    }

    public void GenerateFirstPattern ()
    {
        GenerationEngine.GenerationSystem.Instance.GeneratePatternPart(true);
    }

	public void GeneratePattern()
	{
        if(!TestManager.Instance.testCurrentPattern)
        {
            GenerationEngine.GenerationSystem.Instance.GeneratePatternPart(false);
        }
	}
}
