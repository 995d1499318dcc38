/*
 * A popup holding the rotating pieces; each piece's finished turn calls Check, and when all pieces
 * are valid it breaks them, disables the open and close buttons, slides away and tells the
 * controller to complete.
 */
using DG.Tweening;
using UnityEngine;

public class Level091Field : MonoBehaviour
{
    [SerializeField] private Level091Element[] _elements;
    [SerializeField] private Collider2D _closeButtonCollider;
    [SerializeField] private Collider2D _buttonCollider;
    [SerializeField] private Level091Controller _controller;

    public void Show()
    {
        AudioManager.Instance.PlaySound("WindShort");
        gameObject.SetActive(true);
        transform.DOLocalMoveY(0f, 0.5f).SetEase(Ease.OutBack);
        HelpManager.Instance.SwitchToNextFrame(0.6f);
    }
    
    public void Hide()
    {
        _closeButtonCollider.transform.DOPunchScale(new Vector3(-0.2f, -0.2f, -0.2f), 0.5f, 10);
        // Slides up and deactivates only after the half-second move ends.
        transform.DOLocalMoveY(5f, 0.5f).SetEase(Ease.InBack).OnComplete(() => gameObject.SetActive(false));
        AudioManager.Instance.PlaySound("Tap");
    }

    public void Check()
    {
        // One invalid piece ends the check with nothing changed.
        for (int i = 0; i < _elements.Length; i++)
        {
            if (!_elements[i].Valid())
            {
                return;
            }
        }

        for (int i = 0; i < _elements.Length; i++)
        {
            _elements[i].Break();
        }
        
        _buttonCollider.enabled = false;
        _closeButtonCollider.enabled = false;

        Hide();
        _controller.Complete();
    }
}
