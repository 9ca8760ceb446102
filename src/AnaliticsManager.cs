/*
 * A singleton, set in Awake, that reports each level part as a levelPartStarted analytics event
 * carrying its background and pattern indices.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class AnaliticsManager : MonoBehaviour
{
    public static AnaliticsManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ReportLevelPartStarted(int background, int pattern)
    {
        Analytics.CustomEvent("levelPartStarted", new Dictionary<string, object>
        {
            { "background", background },
            { "pattern", pattern }
        });
    }
}
