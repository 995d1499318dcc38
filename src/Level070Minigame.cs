/*
 * Runs a connect-the-dots puzzle. The player presses a dot and drags through other dots. Each move
 * between two dots joined by an unused link lights that link and makes the reached dot current. A
 * line parented to the current dot is stretched and turned on each drag event to follow the
 * pointer. Releasing resets all dots, links and the counter, so the figure must be drawn in one
 * stroke. When the current dot has no unused link and every link is lit, the collider is disabled,
 * the shadow fades and the parent slides up before the level's room opens.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level070Minigame : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {
    [System.Serializable]
    public class Link {
        public Level070Dot dotFrom;
        public Level070Dot dotTo;
        public SpriteRenderer link;
        public bool activated;

        public bool Linked(Level070Dot dotOne, Level070Dot dotTwo) {
            return (dotFrom.Equals(dotOne) && dotTo.Equals(dotTwo) || dotFrom.Equals(dotTwo) && dotTo.Equals(dotOne));
        }
    }

    public Link[] links;
    public Level070Dot[] dots;
    public Transform dynamicLine;

    private Camera _camera;
    private Level070Dot _currentDot;

    private Color _colorActive = Color.white;
    private Color _colorInactive = new Color32(143, 77, 27, 255);
    public AudioSource beepSound;
    /// <summary>
    /// Counts dots reached in the current stroke, including dots reached again. It is used only to
    /// set the beep pitch.
    /// </summary>
    private int _dotsActivated;
    public SpriteRenderer shadow;

    private void Start() {
        _camera = Camera.main;
    }

    public void OnPointerDown(PointerEventData eventData) {
        var mousePos = _camera.ScreenToWorldPoint(eventData.position);

        // The loop does not stop at the first hit. Every dot under the press is activated and
        // counted, and the last one in the array becomes current.
        for (int i = 0; i < dots.Length; i++) {
            if (dots[i].Overlap(mousePos)) {
                dots[i].Activate();
                PlaySound();
                _dotsActivated++;
                _currentDot = dots[i];
                dynamicLine.SetParent(_currentDot.transform);
                dynamicLine.localPosition = Vector3.forward*0.1f;
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData) {
        _dotsActivated = 0;
        _currentDot = null;
        dynamicLine.localScale = Vector3.one;
        for (int i = 0; i < dots.Length; i++) {
            dots[i].Deactivate();
        }
        for (int i = 0; i < links.Length; i++) {
            links[i].link.color = _colorInactive;
            links[i].activated = false;
        }
    }

    public void OnDrag(PointerEventData eventData) {

        var mousePos = _camera.ScreenToWorldPoint(eventData.position);
        for (int i = 0; i < dots.Length; i++) {
            if (dots[i].Overlap(mousePos)) {
                // Until a dot has been pressed in this stroke, _currentDot is null and that null is
                // passed into GetLink.
                var link = GetLink(_currentDot, dots[i]);
                if (link != null) {
                    // A link that is already drawn is passed over, so the loop goes on to other
                    // overlapping dots. If none qualify, the line just follows the pointer.
                    if (!link.activated) {
                        dots[i].Activate();
                        PlaySound();
                        _dotsActivated++;
                        _currentDot = dots[i];
                        dynamicLine.SetParent(_currentDot.transform);
                        dynamicLine.localScale = Vector3.one;
                        dynamicLine.localPosition = Vector3.forward*0.1f;
                        link.link.color = _colorActive;
                        link.activated = true;
                        // Success is tested only when the stroke reaches a dot with no unused link
                        // left. PuzzleSolved also advances the help frame whenever it returns
                        // true.
                        if (!HasFreeLinks(_currentDot)) {
                            if (PuzzleSolved()) {
                                GetComponent<Collider2D>().enabled = false;
                                shadow.DOFade(0, 1).SetEase(Ease.InBack);
                                transform.parent.DOLocalMoveY(5, 1).SetEase(Ease.InBack).OnComplete(() => {
                                    AudioManager.Instance.PlaySound("Success");
                                    GameManager.Instance.GetCurrentLevel().OpenRoom();
                                });
                            }
                        }
                        // Returning skips the line stretching below for this event. The line was
                        // instead reset to unit scale at the new dot.
                        return;
                    }
                }
            }
        }

        // Local y scale is 20 times the world distance, so a pointer 0.5 away gives scale 10.
        // Adding 270 to Atan2's angle, which is 0 along +x, turns the line's local +y axis toward
        // the pointer.
        var dif = mousePos - dynamicLine.position;
        var dist = 20f *Vector2.Distance(dynamicLine.position, mousePos);
		var dAngle =Mathf.Atan2(dif.y, dif.x) * Mathf.Rad2Deg + 270;
        dynamicLine.localScale = new Vector3(1, dist, 1);
        dynamicLine.localRotation = Quaternion.Euler(0, 0, dAngle);
    }

    private void PlaySound() {
        // Pitch is 1.0 - 0.035 × (12 - count). The first dot gives 0.615, the twelfth gives 1.0,
        // and later dots go above 1.
        beepSound.pitch = 1.0f - 0.035f*(12 - _dotsActivated);
        beepSound.mute = AudioManager.Instance.SoundsMuted();
        beepSound.Play();
    }

    /// <summary>
    /// Returns the first link joining the two dots in either order, or null if there is none.
    /// </summary>
    public Link GetLink(Level070Dot dotFrom, Level070Dot dotTo) {
        for (int i = 0; i < links.Length; i++) {
            if (links[i].Linked(dotFrom, dotTo)) {
                return links[i];
            }
        }
        return null;
    }

    /// <summary>
    /// True if any link touching the dot, at either end, is still unlit.
    /// </summary>
    public bool HasFreeLinks(Level070Dot dot) {
        for (int i = 0; i < links.Length; i++) {
            if (links[i].dotFrom.Equals(dot) || links[i].dotTo.Equals(dot)) {
                if (!links[i].activated) {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Besides testing that every link is lit, this advances the help frame on success. Each true
    /// result therefore moves help on once more.
    /// </summary>
    public bool PuzzleSolved() {
        for (int i = 0; i < links.Length; i++) {
            if (!links[i].activated) {
                return false;
            }
        }

        HelpManager.Instance.SwitchToNextFrame();
        return true;
    }

    /// <summary>
    /// Editor-only drawing of each fully assigned link as a yellow line between its dots.
    /// </summary>
    private void OnDrawGizmos() {
        Gizmos.color = Color.yellow;
        for (int i = 0; i < links.Length; i++) {
            if (links[i].dotFrom != null && links[i].dotTo != null && links[i].link != null) {
                Gizmos.DrawLine(links[i].dotFrom.transform.position, links[i].dotTo.transform.position);
            }
        }
    }
}
