/*
 * Centres the list on child itemToSelectCnt by setting content's anchored x to minus that child's
 * local x: a child at 600 gives -600, and y is kept.
 */
using UnityEngine;

public class ScrollRectEnsureVisible : MonoBehaviour
{
    public static ScrollRectEnsureVisible Instance;

    public RectTransform content;
    [HideInInspector]
    public int itemToSelectCnt;

    void Awake()
    {
        Instance = this;
    }

    public void CenterOnItem()
    {
        Transform item = content.GetChild(itemToSelectCnt);
        content.anchoredPosition = new Vector2(-item.localPosition.x, content.anchoredPosition.y);
    }
}
