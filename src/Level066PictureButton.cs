/*
 * A picture tile that cycles through its sprites on each click and counts as valid when the shown
 * sprite is the target one.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level066PictureButton : MonoBehaviour, IPointerClickHandler
{
    
    public Sprite[] sprites;
    public Sprite targetSprite;
    private SpriteRenderer _renderer;

    public int _currentSpriteIndex = 0;

    public Level066Controller controller;

    private void Start()
    {
        _renderer = GetComponent<SpriteRenderer>();
        
        // An index at or past the end starts from the first sprite.
        if (_currentSpriteIndex >= sprites.Length)
        {
            _currentSpriteIndex = 0;
        }
        
        _renderer.sprite = sprites[_currentSpriteIndex];
    }

    public bool IsValid()
    {
        return _renderer.sprite == targetSprite;
    }
    
    public void OnPointerClick(PointerEventData eventData)
    {
        _currentSpriteIndex++;

        if (_currentSpriteIndex >= sprites.Length)
        {
            _currentSpriteIndex = 0;
        }
        
        _renderer.sprite = sprites[_currentSpriteIndex];
        // Runs after the sprite changes, so the controller sees this click's result. Help advances
        // only when this tile becomes correct.
        controller.CheckPuzzle();
        AudioManager.Instance.PlaySound("Button");
        if (IsValid())
        {
            HelpManager.Instance.SwitchToNextFrame();
        }
    }
}
