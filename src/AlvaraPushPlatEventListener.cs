/*
 * Logs the outcome of each push-platform operation by attaching handlers to the ten static events
 * that AlvaraPushPlatMannager raises. Handlers are attached in OnEnable and detached in OnDisable,
 * so the listener only hears results while it is enabled. Each handler writes a fixed message and
 * does not use the error or data string it is given.
 */
using UnityEngine;

public class AlvaraPushPlatEventListener : MonoBehaviour 
{
	void Start()
    {
        
	}

	void Update()
    {
	}

    //subscribe events
    void OnEnable()
    {
        // The events are static, so subscribing works whether or not a manager instance exists
        // yet; each += here has a matching -= in OnDisable.
        AlvaraPushPlatMannager.pushInitSuccessEvent += pushInitSuccessEvent;
        AlvaraPushPlatMannager.pushInitFailEvent += pushInitFailEvent;
        AlvaraPushPlatMannager.pushShowSuccessEvent += pushShowSuccessEvent;
        AlvaraPushPlatMannager.pushShowFailEvent += pushShowFailEvent;
        AlvaraPushPlatMannager.getAwardSuccessEvent += getAwardSuccessEvent;
        AlvaraPushPlatMannager.getAwardFailEvent += getAwardFailEvent;

        AlvaraPushPlatMannager.getTaskListSuccessEvent += getTaskListSuccessEvent;
        AlvaraPushPlatMannager.getTaskListFailEvent += getTaskListFailEvent;

        AlvaraPushPlatMannager.getTaskFinishReportSuccessEvent += getTaskFinishReportSuccessEvent;
        AlvaraPushPlatMannager.getTaskFinishReportFailEvent += getTaskFinishReportFailEvent;
    }


    /// <summary>
    /// Removes every handler added in OnEnable; without this, the static events would keep holding
    /// and calling this component after it is disabled or destroyed.
    /// </summary>
    void OnDisable()
    {
        AlvaraPushPlatMannager.pushInitSuccessEvent -= pushInitSuccessEvent;
        AlvaraPushPlatMannager.pushInitFailEvent -= pushInitFailEvent;
        AlvaraPushPlatMannager.pushShowSuccessEvent -= pushShowSuccessEvent;
        AlvaraPushPlatMannager.pushShowFailEvent -= pushShowFailEvent;

        AlvaraPushPlatMannager.getTaskListSuccessEvent -= getTaskListSuccessEvent;
        AlvaraPushPlatMannager.getTaskListFailEvent -= getTaskListFailEvent;

        AlvaraPushPlatMannager.getAwardSuccessEvent -= getAwardSuccessEvent;
        AlvaraPushPlatMannager.getAwardFailEvent -= getAwardFailEvent;

        AlvaraPushPlatMannager.getTaskFinishReportSuccessEvent -= getTaskFinishReportSuccessEvent;
        AlvaraPushPlatMannager.getTaskFinishReportFailEvent -= getTaskFinishReportFailEvent;
    }


    public void pushInitSuccessEvent()
    {
        Debug.Log("push plat init success");
    }

    /// <summary>
    /// The error string is not written to the log, so only the fact of failure is recorded.
    /// </summary>
    public void pushInitFailEvent(string error)
    {
        Debug.Log("push plat init fail");
    }

    public void pushShowSuccessEvent()
    {
        Debug.Log("push plat show success");
    }

    public void pushShowFailEvent(string error)
    {
        Debug.Log("push plat show fail");
    }

    /// <summary>
    /// data arrives unchanged from the manager's getAwardSuccess and is ignored here.
    /// </summary>
    public void getAwardSuccessEvent(string data)
    {
        Debug.Log("get award success");
    }

    public void getAwardFailEvent(string error)
    {
        Debug.Log("get award fail");
    }

    public void getTaskListSuccessEvent(string data)
    {
        Debug.Log("push plat TaskList success");
    }

    public void getTaskListFailEvent(string error)
    {
         Debug.Log("push plat TaskList fail");
    }

    public void getTaskFinishReportSuccessEvent(string data)
    {
        Debug.Log("TaskList report success");
    }

    public void getTaskFinishReportFailEvent(string error)
    {
        Debug.Log("TaskList report fail");
    }

}
