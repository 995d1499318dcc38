/*
 * Shows the picture's hint only on the first click, playing its animation and sound and advancing
 * the help frame; later clicks do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level093Picture : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private Animator _animator;
    private bool _hintShown;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_hintShown)
        {
            _hintShown = true;
            _animator.SetTrigger("ShowHint");
            AudioManager.Instance.PlaySound("WindShort");
            HelpManager.Instance.SwitchToNextFrame(1f);
        }
    }
}
