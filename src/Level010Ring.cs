using Extra.Behaviours;

/// <summary>
/// A ring of the box's mini game; on release the box checks both rings.
/// </summary>
public class Level010Ring : ExtraRotateBehaviour {
	public Level010Box box;

	public override void OnPointerUpEvent() {
		box.CheckPuzzle();
	}
}
