/*
 * Runs a ring-shaped combination lock: while unsolved, Update keeps the body and cover spinning,
 * and each Check call reads the index every block reports and compares it with the valid
 * combination at every cyclic starting point of the ring. The first matching start turns all
 * blocks off, sets the completed flag that stops the spin, and starts Open, which lights the
 * button, settles body and cover, slides the panel out and then opens the room. Awake must run
 * before Check, since it sizes the buffer that BuildIndexesArray fills.
 */
using System.Collections;
using System.Text;
using DG.Tweening;
using Extra.Behaviours;
using UnityEngine;

public class Level088Controller : CacheBehaviour
{
    [SerializeField] private float[] _blockPositions;
    [SerializeField] private int[] _validCombination;
    [SerializeField] private Level088Block[] _blocks;
    [SerializeField] private Transform _bodyTransform;
    [SerializeField] private Transform _coverTransform;
    [SerializeField] private SpriteRenderer _buttonRenderer;
    [SerializeField] private Sprite _buttonOn;
    [SerializeField] private Collider2D _buttonCollider;
    private int[] _currentCombination;
    private bool _completed;
    private float _tickTimer;

    private void Awake()
    {
        // One slot per block; the buffer is refilled in place for each rotation Check tries.
        _currentCombination = new int[_blocks.Length];
    }
    
    public void Show()
    {
        AudioManager.Instance.PlaySound("Wind");
        // The button collider is turned off while the panel is shown, and nothing in this class
        // turns it back on.
        _buttonCollider.enabled = false;
        gameObject.SetActive(true);
        transform.DOLocalMoveX(0f, 1f).SetEase(Ease.OutBack);
    }

    public float GetPositionByIndex(int index)
    {
        return _blockPositions[index];
    }
    
    public void Check()
    {
        for (int i = 0; i < _blocks.Length; i++)
        {
            BuildIndexesArray(i);

            if (CompareArrays(_validCombination, _currentCombination))
            {
                AudioManager.Instance.PlaySound("Success");
                
                foreach (var block in _blocks)
                {
                    block.TurnOff();
                }

                _completed = true;

                StartCoroutine(Open(i));
                return;
            }
        }
    }

    private void Log()
    {
        var builder = new StringBuilder();
        
        for (int i = 0; i < _currentCombination.Length; i++)
        {
            builder.Append(_currentCombination[i]);
            builder.Append(' ');
        }
        
        Debug.Log(builder.ToString());    
    }
    
    private void BuildIndexesArray(int startIndex)
    {
        for (int i = 0; i < _blocks.Length; i++)
        {
            // Wraps the read position around the ring: with 4 blocks and startIndex 2, slots 0 to
            // 3 read blocks 2, 3, 0, 1.
            int index = Mathf.RoundToInt(Mathf.Repeat(startIndex + i, _blocks.Length));
            _currentCombination[i] = _blocks[index].GetIndex();
        }
    }
    
    private bool CompareArrays(int[] a, int[] b)
    {
        if (a.Length != b.Length)
        {
            return false;
        }

        for (int i = 0; i < a.Length; i++)
        {
            if (a[i] != b[i])
            {
                return false;
            }
        }

        return true;
    }

    private void Update()
    {
        if (!_completed)
        {
            float eulerZ = _bodyTransform.localEulerAngles.z;
            // The body turns 20 degrees per second forward and the cover 8 per second backward,
            // both kept in 0 to 360.
            eulerZ = Mathf.Repeat(eulerZ + Time.deltaTime * 20f, 360);
            _bodyTransform.localEulerAngles = new Vector3(0, 0, eulerZ);
            
            eulerZ = _coverTransform.localEulerAngles.z;
            eulerZ = Mathf.Repeat(eulerZ - Time.deltaTime * 8f, 360);
            _coverTransform.localEulerAngles = new Vector3(0, 0, eulerZ);
        }
    }

    private IEnumerator Open(int index)
    {
        _buttonRenderer.sprite = _buttonOn;

        yield return new WaitForSeconds(0.2f);
        
        AudioManager.Instance.PlaySound("DragMetal");
        _bodyTransform.DOLocalRotate(new Vector3(0f, 0f, 0f), 1f, RotateMode.FastBeyond360).SetEase(Ease.InBack);
        // The cover ends at minus 45 degrees per step of the matching start, so a start of 2
        // leaves it at -90.
        _coverTransform.DOLocalRotate(new Vector3(0f, 0f, -index * 45f), 1f).SetEase(Ease.InBack);

        yield return new WaitForSeconds(2f);

        AudioManager.Instance.PlaySound("Wind");
        transform.DOLocalMoveX(5f, 1f);
        
        yield return new WaitForSeconds(1f);
        
        gameObject.SetActive(false);
        GameManager.Instance.GetCurrentLevel().OpenRoom();
    }
}
