/*
 * Describes a movable piece: its role, its per-side port flags and whether it may move. It also
 * slides the piece to its parent cell's origin, either at once or over a 0.4 s tween that runs the
 * callback when done.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Level095Element : MonoBehaviour {
  public enum Type {
    Source,
    Path,
    Destination
  }

  [SerializeField] private Type _type;
  [SerializeField] private byte[] _ports;
  [SerializeField] private bool _lockTransition;

  public Type GetElementType() {
    return _type;
  }

  public byte[] Ports() {
    return _ports;
  }

  public bool CanTransit() {
    return !_lockTransition;
  }

  public void UpdatePositionInstant() {
    transform.localPosition = Vector3.zero;
  }

  public void UpdatePosition(Action callback) {
    transform.DOLocalMove(Vector3.zero, .4f).OnComplete(() => {
      callback();
    });
  }
}
