/*
 * Counts receivers lit by the beam; Raycast redraws the beam from the initial source and, when at
 * least two receivers were activated, runs the exit: a one-second delay, a slide to local x 10
 * with wind, then deactivation, success and opening the room. Reset, called when a mirror is
 * picked up, resets every source and zeroes the count.
 */
using DG.Tweening;
using UnityEngine;

public class Level094Controller : MonoBehaviour
{
    [SerializeField] private Level094Source[] _sources;
    [SerializeField] private Level094Source _initialSource;

    private int _receiversActivated;

    private void Start()
    {
        Raycast();
    }

    public void Reset()
    {
        for (int i = 0; i < _sources.Length; i++)
        {
            _sources[i].Reset();
        }
        
        _receiversActivated = 0;
    }

    public void Raycast()
    {    
        _initialSource.UpdateRay();

        // A running exit tween means the beam was solved already, so it is not run again.
        if (_receiversActivated >= 2 && !DOTween.IsTweening(transform))
        {
            // The count is read after UpdateRay, so activations during that call are included.
            AudioManager.Instance.PlaySound("Spell");

            transform.DOLocalMoveX(10, 1f)
                .OnStart(() =>
                {
                    AudioManager.Instance.PlaySound("Wind");
                })
                .SetEase(Ease.InBack)
                .SetDelay(1)
                .OnComplete(() =>
                {    
                    gameObject.SetActive(false);
                    AudioManager.Instance.PlaySound("Success");
                    GameManager.Instance.GetCurrentLevel().OpenRoom();
                });
        }
    }

    public void ActivateReceiver()
    {
        _receiversActivated++;
    }
}
