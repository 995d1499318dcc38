/*
 * Turning the valve by dragging raises or lowers the piano, and the piano's shadow fades as it
 * rises. OnPointerDown records the tap angle and the valve's rotation; each drag then rotates the
 * valve by the change in pointer angle. A looping sound plays while dragging. Reaching the top
 * disables the valve for good.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level015Valve : MonoBehaviour, IDragHandler, IPointerDownHandler, IBeginDragHandler, IEndDragHandler {
	private Vector3 tapPosition;
	private float angle;
	private float tapAngle;
	private float startAngle;
	public Transform shadow;
	public Transform piano;
	public SpriteRenderer pianoShadow;
	private AudioSource sound;

	private void Start() {
		// The AudioSource is added at runtime with the looping "Pull" clip. Its mute state is
		// refreshed on each drag, so muting mid-level takes effect.
		sound = gameObject.AddComponent<AudioSource>();
		sound.clip = AudioManager.Instance.GetSound("Pull");
		sound.loop = true;
		sound.mute = AudioManager.Instance.SoundsMuted();
	}

	public void OnDrag(PointerEventData eventData) {
		sound.mute = AudioManager.Instance.SoundsMuted();
		tapPosition = Camera.main.ScreenToWorldPoint(eventData.position) - transform.position;
		angle = Mathf.Atan2(tapPosition.y, tapPosition.x) * Mathf.Rad2Deg + 180;
		float prevRotation = transform.localRotation.eulerAngles.z;
		// The valve keeps its starting rotation plus the pointer's angular change around the valve
		// centre, so it turns with the finger.
		transform.localRotation = Quaternion.Euler(0f, 0f, startAngle + angle - tapAngle);
		shadow.localRotation = transform.localRotation;
		// A change of 270 degrees or more means the angle wrapped across 0/360, so that frame is
		// skipped instead of jumping the piano.
		if (Mathf.Abs(prevRotation - transform.localRotation.eulerAngles.z) < 270f) {
			// A rise in Z raises the piano by 0.003 per degree: 10 degrees lifts it 0.03, within
			// the range −1.29 to 3.3.
			float newPosition = piano.localPosition.y - (prevRotation - transform.localRotation.eulerAngles.z) * 0.003f;
			if (newPosition < -1.29f) {
				newPosition = -1.29f;
			} else if (newPosition > 3.3f) {
				newPosition = 3.3f;
			}
			if (newPosition >= 3.2f) {
				HelpManager.Instance.SwitchToNextFrame();
				enabled = false;
				sound.Stop();
			}
			piano.localPosition = new Vector3(piano.localPosition.x, newPosition, piano.localPosition.z);
			// Shadow alpha is 1.05 minus the height, clamped to 0–1: at Y 0.55 it is 0.5, and at
			// 1.05 or above it is invisible.
			pianoShadow.color = new Color(1f, 1f, 1f, Mathf.Clamp(1.05f - newPosition, 0f, 1f));
		}
	}

	public void OnPointerDown(PointerEventData eventData) {
		tapPosition = Camera.main.ScreenToWorldPoint(eventData.position) - transform.position;
		tapAngle = Mathf.Atan2(tapPosition.y, tapPosition.x) * Mathf.Rad2Deg + 180;
		startAngle = transform.localRotation.eulerAngles.z;
	}

	public void OnEndDrag(PointerEventData eventData) {
		sound.Stop();
	}

	public void OnBeginDrag(PointerEventData eventData) {
		sound.Play();
	}
}
