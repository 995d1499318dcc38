/*
 * A tile of the wiring puzzle that flips between two sets of open sides when pressed. The swap
 * happens mid-way through a squash-and-restore tween, then the controller re-checks the circuit.
 * The controller fills in the tile's links to its neighbours, and the direction helpers tell
 * whether a side is open and whether a wire arriving from a neighbour can enter.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level085Cell : MonoBehaviour, IPointerDownHandler {
    [Serializable]
    public struct Configuration {
        public List<Direction> openedDirections;
    }

    public enum Direction {
        Top = 0,
        Right = 1,
        Bottom = 2,
        Left = 3
    }

    public struct Link {
        public Direction direction;
        public Level085Cell cell;
    }
    
    public List<Link> links = new List<Link>();
    
    public List<Configuration> configurations;
    public List<GameObject> configurationViews;
    public Level085Controller controller;

    private int _currentConfigurationIndex = 0;
    private bool _active = true;

    public Configuration CurrentConfiguration {
        get {
            return configurations[_currentConfigurationIndex];
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        // Presses are ignored while the transform is still tweening from an earlier flip, and
        // after TurnOff.
        if (!DOTween.IsTweening(transform) && _active) {
            transform.DOScaleX(0.2f, 0.25f).OnComplete(() => {
                SwitchConfiguration();
                AudioManager.Instance.PlaySound("Flip");
                
                transform.DOScaleX(1f, 0.25f).OnComplete(() => {
                    // A tile turned off by a solve checks no more.
                    if (_active) controller.Check();
                });
            });
        }
    }

    public void SwitchConfiguration() {
        configurationViews[_currentConfigurationIndex].SetActive(false);
        // XOR with 1 toggles the index between 0 and 1, so only the first two configurations and
        // views are ever used.
        _currentConfigurationIndex ^= 1;
        configurationViews[_currentConfigurationIndex].SetActive(true);
    }

    public bool DirectionOpened(Direction direction) {
        if (CurrentConfiguration.openedDirections.Contains(direction)) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// incomeDirection is the side the wire leaves the neighbour by; for example, Right requires
    /// this tile to have Left open.
    /// </summary>
    public bool CanConnectFromDirection(Direction incomeDirection) {
        if (CurrentConfiguration.openedDirections.Contains(GetReverseDirection(incomeDirection))) {
            return true;
        }

        return false;
    }

    public static Direction GetReverseDirection(Direction direction) {
        // Adds 2 and wraps at 4: Top 0 becomes Bottom 2, and Left 3 becomes 5, which wraps to
        // Right 1.
        return (Direction)Mathf.Repeat((float) direction + 2, 4);
    }

    public void TurnOff() {
        _active = false;
    }
}
