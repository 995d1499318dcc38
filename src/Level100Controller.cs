/*
 * Moves a ball between points joined by links in answer to swipe angles. MoveBall takes the first
 * usable link at the current point whose direction lies within 45° of the swipe and tweens the
 * ball to the link's far end. CompleteBallMovement then either finishes the level at
 * requiredBallPoint or re-enables input. The component's enabled flag acts as the input lock:
 * MoveBall clears it, and it is set again when no link matches or a move ends short of the target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Level100Controller : MonoBehaviour
{
    [Serializable]
    public class Link
    {
        /// <summary>
        /// A link has no direction; the ball can cross it from either end.
        /// </summary>
        public Transform pointLeft;
        public Transform pointRight;
        /// <summary>
        /// A dynamic link is usable only while rotatingPart's count equals requiredRotation.
        /// </summary>
        public bool dynamic;
        public int requiredRotation;
    }

    [HideInInspector]
    public Link[] links;

    public Transform ball;
    public Transform initialBallPoint;
    public Transform requiredBallPoint;
    public Level100Center rotatingPart;
    public Collider2D buttonCollider;

    private Transform _currentBallPoint;
    /// <summary>
    /// Reused across swipes instead of allocating a new list each time.
    /// </summary>
    private List<Level100Controller.Link> _linksCache;

    private void Awake()
    {
        ball.position = initialBallPoint.position;
        _currentBallPoint = initialBallPoint;
    }

    public void Show()
    {
        AudioManager.Instance.PlaySound("Toggle");

        buttonCollider.enabled = false;
        gameObject.SetActive(true);

        transform
                .DOLocalMoveX(0, 1).SetEase(Ease.OutBack);
    }

    public void MoveBall(float angle)
    {
        // Cleared first, so Level100Ball and Level100Center ignore input during the search and the
        // move.
        enabled = false;

        HelpManager.Instance.SwitchToNextFrame(1);

        if (_linksCache == null)
        {
            _linksCache = new List<Link>();
        }

        _linksCache.Clear();

        for (int i = 0; i < links.Length; ++i)
        {
            if (links[i].pointLeft.Equals(_currentBallPoint) || links[i].pointRight.Equals(_currentBallPoint))
            {
                // Static links always qualify; dynamic links qualify only when the centre part is
                // turned to their required step.
                if (!links[i].dynamic || (links[i].dynamic && links[i].requiredRotation == rotatingPart.GetRotation()))
                {
                    _linksCache.Add(links[i]);
                }
            }
        }

        // Links are tried in array order, and the first one within 45° wins.
        for (int i = 0; i < _linksCache.Count; ++i)
        {
            var point = _linksCache[i].pointLeft;
            if (_linksCache[i].pointLeft.Equals(_currentBallPoint))
            {
                point = _linksCache[i].pointRight;
            }

            // World-space direction to the far end; for example, a point straight above gives 90°.
            var direction = (Vector2)(point.position - _currentBallPoint.position);
            var otherLinkAngle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            if (CompareAngles(angle, otherLinkAngle))
            {
                // Duration is half the distance; for example, 3 units takes 1.5 s.
                var duration = Vector2.Distance(_currentBallPoint.position, point.position) * 0.5f;
                _currentBallPoint = point;
                // Reparenting makes the ball move with the target's parent if that parent later
                // moves or rotates.
                ball.SetParent(_currentBallPoint.parent);
                ball
                    .DOMove(_currentBallPoint.position, duration)
                    .OnComplete(CompleteBallMovement);
                AudioManager.Instance.PlaySound("Ball");
                return;
            }
        }

        // No link matched the swipe, so input is re-enabled.
        enabled = true;
    }

    private void CompleteBallMovement()
    {
        if (_currentBallPoint.Equals(requiredBallPoint))
        {
            AudioManager.Instance.PlaySound("Spell");
            transform
                .DOLocalMoveX(10, 1).SetEase(Ease.InBack).SetDelay(1)
                .OnComplete(() =>
                {
                    gameObject.SetActive(false);
                    AudioManager.Instance.PlaySound("Success");
                    GameManager.Instance.GetCurrentLevel().OpenRoom();
                })
                .OnStart(() =>
                {
                    AudioManager.Instance.PlaySound("Wind");
                });
        }
        else
        {
            enabled = true;
        }
    }

    public bool CompareAngles(float angleLeft, float angleRight)
    {
        // DeltaAngle wraps around 360. For example, 350 and 10 differ by 20 and match; a
        // difference of exactly 45 still matches.
        float AxB = Mathf.Abs(Mathf.DeltaAngle(angleLeft, angleRight));

        if (AxB <= 45)
        {
            return true;
        }

        return false;
    }
}
