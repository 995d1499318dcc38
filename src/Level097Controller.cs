/*
 * Checks the two lenses when the button is released. One lens at step 1 (30 degrees) and the other
 * at step 8 (240 degrees), in either order, solves the puzzle. A solve freezes the lenses and the
 * button, slides the panel away and opens the room; any other setting plays an error.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class Level097Controller : MonoBehaviour {
  [SerializeField] private List<Level097Lens> _lens;
  [SerializeField] private Level097Button _button;

  public void Check() {
    // Reads only the first two list entries, so the list needs at least two lenses.
    if ((_lens[0].Angle == 1 && _lens[1].Angle == 8) || (_lens[1].Angle == 1 && _lens[0].Angle == 8)) {
      for (int i = 0; i < _lens.Count; i++) {
        _lens[i].TurnOff();
      }

      _button.enabled = false;

      AudioManager.Instance.PlaySound("Spell");
      transform.DOLocalMoveX(10, 1).SetEase(Ease.InBack).SetDelay(0.6f).OnComplete(() => {
        AudioManager.Instance.PlaySound("Success");
        GameManager.Instance.GetCurrentLevel().OpenRoom();
      }).OnStart(() => {
        AudioManager.Instance.PlaySound("Wind");
      });

    } else {
      AudioManager.Instance.PlaySound("Error");
    }
  }

}
