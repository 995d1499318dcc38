/*
 * Keeps one looping music source and plays one-shot sound effects. Awake claims the static
 * instance and starts the main theme. Start then caches every clip under Sounds and subscribes to
 * menu and game events, which fade the music between two volumes. Effects check a separate saved
 * sound setting on each call.
 */
using UnityEngine;
using System.Text;
using DG.Tweening;

public class AudioManager : MonoBehaviour {

	public static AudioManager Instance{ get; private set; }
	public static float ENVIRONMENT_MENU_VOLUME = 0.7f;
	public static float ENVIRONMENT_GAME_VOLUME = 0.3f;
	
	private object[] soundsCache;
	private StringBuilder soundStringBuilder;

	public AudioSource environmentAudioSource;
	public AudioSource menuAudioSource;

	void Awake(){

		// Only the first instance claims Instance, but every instance still creates its own music
		// source.
		if (Instance == null)
			Instance = this;

		environmentAudioSource = gameObject.AddComponent<AudioSource> ();
		environmentAudioSource.clip = Resources.Load<AudioClip> ("Music/MainTheme");
		environmentAudioSource.loop = true;
		environmentAudioSource.volume = ENVIRONMENT_MENU_VOLUME;
		// Read once at startup, and treated as on when nothing is saved.
		environmentAudioSource.mute = PlayerPrefs.GetInt ("AUDIO_MUSIC_STATE", GameManager.AUDIO_STATE_ON).Equals (GameManager.AUDIO_STATE_OFF);
		environmentAudioSource.Play();
	}

	// Use this for initialization
	void Start () {
		soundsCache = Resources.LoadAll("Sounds", typeof(AudioClip));
		EventsManager.Instance.RegisterEventHandler ("ShowMenu", new EventsManager.Method(OnShowMenu));
		EventsManager.Instance.RegisterEventHandler ("ShowGame", new EventsManager.Method(OnShowGame));
	}

	public bool SoundsMuted(){
		return PlayerPrefs.GetInt ("AUDIO_SOUND_STATE", GameManager.AUDIO_STATE_ON).Equals (GameManager.AUDIO_STATE_OFF);
	}

	public void OnShowMenu(EventsManager.IEventArg arg){
		environmentAudioSource.DOFade (ENVIRONMENT_MENU_VOLUME, 1.0f);
	}

	public void OnShowGame(EventsManager.IEventArg arg){
		environmentAudioSource.DOFade (ENVIRONMENT_GAME_VOLUME, 1.0f);
	}

	public void PlaySound(AudioClip sound){
		if (!SoundsMuted())
			AudioSource.PlayClipAtPoint(sound, Camera.main.transform.position, 1f);
	}

	/// <summary>
	/// Does a linear scan by clip name and returns null when nothing matches. It relies on Start
	/// having filled the cache.
	/// </summary>
	public AudioClip GetSound(string sound){
		for (int i = 0; i < soundsCache.Length; i++) {
			if((soundsCache[i] as AudioClip).name.Equals(sound)){
				return soundsCache[i] as AudioClip;
			}
		}
		return null;
	}

	public void PlaySound(string sound){
		if (!SoundsMuted ()) {
			// Plays every cached clip with that name, not just the first one.
			for (int i = 0; i < soundsCache.Length; i++) {
				if ((soundsCache [i] as AudioClip).name.Equals (sound)) {
					PlaySound (soundsCache [i] as AudioClip);
				}
			}
		}
	}

}
