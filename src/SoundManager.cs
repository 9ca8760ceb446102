/*
 * Plays one-shot sound effects on this object's AudioSource, chosen with the Sounds enum. A clip
 * left unassigned is skipped without any error.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;

	/// <summary>
	/// Each value maps to one clip field below through the switch in PlaySound.
	/// </summary>
	public enum Sounds
	{
		Coin,
		Jump,
        Die,
        Ground,
        Click,
        GiftBtnAppear,
        ReplayBtnAppear,
        VideoBtnAppear,
        CharacterBought
	}

	public AudioClip coin;
	public AudioClip jump;
    public AudioClip die;
    public AudioClip ground;
    public AudioClip click;
    public AudioClip giftBtnAppear;
    public AudioClip replayBtnAppear;
    public AudioClip videoBtnAppear;
    public AudioClip characterBought;

    private AudioSource _audioSource;
	
	void Awake()
	{
		Instance = this;
	}
	
	void Start()
	{
		// The source is fetched here in Start, so PlaySound needs Start to have run first.
		_audioSource = GetComponent<AudioSource>();
	}
	
	/// <summary>
	/// PlayOneShot lets effects overlap instead of cutting each other off. The null check in each
	/// case means a missing clip simply plays nothing.
	/// </summary>
	public void PlaySound(Sounds sounds)
	{
		switch (sounds)
		{
		case Sounds.Click:
			if (click != null)
			_audioSource.PlayOneShot(click);
			break;
		case Sounds.Coin:
			if (coin != null)
			_audioSource.PlayOneShot(coin);
			break;
		case Sounds.Die:
			if (die != null)
			_audioSource.PlayOneShot(die);
			break;
		case Sounds.Jump:
			if (jump != null)
			_audioSource.PlayOneShot(jump);
			break;
		case Sounds.Ground:
			if (ground != null)
			_audioSource.PlayOneShot(ground);
			break;
		case Sounds.GiftBtnAppear:
			if (giftBtnAppear != null)
			_audioSource.PlayOneShot(giftBtnAppear);
			break;
		case Sounds.ReplayBtnAppear:
			if (replayBtnAppear != null)
			_audioSource.PlayOneShot(replayBtnAppear);
			break;
		case Sounds.VideoBtnAppear:
			if (videoBtnAppear != null)
			_audioSource.PlayOneShot(videoBtnAppear);
			break;
		case Sounds.CharacterBought:
			if (characterBought != null)
			_audioSource.PlayOneShot(characterBought);
			break;
		}
	}
}
