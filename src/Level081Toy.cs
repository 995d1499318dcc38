/*
 * A wind-up toy. From Awake, its first frame sways in a loop. Dragging at least one world unit
 * from the press point turns off all interaction and plays the frames in order. Clicking while
 * targetEntity is selected in the inventory only shakes the toy. OnPointerDown records the point
 * that OnDrag measures from.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level081Toy : MonoBehaviour, IPointerClickHandler, IDragHandler, IPointerDownHandler
{
	public Entity targetEntity;

	public GameObject[] frames;
	private int _currentSpriteIndex;

	private Vector2 _tapPosition;
	private Collider2D _collider2d;
	private bool _active;

	private Sequence _rotateSequence;

	private void Awake()
	{
		_collider2d = GetComponent<Collider2D>();
		_active = true;
		_rotateSequence = DOTween.Sequence();
		// The sway rotates to Y 20 and back, 1 s each way, linear, and loops forever (-1 loops);
		// OnDestroy kills it.
		_rotateSequence.Append(frames[0].transform.DOLocalRotate(new Vector3(0, 20, 0), 1f).SetEase(Ease.Linear));
		_rotateSequence.Append(frames[0].transform.DOLocalRotate(new Vector3(0, 0, 0), 1f).SetEase(Ease.Linear));
		_rotateSequence.SetLoops(-1);
	}

	private void OnDestroy()
	{
		_rotateSequence.Kill();
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (_active == true)
		{
			// The distance is measured between the raycast hit at press time and the current
			// raycast hit, in world units.
			if (Vector2.Distance(_tapPosition, eventData.pointerCurrentRaycast.worldPosition) >= 1)
			{
				// This finishes tweens that target this transform, such as the punch started by a
				// click.
				DOTween.Complete(transform);
				_active = false;
				_collider2d.enabled = false;

				_currentSpriteIndex = 0;
				StartCoroutine(RotateToy());
				
				AudioManager.Instance.PlaySound("Wind");
				HelpManager.Instance.SwitchToNextFrame();
			}
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (_active == true)
		{
			Cell selectedCell = GameManager.Instance.GetInventoryController().FindSelectedCell();

			if (selectedCell != null && selectedCell.GetEntity().Equals(targetEntity))
			{
				AudioManager.Instance.PlaySound("Hit");
				transform.DOPunchRotation(new Vector3(0, 0, 15), 1, 3);
			}
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		_tapPosition = eventData.pointerCurrentRaycast.worldPosition;
	}

	private IEnumerator RotateToy()
	{
		// Every 0.1 s the current frame is hidden and the next one shown, stopping on the last
		// frame. With five frames that is four swaps over 0.4 s.
		while (_currentSpriteIndex < frames.Length - 1)
		{
			yield return new WaitForSeconds(0.1f);
			frames[_currentSpriteIndex].SetActive(false);
			_currentSpriteIndex++;
			frames[_currentSpriteIndex].SetActive(true);
		}
	}
}
