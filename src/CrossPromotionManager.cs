/*
 * Bridges a Unity scene to an Android activity class through JNI. Start takes the current activity
 * from UnityPlayer and calls a static init method with a test flag and the class name. _Show asks
 * the same class to show. The string handlers below pass whatever text arrives to the Java showLog
 * helper and also write it to the Unity console. Start must run before _Show, because _Show passes
 * the activity cached in ajo.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CrossPromotionManager : MonoBehaviour {

    AndroidJavaClass ajc;
    AndroidJavaObject ajo;
    public bool m_useTestIDs = false;

    void Start()
    {
        ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass jc = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");

        // Only the second argument differs between the branches: "1" when test IDs are wanted, "0"
        // otherwise.
        if (m_useTestIDs)
        {
            jc.CallStatic("AlvaraPormoInit", ajo, "1", nameof(CrossPromotionManager));
        }
        else
        {
            jc.CallStatic("AlvaraPormoInit", ajo, "0", nameof(CrossPromotionManager));
        }
    }

    /// <summary>
    /// Relies on the activity stored by Start; before Start runs, ajo is still null.
    /// </summary>
    public void _Show()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
        jc.CallStatic("AlvaraPormoShow", ajo, nameof(CrossPromotionManager));
    }

    /// <summary>
    /// Each handler from here down takes a single string, the signature Unity's message callbacks
    /// use. Each forwards that string to the static showLog method and writes a Unity log line.
    /// </summary>
    public void onInitSuccess(String data)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
        jc.CallStatic("showLog", data);
        Debug.Log("wakka onInitSuccess");
    }

    public void onInitFail(String errorcode)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
        jc.CallStatic("showLog", errorcode);
        Debug.Log("wakka onInitFail, " + errorcode);
    }

    void onPreparedFail(String errorcode)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
        jc.CallStatic("showLog", errorcode);
        Debug.Log("wakka onPreparedFail, " + errorcode);
    }

    void onPrepared(String data)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
        jc.CallStatic("showLog", data);
        Debug.Log("wakka onPrepared, " + data);
        // Showing straight away means nothing else has to call _Show once the prepared callback
        // arrives.
        this._Show();
    }

    void onExposure(String data)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
        jc.CallStatic("showLog", data);
        Debug.Log("wakka onExposure, " + data);
    }

    void onClosed(String data)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
        jc.CallStatic("showLog", data);
        Debug.Log("wakka onClosed, " + data);
    }

    void onClicked(String code)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
        jc.CallStatic("showLog", code);
        Debug.Log("wakka onClicked, " + code);
    }

    void onShowFail(String errorcode)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
        jc.CallStatic("showLog", errorcode);
        Debug.Log("wakka onShowFail, " + errorcode);
    }
}
