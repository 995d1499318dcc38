/*
 * Tracks progress through a fixed swipe sequence of RIGHT, UP, LEFT, DOWN, RIGHT. It returns true
 * when the last step matches, then resets for a new try.
 */
using UnityEngine;

public class Level017Controller : MonoBehaviour {
	private int currentIndex;
	private MathHelper.SwipeDirection[] requiredSequence = { MathHelper.SwipeDirection.RIGHT, MathHelper.SwipeDirection.UP, MathHelper.SwipeDirection.LEFT,
		MathHelper.SwipeDirection.DOWN, MathHelper.SwipeDirection.RIGHT };

	public bool EnterDirection(MathHelper.SwipeDirection direction) {
		if (direction.Equals(requiredSequence[currentIndex])) {
			currentIndex++;
			if (currentIndex == requiredSequence.Length) {
				currentIndex = 0;
				return true;
			}
		} else {
			// A wrong swipe restarts from the first step, and that swipe does not count toward it.
			currentIndex = 0;
		}
		return false;
	}
}
