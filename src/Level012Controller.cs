/*
 * Plays a demo melody over a series of strings and checks the player's repeat of it, note by note.
 * While locked is true, string clicks are ignored. Playback starts one coroutine per note.
 * Completing the sequence opens the room and leaves locked set.
 */
using System.Collections;
using UnityEngine;

public class Level012Controller : MonoBehaviour {
	public Level012String[] strings;
	public Level012String[] sequence;
	private int currentStringIndex;

	private SpriteRenderer renderer2d;

	public Sprite onSprite;
	public Sprite offSprite;

	public bool locked { get; private set; }

	private void Start() {
		renderer2d = GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// The locked guard stops a second playback from starting while notes are still pending.
	/// </summary>
	public void PlaySequence() {
		if (!locked) {
			locked = true;
			currentStringIndex = 0;
			renderer2d.sprite = onSprite;
			for (int i = 0; i < sequence.Length; i++) {
				bool unlock = false;
				if (i == sequence.Length - 1) {
					unlock = true;
				}
				// The index doubles as the delay in seconds, so notes sound one second apart. With
				// three notes, the lock lasts about two seconds.
				StartCoroutine(StringExecutor(sequence[i], i, unlock));
			}
		}
	}

	public bool ExecuteString(Level012String musicString) {
		// A wrong string resets progress and is not counted as a first note. With the sequence
		// A,B,C, pressing A,B,A means starting over from A.
		if (sequence[currentStringIndex].Equals(musicString)) {
			currentStringIndex++;
			if (currentStringIndex == sequence.Length) {
				// Setting locked here is permanent, because only StringExecutor clears it and
				// PlaySequence never starts while locked.
				locked = true;
				GameManager.Instance.GetCurrentLevel().OpenRoom();
			}
			return true;
		} else {
			currentStringIndex = 0;
			GameManager.Instance.GetCurrentLevel().Shake();
			AudioManager.Instance.PlaySound("Error");
		}
		return false;
	}

	private IEnumerator StringExecutor(Level012String musicString, float delay, bool unlock) {
		yield return new WaitForSeconds(delay);
		musicString.Play();
		if (unlock) {
			locked = false;
			renderer2d.sprite = offSprite;
		}
	}
}
