/*
 * Spins one arrow at a time around a circle: Rotate tops the speed multiplier up to 1, Update
 * turns the current arrow by its speed times the multiplier and lowers the multiplier by 0.02 each
 * frame, and when it reaches zero Check runs once. SwitchArrow only changes arrow while nothing is
 * spinning.
 */
using DG.Tweening;
using UnityEngine;

public class Level092Controller : MonoBehaviour
{
    [SerializeField] private Transform _circle;
    [SerializeField] private Transform[] _arrows;

    private float[] _speed = new[] {5.1f, 9f, 6f}; 
    private float _velocityMultiplier;
    private int _arrowIndex;
    private bool _checked;

    [SerializeField] private Collider2D[] _buttonsColliders;

    /// <summary>
    /// Each row is the target angle and allowed deviation in degrees for the arrow of the same
    /// index.
    /// </summary>
    private float[,] _requiredAngles = new float[,]
    {
        { 20f, 25f },
        { 121f, 19f },
        { 188, 30f },
    };
    
    public void Rotate()
    {
        _velocityMultiplier = 1f;
        _checked = false;
    }
    
    public void SwitchArrow()
    {
        if (_velocityMultiplier <= 0f)
        {
            _arrowIndex = Mathf.RoundToInt(Mathf.Repeat(_arrowIndex + 1, _arrows.Length));
            _arrows[_arrowIndex].DOPunchRotation(new Vector3(0, 0, 4f), 0.3f, 10);
        }
    }

    private void Update()
    {
        _velocityMultiplier = Mathf.Clamp(_velocityMultiplier - 0.02f, 0f, 1f);

        if (_velocityMultiplier > 0f)
        {
            _arrows[_arrowIndex].Rotate(0, 0, _speed[_arrowIndex] * _velocityMultiplier);
        }
        else if (!_checked)
        {
            // Since the multiplier starts at zero, Check also runs once on the first frame.
            _checked = true;
            Check();
        }
    }

    private void Check()
    {
        for (int i = 0; i < _arrows.Length; i++)
        {
            // DeltaAngle handles wrap-around: arrow 0 at 355 degrees is 25 from its target of 20
            // and still passes.
            float delta = Mathf.Abs(Mathf.DeltaAngle(_arrows[i].localEulerAngles.z, _requiredAngles[i, 0]));
            if (delta > _requiredAngles[i, 1])
            {
                return;
            }
        }
        
        for (int i = 0; i < _buttonsColliders.Length; i++)
        {
            _buttonsColliders[i].enabled = false;
        }

        AudioManager.Instance.PlaySound("Spell");
        _circle.DOLocalMoveY(7f, 1f).OnComplete(() =>
        {
            AudioManager.Instance.PlaySound("Success");
            GameManager.Instance.GetCurrentLevel().OpenRoom();
        }).SetEase(Ease.InBack);
    }
}
