/*
 * Checks a sequence of place combinations, one per click, and advances a triangle marker on each
 * success. A click passes only if every place in the current combination has its target active
 * state. On a pass, all those places are switched off and the next combination becomes current.
 * After the last one, the button disables its collider and opens the room. Pressing and releasing
 * swap the up and down sprites.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level061Button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    [Serializable]
    public struct Combination
    {
        public CombinationItem[] items;
    }

    [Serializable]
    public struct CombinationItem
    {
        public Level061Place place;
        public bool targetState;
    }

    [SerializeField] private Transform[] _trianglePoints;
    [SerializeField] private Transform _triangleTransform;

    public Sprite spriteUp;
    public Sprite spriteDown;

    private SpriteRenderer _spriteRenderer;

    public Combination[] combinations;

    private int _currentCombinationID = 0;
    
    // Start is called before the first frame update
    void Start()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        var combination = combinations[_currentCombinationID];
        
        for (int i = 0; i < combination.items.Length; i++)
        {
            // A single mismatch fails the whole combination and leaves its places as they are.
            if (combination.items[i].place.IsActive() != combination.items[i].targetState)
            {
                AudioManager.Instance.PlaySound("Error");
                return;
            }
        }

        AudioManager.Instance.PlaySound("Success");
        
        for (int i = 0; i < combination.items.Length; i++)
        {
            combination.items[i].place.Deactivate();
        }

        _currentCombinationID++;

        // For example, with two combinations and two points, the first success moves the triangle
        // to point 1, and the second moves nothing but opens the room.
        if (_currentCombinationID < _trianglePoints.Length)
        {
            _triangleTransform.DOMove(_trianglePoints[_currentCombinationID].position, 0.5f);
        }

        if (_currentCombinationID >= combinations.Length)
        {
            GetComponent<Collider2D>().enabled = false;
            GameManager.Instance.GetCurrentLevel().OpenRoom();
        }
        
        HelpManager.Instance.SwitchToNextFrame();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _spriteRenderer.sprite = spriteDown;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _spriteRenderer.sprite = spriteUp;
    }
}
