// The host's scene: built in code as loading it in Unity would, out of blank placeholders. Every object is
// created inactive under one root, its fields filled, then the root is activated so that Awake and OnEnable
// run in order. A reference field gets the scene's instance of a game component, or the object of the
// field's name, made blank once and shared (inside a prefab or a list cell: its own child of that name).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GenerationEngine;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The scene's state is static and shared by all its methods. Load clears it and builds everything
/// anew, so nothing from an earlier load is reused.
/// </summary>
public static class Scene
{
    /// <summary>Components the host leaves out: the older twins, and those that live in prefabs and cells.</summary>
    static readonly Type[] NotManagers =
    {
        typeof(CharactersManager), typeof(PatternDiamonds), typeof(Diamond), typeof(DiamondHelper),
        typeof(PlayerBehaviour), typeof(Moving), typeof(ReflectionCharacter), typeof(ReflectionPlayerDie),
        typeof(CollectDiamond), typeof(PatternPart), typeof(Obtacle), typeof(ScorePoint), typeof(GenerationTrigger),
        typeof(ScrollHelper), typeof(ScrollingObj), typeof(CharUIStuff), typeof(LocalizeLabel),
    };

    /// <summary>Objects that the scene holds switched off until the game opens them.</summary>
    static readonly string[] StartInactive =
    {
        "firstScreenCanvasGO", "tutorialCanvasGO2", "infoCanvasGO", "chooseCharacterCanvasGO", "continueCanvasGO",
        "inGameCanvasGO", "gameOverCanvasGO", "pausedGO", "pausedAfterContinueGO", "unlockCharacterButton",
        "openCharBtnGO", "replayBtnGO", "giftBtnGO", "coindsBtnGO", "watchVideoBtnGO", "smallReplayBtnGO",
        "closeBtn", "tapToContinueButton", "startIntroGameButton", "tapSprGO",
    };

    /// <summary>Fields that name, under another name, an object that the scene already has.</summary>
    static readonly Dictionary<string, string> Joined = new Dictionary<string, string>
    {
        { "homeCanvasGO", "firstScreenCanvasGO" },
        { "content", "childScrollingObj" },
    };

    /// <summary>Fields that the game fills at run time and the scene leaves empty.</summary>
    static readonly string[] RuntimeFilled =
    {
        "PlayerBehaviour.reflectionCharacter", "ReflectionCharacter.characterTr", "ReflectionCharacter.childRotateTr",
        "ReflectionCharacter.playerMoving", "ReflectionCharacter.playerBehaviour",
    };

    /// <summary>
    /// This number sizes the per-character arrays of CharManager and UIManager and sets how many
    /// list cells are made.
    /// </summary>
    public const int Characters = 12;
    /// <summary>
    /// These are the sub-pattern counts of the five backgrounds. Each sub-pattern gets four parts,
    /// so the 27 sub-patterns make 108 parts.
    /// </summary>
    static readonly int[] SubPatterns = { 3, 6, 6, 6, 6 };

    /// <summary>
    /// The root is activated at the end of Load. The prefab holder never is, so components on
    /// prefabs do not wake in the scene.
    /// </summary>
    static GameObject s_root, s_prefabs;
    /// <summary>
    /// Holds one component per game type, each on a child of the root named after its type.
    /// </summary>
    static readonly Dictionary<Type, Component> s_managers = new Dictionary<Type, Component>();
    /// <summary>
    /// Holds blank objects by field name after the Joined aliases, so all fields with one name
    /// share one object.
    /// </summary>
    static readonly Dictionary<string, GameObject> s_shared = new Dictionary<string, GameObject>();

    /// <summary>The blank objects that the game's GameObject fields name, which `show` lists when active.</summary>
    public static readonly List<GameObject> Screens = new List<GameObject>();

    /// <summary>
    /// A type that is not registered, such as one in NotManagers, throws KeyNotFoundException.
    /// </summary>
    public static T Get<T>() where T : Component { return (T)s_managers[typeof(T)]; }
    /// <summary>
    /// The name is looked up in the game's assembly, so a type inside a namespace needs its full
    /// name.
    /// </summary>
    public static Component Get(string typeName) { return s_managers[typeof(UIManager).Assembly.GetType(typeName)]; }

