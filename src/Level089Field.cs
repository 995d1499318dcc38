/*
 * A sliding panel that owns the icon set its cells cycle through and decides when every cell is
 * right. Check runs after each cell click; once all cells are valid, Open marks the field
 * completed, lights the button, locks the cells, slides the panel out, then hides it and opens the
 * room. After completion Show no longer slides the panel in and only advances the help hint.
 */
using System.Collections;
using DG.Tweening;
using Extra.Behaviours;
using UnityEngine;
using UnityEngine.UI;

public class Level089Field : CacheBehaviour
{
    [SerializeField] private Sprite[] _icons;
    [SerializeField] private Level089Cell[] _cells;
    [SerializeField] private Collider2D _buttonCollider;
    [SerializeField] private SpriteRenderer _buttonRenderer;

    private bool _completed;

    public void Show()
    {
        if (!_completed)
        {
            AudioManager.Instance.PlaySound("Wind");
            _buttonCollider.enabled = false;    
            gameObject.SetActive(true);
            _transform.DOLocalMoveX(0f, 1f).SetEase(Ease.OutBack);
        }
        
        HelpManager.Instance.SwitchToNextFrame(1.5f);
    }

    public void Hide()
    {
        Hide(true);
    }
    
    public void Hide(bool turnoff)
    {
        AudioManager.Instance.PlaySound("Wind");
        
        _transform.DOLocalMoveX(5f, 1f).SetEase(Ease.InBack).OnComplete(() =>
        {
            _buttonCollider.enabled = true;
            
            // Open passes false, so the panel stays active until Open deactivates it itself one
            // second later.
            if (turnoff)
            {
                gameObject.SetActive(false);
            }
        });
    }

    public Sprite GetIconByIndex(int index)
    {
        return _icons[index];
    }

    public int GetIconsCount()
    {
        return _icons.Length;
    }

    public void Check()
    {
        // Any wrong cell stops the check; with no cells the field opens at once.
        for (int i = 0; i < _cells.Length; i++)
        {
            if (!_cells[i].Valid())
            {
                return;
            }
        }

        StartCoroutine(Open());
    }

    private IEnumerator Open()
    {
        AudioManager.Instance.PlaySound("Success");
        _completed = true;
        _buttonRenderer.enabled = true;
        
        foreach (var cell in _cells)
        {
            cell.TurnOff();
        }

        yield return new WaitForSeconds(1f);
        
        Hide(false);
        
        yield return new WaitForSeconds(1f);

        gameObject.SetActive(false);
        GameManager.Instance.GetCurrentLevel().OpenRoom();
    }
}
