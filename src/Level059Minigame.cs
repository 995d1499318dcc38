/*
 * Runs a dart game. A press shows a crosshair that Update keeps half a unit above the finger with
 * a sine wobble. A release throws the top dart from a stack at a target collider containing the
 * crosshair. A throw within 0.14 of the collider's centre marks the dart as a bullseye. Each hit's
 * callback runs CheckPuzzle, which needs every dart to be a bullseye before it disables input and
 * slides target 3 down. Clicking a thrown dart returns it to the stack, and the icons mirror the
 * number of darts left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level059Minigame : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    private Camera _camera;
    public Transform crosshair;
    /// <summary>
    /// currentDeltaPosition eases toward targetDeltaPosition every frame and is added to the
    /// crosshair offset. Both start at zero.
    /// </summary>
    private Vector2 currentDeltaPosition;
    private Vector2 targetDeltaPosition;
    private Vector3 _fingerPosition;
    public CircleCollider2D[] targets;
    public Level059Dart[] darts;
    public GameObject[] dartsIcons;

    /// <summary>
    /// Darts ready to throw. Pop returns the last pushed dart, so a dart just picked up is the next
    /// one thrown.
    /// </summary>
    private Stack<Level059Dart> _availableDarts;

    private float _time;

    private void Start()
    {
        // _time cycles from −π to π, which gives one full period of the vertical wobble.
        _time = -Mathf.PI;
        _camera = Camera.main;
        currentDeltaPosition = Vector2.zero;
        targetDeltaPosition = Vector2.zero;

        _availableDarts = new Stack<Level059Dart>();
        for (int i = 0; i < darts.Length; i++)
        {
            _availableDarts.Push(darts[i]);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        _fingerPosition = _camera.ScreenToWorldPoint(eventData.position);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        crosshair.gameObject.SetActive(true);

        _fingerPosition = _camera.ScreenToWorldPoint(eventData.position);
    }

    private void Update()
    {
        if (crosshair.gameObject.activeSelf)
        {
            _fingerPosition.z = -1;
            Vector3 newPosition = _fingerPosition + Vector3.up / 2;
            newPosition.x += currentDeltaPosition.x;
            // The wobble amplitude is 1/3 unit: at _time = π/2 the crosshair sits 1/3 above its
            // base offset, and at −π/2 it sits 1/3 below.
            newPosition.y += currentDeltaPosition.y + Mathf.Sin(_time) / 3;
            // At 1.5 radians per second, one 2π cycle takes about 4.2 s before wrapping back to
            // −π.
            _time += Time.deltaTime * 1.5f;

            if(_time >= Mathf.PI)
            {
                _time = -Mathf.PI;
            }

            // Each frame closes a 3 × deltaTime fraction of the remaining gap, which is 5% per
            // frame at 60 fps.
            currentDeltaPosition = Vector2.Lerp(currentDeltaPosition, targetDeltaPosition, Time.deltaTime * 3f);
            crosshair.localPosition = newPosition;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // With no darts left, a release does nothing, and the crosshair is not hidden.
        if (_availableDarts.Count > 0)
        {
            crosshair.gameObject.SetActive(false);

            for (int i = 0; i < targets.Length; i++)
            {
                if (targets[i].OverlapPoint(crosshair.position))
                {
                    Vector3 newPosition = crosshair.position;
                    newPosition.z = -2;
                    Level059Dart currentDart = _availableDarts.Pop();
                    currentDart.Hit(newPosition, targets[i].transform, () =>
                    {
                        CheckPuzzle();
                    });

                    UpdateDartsIcons();

                    // Distance from the crosshair to the collider centre, taken as the target's
                    // world position plus its offset. A distance of 0.1 counts as a bullseye, and
                    // 0.2 does not.
                    float distance = Vector2.Distance(crosshair.position, (Vector2)targets[i].transform.position + targets[i].offset);

                    if (distance < 0.14f)
                    {
                        // The flag is written after Hit starts. CheckPuzzle runs only from the
                        // callback, after the 0.1 s move and 0.3 s shake, so it sees this value.
                        currentDart.hitInTheTarget = true;
                    }
                    else
                    {
                        currentDart.hitInTheTarget = false;
                    }
                }
            }
        }
    }

    public void CheckPuzzle()
    {
        // Every dart must have a bullseye. A dart picked back up has its flag cleared in PickupDart.
        for (int i = 0; i < darts.Length; i++)
        {
            if (!darts[i].hitInTheTarget)
            {
                return;
            }
        }

        // Disabling the collider stops further presses, which ends the game.
        GetComponent<Collider2D>().enabled = false;
        // Needs at least four targets. Target 3 is set to z −3 before it slides to y −0.6.
        targets[3].transform.localPosition = new Vector3(targets[3].transform.localPosition.x, targets[3].transform.localPosition.y, -3);

        targets[3].transform.DOLocalMoveY(-0.6f, 0.5f).SetEase(Ease.OutBack).OnComplete(() => 
        {
            AudioManager.Instance.PlaySound("HitBox");
        });
    }

    public void PickupDart(Level059Dart dart)
    {
        dart.hitInTheTarget = false;
        _availableDarts.Push(dart);
        UpdateDartsIcons();
    }

    private void UpdateDartsIcons()
    {
        // Icon i shows only while i is less than the number of darts left. With 2 darts left,
        // icons 0 and 1 show and the rest hide.
        for (int i = 0; i < dartsIcons.Length; i++)
        {
            if (i < _availableDarts.Count)
                dartsIcons[i].SetActive(true);
            else
                dartsIcons[i].SetActive(false);
        }
    }
}
