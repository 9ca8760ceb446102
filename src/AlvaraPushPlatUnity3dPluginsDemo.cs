/*
 * Draws an immediate-mode test panel whose buttons call the static AlvaraPushPlatUnity wrappers:
 * initialize, show in landscape, get award, fetch the task list and commit a task.
 */
using UnityEngine;

public class AlvaraPushPlatUnity3dPluginsDemo : MonoBehaviour
{
    public Texture Button0;
    public Texture Button1;

    void OnGUI()
    {
        // OnGUI can run several times per frame, and the style is rebuilt and the font reloaded
        // from Resources on each call.
        GUIStyle myButtonStyle = new GUIStyle(GUI.skin.button);
        myButtonStyle.fontSize = 30;
        Font _Font = (Font)Resources.Load("Fonts/comic", typeof(Font)); // 加载字体
        myButtonStyle.font = _Font; // 设置按钮字体
        myButtonStyle.normal.textColor = Color.white;
        myButtonStyle.hover.textColor = Color.white;

        // Rects are screen pixels as x, y, width, height; every button is 220 by 150 and the
        // second column starts at x 300.
        if (GUI.Button(new Rect(40, 144, 220, 150), "device init", myButtonStyle))
        {
            //初始化
            AlvaraPushPlatUnity.initWithAppkey("YOUR_APP_KEY", "YOUR_APP_SECRET", "zy005", true);
        }

        if (GUI.Button(new Rect(40, 364, 220, 150), "show pushplat", myButtonStyle))
        {
            AlvaraPushPlatUnity.showPushPlatWithShowType(AlvaraPushPlatUnity.AlvaraShowType.LANDSCAPE);
        }

        if (GUI.Button(new Rect(300, 364, 220, 150), "get award", myButtonStyle))
        {
            AlvaraPushPlatUnity.getAward();
        }

        if (GUI.Button(new Rect(40, 624, 220, 150), "get TaskList", myButtonStyle))
        {
            AlvaraPushPlatUnity.getTaskList();
        }

        if (GUI.Button(new Rect(300, 624, 220, 150), "TaskList report", myButtonStyle))
        {
            AlvaraPushPlatUnity.commitTaskWithEventID("eventID");
        }
    }


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    
}