    /// <summary>Loads a fresh scene; setup runs on the filled components just before the root is activated.</summary>
    public static void Load(Action setup = null)
    {
        PlayerLoop.Reset();
        s_managers.Clear();
        s_shared.Clear();
        Screens.Clear();
        // Both holders start inactive, so nothing created under them wakes while the scene is
        // being built.
        s_root = new GameObject("Scene");
        s_root.SetActive(false);
        s_prefabs = new GameObject("Prefabs");
        s_prefabs.SetActive(false);

        // LocalizationScript and DiamondsManager come first, so their objects are the root's first
        // children and come first when the root is activated. The other types follow in the
        // assembly's order.
        List<Type> types = new List<Type> { typeof(LocalizationScript), typeof(DiamondsManager) };
        // Every other concrete MonoBehaviour of the game assembly becomes a manager unless
        // NotManagers names it. The Contains check keeps the two listed first from being added
        // twice.
        foreach (Type t in typeof(UIManager).Assembly.GetTypes())
            if (t.IsSubclassOf(typeof(MonoBehaviour)) && !t.IsAbstract && !types.Contains(t) && Array.IndexOf(NotManagers, t) < 0) types.Add(t);
        foreach (Type t in types) s_managers[t] = Child(s_root, t.Name).AddComponent(t);

        // The tutorial prefab is built by hand. Its three triggers are told apart by tag, and the
        // respawn trigger has a tag of its own.
        GameObject tutorial = Prefab("TutorialObstacles", "Untagged");
        foreach (string name in new[] { "singleTap", "doubleTap", "respawnTrigger" })
        {
            GameObject o = Child(tutorial, name);
            o.tag = name == "respawnTrigger" ? "respawnTrigger" : "tutorObtacle";
            o.AddComponent<BoxCollider>().isTrigger = true;
        }
        Get<Tutorial>().tutourObtaclesPrefab = tutorial;
        // Filling runs only after all managers exist, so a MonoBehaviour field can take any of
        // them whatever the order of types.
        foreach (Component c in s_managers.Values) Fill(c, null);
        // SetUp works on filled fields such as floorCollider, openCharBtnGO and the music sources,
        // so it must follow Fill.
        SetUp();
        // This runs after Fill and SetUp, so the named objects already exist; Shared would make
        // any missing one here. As children of the inactive root they stay off when it is
        // activated.
        foreach (string name in StartInactive) Shared(name).SetActive(false);
        setup?.Invoke();
        s_root.SetActive(true);
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    static GameObject Shared(string name)
    {
        // Joined maps a field name to an existing object's name, so a homeCanvasGO field gets the
        // same object as firstScreenCanvasGO. The first request for a name makes its object under
        // the root.
        if (Joined.TryGetValue(name, out string joined)) name = joined;
        if (!s_shared.TryGetValue(name, out GameObject go)) s_shared[name] = go = Child(s_root, name);
        return go;
    }

    /// <summary>Fills each empty reference field; inside a prefab or cell (owner) from the owner's own objects.</summary>
    static void Fill(Component c, GameObject owner)
    {
        // Fields are read public or private, but only those declared in the game's assembly, so
        // fields inherited from Unity types are skipped. Private fields count only with
        // SerializeField.
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (f.DeclaringType.Assembly != typeof(UIManager).Assembly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
            Type ft = f.FieldType;
            object value = f.GetValue(c);
            // A field that is already set, is hidden with HideInInspector or is listed in
            // RuntimeFilled keeps its value, null included.
            if (value != null || f.GetCustomAttribute<HideInInspector>() != null || Array.IndexOf(RuntimeFilled, f.DeclaringType.Name + "." + f.Name) >= 0) continue;
            GameObject named = null;
            // GameObject fields, and Component fields that are not MonoBehaviours, name an object:
            // a shared one at scene level, or the owner's own child inside a prefab or cell. At
            // scene level a GameObject field also adds its object to Screens, once.
            if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft) && !ft.IsSubclassOf(typeof(MonoBehaviour)))
            {
                named = owner == null ? Shared(f.Name) : OwnChild(owner, f.Name);
                if (owner == null && ft == typeof(GameObject) && !Screens.Contains(named)) Screens.Add(named);
            }
            // A GameObject field takes the object, a Transform field its transform, and another
            // component type is found on the object or added. A MonoBehaviour field gets the
            // manager of its exact type (null if there is none) or the owner's own component. An
            // AudioClip gets a one-second clip, another Unity type with a parameterless
            // constructor gets a new instance, an array becomes empty and a List becomes new.
            if (ft == typeof(GameObject)) value = named;
            else if (ft == typeof(Transform)) value = named.transform;
            else if (named != null) value = (object)named.GetComponent(ft) ?? named.AddComponent(ft);
            else if (ft.IsSubclassOf(typeof(MonoBehaviour)))
                value = owner == null ? (s_managers.TryGetValue(ft, out Component m) ? m : null) : owner.GetComponent(ft);
            else if (ft == typeof(AudioClip)) value = new AudioClip(f.Name, 1f);
            else if (ft.IsSubclassOf(typeof(Object)) && ft.GetConstructor(Type.EmptyTypes) != null) value = Activator.CreateInstance(ft);
            else if (ft.IsArray) value = Array.CreateInstance(ft.GetElementType(), 0);
            else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(ft);
            // A created asset takes its field's name; show prints a clip's name as the last sound.
            if (value is Object o && !(value is Component) && !(value is GameObject)) o.name = f.Name;
            // Strings and types with no rule end here as null and are not set. Value-type fields
            // never get this far, because their boxed value is not null.
            if (value != null) f.SetValue(c, value);
        }
    }

    static GameObject OwnChild(GameObject owner, string name)
    {
        // Only direct children are searched, and the first with the name wins. Otherwise a new
        // child is made, which a later field of the same name then shares.
        foreach (Transform t in owner.transform) if (t.name == name) return t.gameObject;
        return Child(owner, name);
    }

    static GameObject Prefab(string name, string tag, params Type[] components)
    {
        // Prefabs live under the inactive holder. After the components are added, each one,
        // Transform included, is filled from the prefab's own children.
        GameObject go = Child(s_prefabs, name);
        go.tag = tag;
        foreach (Type t in components) go.AddComponent(t);
        foreach (Component c in go.GetComponents<Component>()) Fill(c, go);
        return go;
    }

    /// <summary>Arrays, level data and the objects that the rule above cannot tell.</summary>
    static void SetUp()
    {
        // texts.xml must sit next to the program. If it is missing, File.ReadAllText throws and
        // Load stops before the root is activated.
        Get<LocalizationScript>().generalTextsXmlFile = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "texts.xml"))) { name = "texts" };
        Get<GameManager>().endRotationLight = new Vector3(50f, 330f, 0f);
        // Fill made floorCollider on a shared object, so tagging it Ground here changes that
        // object.
        Get<GameManager>().floorCollider.tag = "Ground";
        // show prints this renderer's material colour as the background.
        Shared("planeAnim").AddComponent<MeshRenderer>();
        // The AudioSource is added before it is handed to MusicManager below, so MusicManager
        // holds the same source that show reads.
        Get<SoundManager>().gameObject.AddComponent<AudioSource>();
        Get<ShareManager>().gameObject.AddComponent<NativeShare>();
        Get<ChooseCharBtnManager>().openCharBtnGO.AddComponent<Animator>();
        // Store, leaderboard, share and rating ids and links are strings, which Fill leaves null,
        // so they are set here.
        Get<ReflectionStoreBilling>().inAppIdAndroid = "no_ads";
        Get<LeadersManager>().leadersIDAndroid = "best_score";
        Get<InfoManager>().facebookUrl = "https://facebook.com/example";
        Get<InfoManager>().twitterUrl = "https://twitter.com/example";
        Get<LikeManager>().urlToOpen = "https://facebook.com/example/like";
        Get<LikeManager>().fbInInfoUrlToOpen = "https://facebook.com/example/info";
        Get<LikeManager>().twInInfoUrlToOpen = "https://twitter.com/example/info";
        Get<FacebookLike>().linkToFBPage = "https://facebook.com/example/page";
        Get<RateApp>().appID_android = "com.example.game";

        MusicManager music = Get<MusicManager>();
        music.soundAudioSource = Get<SoundManager>().GetComponent<AudioSource>();
        music.musicLength_firstLevelHalf = new[] { 10f, 20f, 30f, 40f, 50f, 60f };
        // Fill gave both audio source fields blank objects with AudioSource components; only their
        // clips are set here.
        music.mainTrackAudioSource.clip = new AudioClip("mainTrack", 60f);
        music.loopedTrackAudioSource.clip = new AudioClip("loopedTrack", 30f);

        // Each language or platform component gets one switch set and, where it needs one, the
        // component it works on.
        Get<DisableBasedOnLanguage>().m_disableOnEnglish = true;
        Get<MoveBasedOnLanguage>().m_translateOnSimplifiedChinese = true;
        Get<MoveBasedOnLanguage>().m_anchoredPositionOnSimplifiedChinese = new Vector2(10f, 20f);
        Get<MoveBasedOnLanguage>().gameObject.AddComponent<RectTransform>();
        Get<LocalizeSprite>().gameObject.AddComponent<Image>();
        Get<LocalizeSpriteRenderer>().gameObject.AddComponent<SpriteRenderer>();
        Get<ChangeImageBasedOnPlatform>().gameObject.AddComponent<Image>();
        Get<DisableBasedOnPlatform>().disableOnAndroid = true;
        // LocalizeLabel is in NotManagers, so these two labels hold its only instances, and they
        // are not filled.
        foreach (string label in new[] { "Best", "Tap to jump" })
        {
            GameObject go = Child(s_root, "Label " + label);
            go.AddComponent<Text>().text = label;
            go.AddComponent<LocalizeLabel>();
        }

        // Characters are built before the level; both use fields that Fill made earlier, such as
        // childScrollingObj and the backgrounds list.
        BuildCharacters();
        BuildLevel();
    }

    static void BuildCharacters()
    {
        CharManager chars = Get<CharManager>();
        // All per-character arrays are replaced by new ones of length Characters, and index i
        // means the same character in each.
        chars.charPrefabs = new GameObject[Characters];
        chars.reflCharPrefabs = new GameObject[Characters];
        chars.scrollingObj = new ScrollingObj[Characters];
        chars.charPrices = new int[Characters];
        chars.charOpened = new bool[Characters];
        chars.charAvatarsSpr = new Sprite[Characters];
        UIManager ui = Get<UIManager>();
        ui.ScrollHelpers = new ScrollHelper[Characters];
        ScrollClumb clumb = Get<ScrollClumb>();
        clumb.startClumb = new[] { 0f, 0f, 0f, 0f };
        clumb.finalClumb = new[] { -1200f, 0f, -1200f, 0f };
        // The list content is the shared object that Joined also gives to every field named
        // content, so ScrollRectEnsureVisible's content holds these cells.
        RectTransform content = clumb.childScrollingObj;
        for (int i = 0; i < Characters; i++)
        {
            // Prices rise by 50 a character: character 0 costs 0 and character 11 costs 550. Only
            // character 0 starts opened.
            chars.charPrices[i] = i * 50;
            chars.charOpened[i] = i == 0;
            chars.charAvatarsSpr[i] = new Sprite { name = "avatar " + i };
            // Each character gets its own prefab, tagged Player, with Moving disabled on it.
            chars.charPrefabs[i] = Prefab("Character", "Player", typeof(Rigidbody), typeof(Animator), typeof(BoxCollider), typeof(Moving), typeof(PlayerBehaviour));
            chars.charPrefabs[i].GetComponent<Moving>().enabled = false;
            chars.reflCharPrefabs[i] = Prefab("ReflectionCharacter", "Player", typeof(Animator), typeof(BoxCollider), typeof(ReflectionCharacter), typeof(ReflectionPlayerDie));

            GameObject cell = Child(content.gameObject, "Cell" + i);
            // Cell i sits at local x i*200 under the content, so Cell3 is at 600.
            cell.AddComponent<RectTransform>().localPosition = new Vector3(i * 200f, 0f, 0f);
            // The price text is made before Fill, which then finds it as the cell's own child for
            // a field of that name instead of making a new one.
            Child(cell, "price").AddComponent<Text>();
            // Each component is filled as soon as it is added, from the cell's own children, so
            // cells share no named objects.
            foreach (Type t in new[] { typeof(CharUIStuff), typeof(ScrollHelper), typeof(ScrollingObj) }) Fill(cell.AddComponent(t), cell);
            cell.GetComponent<CharUIStuff>().unlockBtnGO.AddComponent<Animator>();
            // The cell's ScrollHelper and ScrollingObj both carry the character index, and the
            // arrays keep them at that same index.
            cell.GetComponent<ScrollHelper>().charIndex = i;
            cell.GetComponent<ScrollingObj>().charIndex = i;
            ui.ScrollHelpers[i] = cell.GetComponent<ScrollHelper>();
            chars.scrollingObj[i] = cell.GetComponent<ScrollingObj>();
        }
    }

    static void BuildLevel()
    {
        // One diamond prefab with a trigger collider is shared by all parts.
        GameObject diamond = Prefab("Diamond", "Untagged", typeof(MeshRenderer), typeof(BoxCollider), typeof(CollectDiamond));
        diamond.GetComponent<BoxCollider>().isTrigger = true;
        GameObject level = Shared("levelPatterns");
        GenerationSystem generation = Get<GenerationSystem>();
        // One value per background, five in all, to match SubPatterns.
        generation.distanceBetweenPatterns = new[] { 40f, 40f, 40f, 40f, 40f };
        generation.firstPattInBackDist = new[] { 60f, 60f, 60f, 60f, 60f };
        // count runs over all sub-patterns and sets them 40 apart along negative x, and the four
        // parts of a sub-pattern share one x. For example, sub-pattern 3 of background 1 has count
        // 3+3=6, so its parts "Part 1.3.0" to "Part 1.3.3" sit at x -240.
        int count = 0;
        foreach (int subPatterns in SubPatterns)
        {
            Pattern background = new Pattern { subPatterns = new List<SubPattern>() };
            for (int s = 0; s < subPatterns; s++, count++)
            {
                SubPattern sub = new SubPattern { parts = new List<GameObject>() };
                // backgrounds.Count is read before this background is added, so it gives the
                // background's index.
                for (int p = 0; p < 4; p++) sub.parts.Add(Part(level, "Part " + generation.backgrounds.Count + "." + s + "." + p, -40f * count, diamond));
                background.subPatterns.Add(sub);
            }
            generation.backgrounds.Add(background);
        }
        // The two intro parts sit at x 0 and -40, the same places as the first two sub-patterns.
        generation.introPatters = new[] { Part(level, "Intro 0", 0f, diamond), Part(level, "Intro 1", -40f, diamond) };
    }

    /// <summary>A level part: diamond places, an Enemy obstacle with its ScorePoint, and a GenerationTrigger.</summary>
    static GameObject Part(GameObject level, string name, float x, GameObject diamond)
    {
        // Positions are local to the part: diamond places at x -10, -18 and -26, 2 up; the Enemy
        // at -20 with its ScorePoint as a child; and the GenerationTrigger at -30.
        GameObject part = Child(level, name);
        part.transform.localPosition = new Vector3(x, 0f, 0f);
        PatternPart pp = part.AddComponent<PatternPart>();
        pp.diamondPrefab = diamond;
        for (int i = 0; i < 3; i++)
        {
            GameObject place = Child(part, "DiamondPlace");
            place.transform.localPosition = new Vector3(-10f - 8f * i, 2f, 0f);
            pp.diamondRndPlaces.Add(place.transform);
        }
        GameObject enemy = Child(part, "Enemy");
        enemy.tag = "Enemy";
        enemy.transform.localPosition = new Vector3(-20f, 0.5f, 0f);
        // The Enemy collider is solid, so the host meets it with hit. The ScorePoint and
        // GenerationTrigger colliders are triggers, met with enter.
        enemy.AddComponent<BoxCollider>();
        enemy.AddComponent<MeshRenderer>();
        enemy.AddComponent<Obtacle>();
        GameObject score = Child(enemy, "ScorePoint");
        score.tag = "ScorePoint";
        score.AddComponent<BoxCollider>().isTrigger = true;
        score.AddComponent<ScorePoint>();
        GameObject trigger = Child(part, "GenerationTrigger");
        trigger.transform.localPosition = new Vector3(-30f, 0f, 0f);
        trigger.AddComponent<BoxCollider>().isTrigger = true;
        trigger.AddComponent<GenerationTrigger>();
        return part;
    }
}
