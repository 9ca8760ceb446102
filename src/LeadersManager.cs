/*
 * Signs in to Google Play Games Services through Prime31's wrapper, then submits to and shows the
 * leaderboard whose ID is leadersIDAndroid.
 */
using UnityEngine;
using Prime31;

public class LeadersManager : MonoBehaviour {


	public static LeadersManager Instance;
	public string leadersID = string.Empty;
	public string leadersIDAndroid = string.Empty;
	private bool firstLoginAttempt = false;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable stops the static events from calling an
	/// instance that is disabled or destroyed.
	/// </summary>
	void OnEnable()
	{
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;
	}
	
	
	void OnDisable()
	{
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
	}


	void authenticationSucceededEvent( string param )
	{
		Debug.Log(  "authenticationSucceededEvent: " + param );
	}
	
	
	void authenticationFailedEvent( string error)
	{
		Debug.Log(  "authenticationFailedEvent: " + error );
		// Only the first failure after the silent attempt in Start leads to an interactive
		// authenticate. The flag is cleared before the retry, so a second failure does not retry
		// again.
		if (firstLoginAttempt)
		{
			firstLoginAttempt = false;
			Prime31.PlayGameServices.authenticate ();
		}
	}
	
	
	void Start()
	{
		Debug.Log("PlayGameServices.authenticate();");
		firstLoginAttempt = true;
		Prime31.PlayGameServices.attemptSilentAuthentication ();
	}

	public void ReportScore(int bestScore)
	{
		Prime31.PlayGameServices.submitScore (leadersIDAndroid, bestScore);
	}

	public void Leaders_OnClick()
	{
		Prime31.PlayGameServices.showLeaderboard (leadersIDAndroid);
	}
}
