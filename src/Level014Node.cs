/*
 * Lets the player swipe a node's element into an empty neighbouring node. One swipe is detected
 * per press: OnPointerDown resets the swiped flag, and the first drag past 20 pixels picks a
 * direction. Each node holds at most one element, and a move only goes into an empty neighbour.
 * Once the move tween finishes, the controller checks the whole board.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level014Node : MonoBehaviour, IPointerDownHandler, IDragHandler {
	private Vector2 tapPosition;
	public Level014Element element;
	public Level014Element requiredElement;
	public Level014Controller controller;

	[Serializable]
	public struct Connection {
		public Direction direction;
		public Level014Node node;
	}

	public enum Direction {
		LEFT,
		RIGHT,
		TOP,
		BOTTOM
	}

	public Connection[] connections;
	private bool swiped;

	public void OnPointerDown(PointerEventData eventData) {
		tapPosition = eventData.position;
		swiped = false;
	}

	public void OnDrag(PointerEventData eventData) {
		if (!swiped) {
			if (Vector2.Distance(tapPosition, eventData.position) > 20f) {
				swiped = true;
				tapPosition = eventData.position - tapPosition;
				// Adding 180 shifts the angle to the range 0–360. A rightward drag gives 180, so
				// RIGHT; an upward drag gives 270, so TOP; a downward drag gives 90, so BOTTOM; a
				// leftward drag gives 360, so LEFT.
				float angle = Mathf.Atan2(tapPosition.y, tapPosition.x) * Mathf.Rad2Deg + 180f;
				if (angle >= 45f && angle < 135f) {
					Swipe(Direction.BOTTOM);
				} else if (angle >= 135f && angle < 225f) {
					Swipe(Direction.RIGHT);
				} else if (angle >= 225f && angle < 315f) {
					Swipe(Direction.TOP);
				} else {
					Swipe(Direction.LEFT);
				}
			}
		}
	}

	private Connection emptyConnection;
	private float speed = 0.3f;

	private Connection GetConnectionByDirect(Direction direction) {
		for (int i = 0; i < connections.Length; i++) {
			if (direction.Equals(connections[i].direction)) {
				return connections[i];
			}
		}
		// With no matching direction, the result is the default struct whose node is null, which
		// Swipe treats as no neighbour.
		return emptyConnection;
	}

	public void SetElement(Level014Element targetElement) {
		// The distance is measured before element.node is reassigned, so it uses the old node. Two
		// world units gives a 0.6 s move.
		float delay = Vector2.Distance(targetElement.node.transform.position, transform.position) * speed;
		element = targetElement;
		element.node = this;
		element.transform.parent = transform;
		element.transform.DOLocalMove(Vector3.zero, delay).OnComplete(() => {
			controller.CheckPuzzle();
		});
	}

	private void Swipe(Direction direction) {
		if (element != null) {
			Connection connection = GetConnectionByDirect(direction);
			if (connection.node != null) {
				if (connection.node.element == null) {
					connection.node.SetElement(element);
					element = null;
					AudioManager.Instance.PlaySound("Impulse");
					HelpManager.Instance.SwitchToNextFrame(0.5f);
				}
			}
		}
	}
}
