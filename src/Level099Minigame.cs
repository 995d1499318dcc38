/*
 * Solves the rotation minigame when every piece reports Valid. Check returns at the first invalid
 * piece. Otherwise it disables every piece's collider, then slides the panel out and opens the
 * room.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level099Minigame : MonoBehaviour
{
    [SerializeField]
    private List<Level099Element> _elements;

    public void Check()
    {
        // An empty list passes this loop, so Check would solve at once.
        for (int i = 0; i < _elements.Count; ++i)
        {
            if (!_elements[i].Valid)
            {
                return;
            }
        }

        // Disabling colliders blocks further clicks on the pieces once solved.
        for (int i = 0; i < _elements.Count; ++i)
        {
            _elements[i].TurnOff();
        }

        AudioManager.Instance.PlaySound("Spell");
        // Slides to local x 10 over 1 s after a 1 s delay; the room opens when the slide ends.
        transform
            .DOLocalMoveX(10, 1).SetEase(Ease.InBack).SetDelay(1)
            .OnComplete(() =>
            {
                AudioManager.Instance.PlaySound("Success");
                GameManager.Instance.GetCurrentLevel().OpenRoom();
            })
            .OnStart(() =>
            {
                AudioManager.Instance.PlaySound("Wind");
            });
    }
}
