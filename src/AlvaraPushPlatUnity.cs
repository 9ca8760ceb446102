using UnityEngine;
using System.Runtime.InteropServices;

public class AlvaraPushPlatUnity 
{

	void Start () 
	{
	
	}
	

	void Update () 
	{
	
	}

	public enum AlvaraShowType
	{
		LANDSCAPE = 1,    //横屏
		VERTICAL  = 2,    //竖屏
	}

#if UNITY_IPHONE
	[DllImport("__Internal")]
	private static extern void _initWithAppkey(string appkey,string appsecret,string chanelID,bool flag );
#endif

	//初始化
	public static void initWithAppkey(string appkey,string appsecret,string chanelID,bool flag )
	{
#if UNITY_IPHONE
        _initWithAppkey(appkey, appsecret, chanelID, flag);
#endif
	}

#if UNITY_IPHONE
	[DllImport("__Internal")]
	private static extern void _showPushPlatWithShowType(AlvaraShowType type);
#endif
	
	//展示
	public static void showPushPlatWithShowType(AlvaraShowType type)
    {
#if UNITY_IPHONE
        _showPushPlatWithShowType(type);
#endif
    }

#if UNITY_IPHONE
	[DllImport("__Internal")]
	private static extern void _getAward();
#endif

	//领取回调表
	public static void getAward()
    {
#if UNITY_IPHONE
        _getAward();
#endif
    }


#if UNITY_IPHONE
	[DllImport("__Internal")]
	private static extern void _getTaskList();
#endif

	//领取广告数据
	public static void getTaskList()
    {
#if UNITY_IPHONE
        _getTaskList();
#endif
    }


#if UNITY_IPHONE
	[DllImport("__Internal")]
	private static extern void _commitTaskWithEventID(string eventID);
#endif

	//提交任务完成
	public static void commitTaskWithEventID(string eventID)
    {
#if UNITY_IPHONE
        _commitTaskWithEventID(eventID);
#endif
    }
}
