/*
 * Plays the main track and switches to a looped track once it ends. It counts in-game real time to
 * step the background color through six presets at the times in musicLength_firstLevelHalf. It
 * also keeps a stored sound toggle that mutes all three sources. Update advances _timer only
 * during InGame, and each time _timer passes the next boundary it raises _clipCnt and tweens the
 * plane material. Pause and Unpause save and restore the playing flag.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class MusicManager : MonoBehaviour 
{
	public static MusicManager Instance;
	public float[] musicLength_firstLevelHalf;
	private List<float> musicChangedLength;
	public AudioSource mainTrackAudioSource;
	public AudioSource loopedTrackAudioSource;
	public AudioSource soundAudioSource;

	/// <summary>
	/// _clipCnt is the index of the next boundary that _timer must pass; _timer counts real seconds
	/// of play.
	/// </summary>
	private int _clipCnt;
	private float _timer;
	public bool playing;
	private bool wasPlayingBeforePause;
	public Animator planeAnim;
    public Image musicFirstScreenBtnImg;
    public Sprite musicOnSpr;
    public Sprite musicOffSpr;
    [HideInInspector]
    public bool soundOn = true;

	public Color m_bgColor1 = new Color (172f / 255f, 190f / 255f, 190f / 255f);
	public Color m_bgColor2 = new Color (0.51f, 0.906f, 0.796f);
	public Color m_bgColor3 = new Color (0.769f, 0.62f, 0.796f);
	public Color m_bgColor4 = new Color (0.839f, 0.576f, 0.706f);
	public Color m_bgColor5 = new Color (0.871f, 0.796f, 0.545f);
	public Color m_bgColor6 = new Color (1f, 0.671f, 0.467f);

    private float cachedVolume;
    private float cachedSoundsVolume;

    public float testSecDelay = 2f;
	
	void Awake()
	{
		Instance = this;
		playing = false;
		wasPlayingBeforePause = false;

	}

	void Start()
	{
		musicChangedLength = new List<float>();
		for (int i = 0; i < musicLength_firstLevelHalf.Length; i++)
		{
			musicChangedLength.Add(musicLength_firstLevelHalf[i] * GameManager.Instance.gameSpeed);
		}
        // The volumes must be cached before SetSoundOption, which may set them to 0. If no soundOn
        // key is stored, sound counts as on.
        cachedVolume = mainTrackAudioSource.volume;
        cachedSoundsVolume = soundAudioSource.volume;
        if (PlayerPrefs.GetInt("soundOn",1) == 0)
        {
            soundOn = false;
        }
        else
        {
            soundOn = true;
        }
        SetSoundOption();
        SetMusicSpritesBtnImg();
		playing = false;
	}

	/// <summary>
	/// With fromStart, the counters reset and, if sound is on, the main track restarts even when it
	/// is already playing. Without fromStart, it starts only if it is not already flagged as
	/// playing. With sound off, nothing plays.
	/// </summary>
	public void PlayNextMusic(bool fromStart)
	{
		Debug.Log ("PlayNextMusic, fromStart = " + fromStart);
		if (fromStart)
		{
			_timer = 0;
			_clipCnt = 0;
		}
        if (soundOn)
        {
            if (fromStart)
            {
                playing = false;
            }
            if (!playing)
            {
                playing = true;
                mainTrackAudioSource.Stop();
                mainTrackAudioSource.Play();
            }
        }
	}

	void PlayLoopedMusic()
	{
		Debug.Log ("PlayLoopedMusic");
        if (soundOn)
        {
            loopedTrackAudioSource.Play();
        }
	}

	public void SetDefaultBgColor ()
	{
		planeAnim.gameObject.GetComponent<Renderer> ().material.DOColor (new Color (172f / 255f, 190f / 255f, 190f / 255f), 1);
		
	}

	/// <summary>
	/// With fromStart it fades to the default color. Otherwise, and only during InGame, _clipCnt 0
	/// to 5 picks colors 1 to 6 over one second; any other value changes nothing.
	/// </summary>
	void SetBakcgroundColor(bool fromStart)
	{
		Debug.Log ("SetBakcgroundColor");
		if (!fromStart)
		{
			if (GameManager.Instance.gameState == GameManager.GameState.InGame)
			{
				if (_clipCnt == 0)
				{
					planeAnim.gameObject.GetComponent<Renderer> ().material.DOColor (m_bgColor1, 1);
				}
				if (_clipCnt == 1)
				{
					planeAnim.gameObject.GetComponent<Renderer> ().material.DOColor (m_bgColor2, 1);
				}
				if (_clipCnt == 2)
				{
					planeAnim.gameObject.GetComponent<Renderer> ().material.DOColor (m_bgColor3, 1);
				}
				if (_clipCnt == 3)
				{
					planeAnim.gameObject.GetComponent<Renderer> ().material.DOColor (m_bgColor4, 1);
				}
				if (_clipCnt == 4)
				{
					planeAnim.gameObject.GetComponent<Renderer> ().material.DOColor (m_bgColor5, 1);
				}
				if (_clipCnt == 5)
				{
					planeAnim.gameObject.GetComponent<Renderer> ().material.DOColor (m_bgColor6, 1);
				}
			}
		}
		else
		{
			SetDefaultBgColor();
		}
	}


	public void StopMusic()
	{
		
		mainTrackAudioSource.Stop();
		
		loopedTrackAudioSource.Stop();
		
		_clipCnt = 0;
		_timer = 0;
		
		
	}
	
	void Update()
	{
		if (GameManager.Instance.gameState == GameManager.GameState.InGame && Time.timeScale != 0)
		{
			// Dividing by timeScale turns scaled delta back into real seconds. At timeScale 4, a
			// deltaTime of 0.064 adds 0.016.
			_timer += Time.deltaTime / Time.timeScale;	
		}
		// At most one boundary is crossed per frame. For example, with boundaries {20, 40}, _timer
		// 21 raises _clipCnt to 1 and tweens to the second color.
		if (_clipCnt < musicLength_firstLevelHalf.Length && _timer > musicLength_firstLevelHalf[_clipCnt])
		{
			_clipCnt++;
			if (_clipCnt <= musicLength_firstLevelHalf.Length)
			{
                SetBakcgroundColor(false);
			}
		}
		
		// When both sources are silent but playing is still set, the looped track starts. Checking
		// the looped source as well keeps it from being restarted every frame.
		if (playing && !mainTrackAudioSource.isPlaying && !loopedTrackAudioSource.isPlaying)
		{
			PlayLoopedMusic();
		}
	}
    void SetSoundOption()
    {
        if (!soundOn)
        {
            mainTrackAudioSource.volume = 0;
            loopedTrackAudioSource.volume = 0;
            soundAudioSource.volume = 0;
        }
        else
        {
            mainTrackAudioSource.volume = cachedVolume;
            loopedTrackAudioSource.volume = cachedVolume;
            soundAudioSource.volume = cachedSoundsVolume;
        }
    }

    public void MusicBtnPressed()
    {
        soundOn = !soundOn;
        if (soundOn)
        {
            PlayerPrefs.SetInt("soundOn", 1);
        }
        else
        {
            PlayerPrefs.SetInt("soundOn", 0);
        }
        SetSoundOption();
        SetMusicSpritesBtnImg();
    }

    public void SetMusicSpritesBtnImg()
    {
        if(soundOn)
        {
            musicFirstScreenBtnImg.sprite = musicOnSpr;
            musicFirstScreenBtnImg.sprite = musicOnSpr;
        }
        else
        {
            musicFirstScreenBtnImg.sprite = musicOffSpr;
            musicFirstScreenBtnImg.sprite = musicOffSpr;
        }
    }

	
	/// <summary>
	/// Returns early when time is already stopped, so a repeated Pause while frozen cannot
	/// overwrite the saved flag.
	/// </summary>
	public void Pause()
	{
		if (Time.timeScale == 0)
		{
			return;
		}
		if (playing)
		{
			wasPlayingBeforePause = true;
		}
		else
		{
			wasPlayingBeforePause = false;
		}
        playing = false;
		mainTrackAudioSource.Pause();
		loopedTrackAudioSource.Pause();
	}
	
	/// <summary>
	/// The fade branch resumes both music sources from volume 0 and tweens them back to the cached
	/// volume over six seconds, whatever the saved flag says. The second branch resumes only if
	/// music was playing at Pause.
	/// </summary>
	public void Unpause(bool p_withVolumeFade = false)
	{
        if(soundOn && p_withVolumeFade)
        {
            mainTrackAudioSource.volume = 0;
            loopedTrackAudioSource.volume = 0;
            mainTrackAudioSource.DOFade(cachedVolume, 6f);
            loopedTrackAudioSource.DOFade(cachedVolume, 6f);
            mainTrackAudioSource.UnPause();
            loopedTrackAudioSource.UnPause();
            playing = true;
        }
        Debug.Log("Unpause, wasPlayingBeforePause = " + wasPlayingBeforePause + ", soundOn = " + soundOn);
		if (wasPlayingBeforePause)
		{
            if (soundOn)
			{
				mainTrackAudioSource.UnPause();
				loopedTrackAudioSource.UnPause();
			}
			playing = true;
			wasPlayingBeforePause = false;
		}
	}

    /// <summary>
    /// Seeks the main track for testing. Playback starts at boundary[background], plus pattern
    /// times one sixth of the span ending at that boundary, minus testSecDelay; for background 0
    /// the span is the first boundary itself. Example: boundaries {30, 60}, background 1, pattern 2
    /// and delay 2 give 60 + 5 * 2 - 2 = 68.
    /// </summary>
    public void TestStartPattern (int background, int pattern)
    {
        float offsetTime = 0;
        if(background == 0)
        {
            offsetTime = musicLength_firstLevelHalf[0] / 6;
        }
        else
        {
            float basePatternTime = musicLength_firstLevelHalf[background] - musicLength_firstLevelHalf[background - 1];
            offsetTime = basePatternTime / 6;
        }
        mainTrackAudioSource.time = musicLength_firstLevelHalf[background] + offsetTime * pattern - testSecDelay;
        mainTrackAudioSource.Play();
    }
}
