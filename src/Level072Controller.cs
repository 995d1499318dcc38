/*
 * Shows the ring puzzle once three parts are placed, sliding it down into view. It finishes the
 * puzzle when every circle is within tolerance: all circles are disabled, success and wind sounds
 * play, and the puzzle slides up, hides itself and opens the level's room.
 */
using DG.Tweening;
using Extra.Behaviours;
using UnityEngine;

public class Level072Controller : CacheBehaviour {
    public Level072Circle[] circles;
    private int _partsPlaced;

    public void CheckPuzzle() {
        // Any circle still out of tolerance ends the check with no effect.
        for (int i = 0; i < circles.Length; i++) {
            if (circles[i].PlacedRight() == false) {
                return;
            }
        }

        for (int i = 0; i < circles.Length; i++) {
            circles[i].TurnOff();
        }
        AudioManager.Instance.PlaySound("Success");
        AudioManager.Instance.PlaySound("Wind");
        _transform.DOLocalMoveY(6, 1).SetEase(Ease.InBack).OnComplete(() => {
            gameObject.SetActive(false);
            GameManager.Instance.GetCurrentLevel().OpenRoom();
        });
    }

    public void PlaceElement() {
        _partsPlaced++;
        // The test is equality, so the puzzle is shown once, on the third placement.
        if (_partsPlaced == 3) {
            ShowPuzzle();
        }
    }

    public void ShowPuzzle() {
        AudioManager.Instance.PlaySound("Wind");
        gameObject.SetActive(true);
        _transform.DOLocalMoveY(0, 1).SetEase(Ease.OutBack);
    }
}
