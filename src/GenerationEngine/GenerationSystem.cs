/*
 * Activates level segments held as backgrounds, each split into sub-patterns, each with candidate
 * parts. The first LateUpdate hides every part. GenerateLevels1234 then pre-activates one random
 * part per sub-pattern in the first backgrounds and can swap the intro patterns in. Repeated
 * GeneratePatternPart calls first only advance counters through those pre-activated parts. After
 * that they place a random part relative to the character's x and fill its diamonds, with a
 * one-second gate between calls. ReportLevelProgress turns the same counters into analytics
 * reports.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

namespace GenerationEngine
{
    public class GenerationSystem : MonoBehaviour
    {

        /// <summary>
        /// Assigned in Awake, so it is null before any instance wakes.
        /// </summary>
        public static GenerationSystem Instance;

        /// <summary>
        /// Parts are indexed 0 to 3, so each sub-pattern reached here needs at least four parts.
        /// </summary>
        public List<Pattern> backgrounds;
        /// <summary>
        /// Entries 0 and 1 are indexed directly, so at least two are required.
        /// </summary>
        public GameObject[] introPatters;
        /// <summary>
        /// _backgroundsCounter and _patternCounter together address the sub-pattern to fill next.
        /// _generatedPatternsCounter counts on-the-fly placements and selects the spacing array.
        /// </summary>
        int _backgroundsCounter;
        int _patternCounter;
        int _generatedPatternsCounter;
        int _rndPart;
        /// <summary>
        /// Lets through one GeneratePatternPart call per second. DelayCanGenerateFlag reopens it.
        /// </summary>
        bool _canGenerate = true;
        /// <summary>
        /// Indexed by _backgroundsCounter, which is held at 4 or below during on-the-fly
        /// generation, so five entries cover every index reached.
        /// </summary>
        public float[] distanceBetweenPatterns;
        public float[] firstPattInBackDist;

        List<GameObject> _activatedPartsList = new List<GameObject>();
        public List<GameObject> generatedDiamonds = new List<GameObject>();

        public Text debugLabel;

        /// <summary>
        /// Number of backgrounds pre-filled by GenerateLevels1234. When the pattern counters reach
        /// this background index, generation switches to on-the-fly.
        /// </summary>
        int randomizedAtStartLevelsNumber = 2;

        bool generateLevelsOnTheFly;

        /// <summary>
        /// False until the first LateUpdate, which runs after all Start methods and hides every
        /// part once.
        /// </summary>
        bool patternsDisabled;

        float lastLevelProgressReportTime;
        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            generateLevelsOnTheFly = false;
            patternsDisabled = false;
            lastLevelProgressReportTime = Time.time;
        }

        void LateUpdate()
        {
            if (!patternsDisabled)
            {
                DeactivateLevelParts();
                patternsDisabled = true;
            }
        }

        public void DeactivateLevelParts()
        {
            for (int i = 0; i < backgrounds.Count; i++)
            {
                for (int j = 0; j < backgrounds[i].subPatterns.Count; j++)
                {
                    for (int k = 0; k < backgrounds[i].subPatterns[j].parts.Count; k++)
                    {
                        // Empty list slots are skipped by Unity's null check.
                        if (backgrounds[i].subPatterns[j].parts[k])
                        {
                            backgrounds[i].subPatterns[j].parts[k].SetActive(false);
                        }
                    }
                }
            }

            introPatters[0].SetActive(false);
            introPatters[1].SetActive(false);
        }

        public void GenerateLevels1234(bool withIntroLevelPart)
        {
            generateLevelsOnTheFly = false;

            DeactivateLevelParts();

            // Random.Range excludes its upper bound, so each sub-pattern gets one of parts 0 to 3
            // activated.
            int availableParts = 4;
            for (int i = 0; i < randomizedAtStartLevelsNumber; i++)
            {
                for (int j = 0, length = backgrounds[i].subPatterns.Count; j < length; j++)
                {
                    int rnd = UnityEngine.Random.Range(0, availableParts);
                    backgrounds[i].subPatterns[j].parts[rnd].SetActive(true);
                    PatternPart pp = backgrounds[i].subPatterns[j].parts[rnd].GetComponent<PatternPart>();
                    pp.GeneratedRandomDiamonds();

                }
            }

            // Intro mode hides all four candidates of the first two sub-patterns in background 0
            // and shows the two intro patterns in their place.
            if (withIntroLevelPart){
                for (int i = 0; i < availableParts; i++){
                    backgrounds[0].subPatterns[0].parts[i].SetActive(false);

                    backgrounds[0].subPatterns[1].parts[i].SetActive(false);

                }

                introPatters[0].SetActive(true);
                introPatters[1].SetActive(true);
            }

            // Only the pattern counter is reset here; _backgroundsCounter keeps its value.
            _patternCounter = 0;
        }

        public void GeneratePatternPart(bool first)
        {
            
            if (_canGenerate)
            {
                _canGenerate = false;
                // While this test flag is set nothing is generated and _canGenerate stays false.
                if (!TestManager.Instance.testCurrentPattern)
                {
                    // In the pre-generated phase parts are already active, so each non-first call
                    // only advances counters. Background 0 spans 3 calls and later backgrounds 6.
                    // With two pre-filled backgrounds, the 3rd call moves to background 1 and the
                    // 9th reaches background 2, which switches modes.
                    if (!generateLevelsOnTheFly)
                    {
                        if (!first)
                        {
                            _patternCounter++;
                            if ((_backgroundsCounter == 0 && _patternCounter == 3) || (_backgroundsCounter > 0 && _patternCounter == 6))
                            {
                                _patternCounter = 0;
                                _backgroundsCounter++;
                                
                                if (_backgroundsCounter == randomizedAtStartLevelsNumber)
                                {
                                    // The switch falls through to the on-the-fly block below in
                                    // the same call, so the first on-the-fly part is placed at
                                    // background 2, sub-pattern 0.
                                    generateLevelsOnTheFly = true;
                                    _canGenerate = true;                               
                                }
                            }
                        }
                        StartCoroutine(DelayCanGenerateFlag());
                        
                    }
                    if (generateLevelsOnTheFly)
                    {
                        // A first call restarts from background 0, sub-pattern 0 and skips
                        // repositioning, so the part keeps its authored local position.
                        if (first){
                            _backgroundsCounter = 0;
                            _patternCounter = 0;
                            _generatedPatternsCounter = 0;
                        }


                        _rndPart = UnityEngine.Random.Range(0, 4);
                        float posToSet = 0;
                        if (!first){
                            // Placements 0, 6, 12 and so on use firstPattInBackDist, and the rest
                            // use distanceBetweenPatterns. The offset is subtracted from the
                            // character's x, e.g. x 120 with distance 40 gives local x 80.
                            if ((_backgroundsCounter == 1 && _generatedPatternsCounter == 0) || _generatedPatternsCounter % 6 == 0){
                                posToSet = CharManager.Instance.GetCurrentCharXPos() - firstPattInBackDist[_backgroundsCounter];
                            }else{
                                posToSet = CharManager.Instance.GetCurrentCharXPos() - distanceBetweenPatterns[_backgroundsCounter];
                            }
                                                        
                            backgrounds[_backgroundsCounter].subPatterns[_patternCounter].parts[_rndPart].transform.localPosition = new Vector3(posToSet, backgrounds[_backgroundsCounter].subPatterns[_patternCounter].parts[_rndPart].transform.localPosition.y, backgrounds[_backgroundsCounter].subPatterns[_patternCounter].parts[_rndPart].transform.localPosition.z);
                            _generatedPatternsCounter++;
                        }

                        backgrounds[_backgroundsCounter].subPatterns[_patternCounter].parts[_rndPart].SetActive(true);

                        PatternPart pp = backgrounds[_backgroundsCounter].subPatterns[_patternCounter].parts[_rndPart].GetComponent<PatternPart>();
                        pp.GeneratedRandomDiamonds();

                        // Six sub-patterns per background on this path. Past background 4 the
                        // index is held at 4 and game speed increase is enabled, so background 4
                        // is reused from then on.
                        _patternCounter++;
                        if (_patternCounter == 6)
                        {
                            _patternCounter = 0;
                            _backgroundsCounter++;

                            if (_backgroundsCounter > 4)
                            {
                                GameManager.Instance.SetGameSpeedIncreaseEnabled(true);
                                _backgroundsCounter = 4;
                            }
                        }
                        StartCoroutine(DelayCanGenerateFlag());
                    }
                }

            }
        }

        /// <summary>
        /// Reports at most once per 5 seconds of game time.
        /// </summary>
        public void ReportLevelProgress()
        {
            if (Time.time - lastLevelProgressReportTime > 5f)
            {
                lastLevelProgressReportTime = Time.time;
                // From background 2 on, the counters point past the part just placed, so one step
                // is taken back. For example, background 3 with pattern 0 becomes background 2
                // with pattern 5 and is reported as (3, 5).
                if (_backgroundsCounter >= 2){
                    int pattCounter = _patternCounter - 1;
                    int bgCounter = _backgroundsCounter;
                    if (pattCounter < 0)
                    {
                        pattCounter = 5;
                        bgCounter--;
                    }
                    AnaliticsManager.Instance.ReportLevelPartStarted(bgCounter + 1, pattCounter);
                }
                else{
                    AnaliticsManager.Instance.ReportLevelPartStarted(_backgroundsCounter + 1, _patternCounter);
                }                
            }
        }

        /// <summary>
        /// Reopens the generation gate one second after a call.
        /// </summary>
        IEnumerator DelayCanGenerateFlag()
        {
            yield return new WaitForSeconds(1f);
            _canGenerate = true;
        }

        IEnumerator DisablePreviousLevelPartsWithDelay()
        {
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < backgrounds.Count; i++)
            {
                for (int j = 0; j < backgrounds[i].subPatterns.Count; j++)
                {
                    for (int k = 0; k < backgrounds[i].subPatterns[j].parts.Count; k++)
                    {
                        if (backgrounds[i].subPatterns[j].parts[k] && backgrounds[i].subPatterns[j].parts[k].activeInHierarchy)
                        {
                            if (backgrounds[i].subPatterns[j].parts[k].transform.position.x - 100 > CharManager.Instance.GetCurrentCharXPos())
                            {
                                backgrounds[i].subPatterns[j].parts[k].SetActive(false);
                            }
                        }
                    }
                }
            }
        }

        IEnumerator GeneratedRandomDiamondsWithDelay()
        {
            yield return new WaitForSeconds(0.25f);
            PatternPart pp = backgrounds[_backgroundsCounter].subPatterns[_patternCounter].parts[_rndPart].GetComponent<PatternPart>();
            pp.GeneratedRandomDiamonds();
        }
    }

    /// <summary>
    /// Serializable so the nested lists can be filled in the Inspector.
    /// </summary>
    [System.Serializable]
    public class Pattern
    {
        public List<SubPattern> subPatterns;

    }
    [System.Serializable]
    public class SubPattern
    {
        public List<GameObject> parts;
    }
}
