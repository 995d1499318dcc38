/*
 * Checks whether every tile is at its required rotation. When all are, it disables their colliders
 * so clicks stop reaching them, then plays sounds and, after a one-second delay, slides the board
 * away and opens the room.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Level096Minigame : MonoBehaviour {

  [SerializeField] private List<Level096Element> _elements;

  public void Check() {
    for (int i = 0; i < _elements.Count; i++) {
      if (!_elements[i].Valid) {
        return;
      }
    }

    for (int i = 0; i < _elements.Count; i++) {
      _elements[i].TurnOff();
    }

    AudioManager.Instance.PlaySound("Spell");

    transform.DOLocalMoveX(10, 1).SetEase(Ease.InBack).SetDelay(1).OnComplete(() => {
      AudioManager.Instance.PlaySound("Success");
      GameManager.Instance.GetCurrentLevel().OpenRoom();
    }).OnStart(() => {
      AudioManager.Instance.PlaySound("Wind");
    });
  }
}
