/*
 * Relays push-platform results to C# subscribers: each public method takes a result, with an
 * optional string, and raises the matching static event. The events are static so listeners can
 * subscribe without holding an instance; the static init field points at the instance once its
 * Start has run.
 */
using UnityEngine;
using System;

public class AlvaraPushPlatMannager : MonoBehaviour
{
	/// <summary>
	/// Null until Start runs; if several instances exist, it holds the last one started.
	/// </summary>
	public static AlvaraPushPlatMannager init = null;
	
	public static event Action pushInitSuccessEvent;
	public static event Action<string> pushInitFailEvent;

	public static event Action pushShowSuccessEvent;
	public static event Action<string> pushShowFailEvent;

	public static event Action<string> getAwardSuccessEvent;
	public static event Action<string> getAwardFailEvent;

	public static event Action<string> getTaskListSuccessEvent;
	public static event Action<string> getTaskListFailEvent;

	public static event Action<string> getTaskFinishReportSuccessEvent;
	public static event Action<string> getTaskFinishReportFailEvent;

	void Start () 
	{
		init = this;
	}
	

	void Update () 
	{
	
	}

	void Awake()
	{
		// Renames the object to the class name, AlvaraPushPlatMannager, so it has a fixed name
		// however it was named in the scene.
		gameObject.name = GetType().ToString();
	}

	public void pushInitSuccess()
	{
		// Raising an event with no subscribers would throw a NullReferenceException, so every
		// method here checks for null first.
		if (pushInitSuccessEvent != null) 
		{
			pushInitSuccessEvent ();
		}		
	}
	
	public void pushInitFail(string error)
	{
		if (pushInitFailEvent != null) 
		{
			pushInitFailEvent (error);
		}		
	}

	public void pushShowSuccess()
	{
		if (pushShowSuccessEvent != null) 
		{
			pushShowSuccessEvent ();
		}		
	}
	
	public void pushShowFail(string error)
	{
		if (pushShowFailEvent != null) 
		{
			pushShowFailEvent (error);
		}		
	}

	public void getAwardSuccess(string data)
	{
		if (getAwardSuccessEvent != null) 
		{
			getAwardSuccessEvent (data);
		}		
	}
	
	public void getAwardFail(string error)
	{
		if (getAwardFailEvent != null) 
		{
			getAwardFailEvent (error);
		}		
	}

	public void getTaskListSuccess(string data)
	{
		if (getTaskListSuccessEvent != null) 
		{
			getTaskListSuccessEvent (data);
		}	
	}
	
	public void getTaskListFail(string error)
	{
		if (getTaskListFailEvent != null) 
		{
			getTaskListFailEvent (error);
		}	
	}

	public void getTaskFinishReportSuccess(string data)
	{
		if (getTaskFinishReportSuccessEvent != null) 
		{
			getTaskFinishReportSuccessEvent (data);
		}	
	}
	
	public void getTaskFinishReportFail(string error)
	{
		if (getTaskFinishReportFailEvent != null) 
		{
			getTaskFinishReportFailEvent (error);
		}	
	}
}
