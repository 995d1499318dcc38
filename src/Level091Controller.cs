/*
 * Drives a level with a row of boxes of which one is shown at a time, a paper popup that slides in
 * and out, and the completion step. Complete, called when the rotating puzzle is solved, first
 * hides the paper if it is showing and then waits before playing success and opening the room.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Level091Controller : MonoBehaviour
{
    [SerializeField] private GameObject[] _boxes;
    [SerializeField] private Transform _paperPopupTransform;
    [SerializeField] private Transform _paperCloseButtonTransform;

    /// <summary>
    /// -1 matches no box, so the first OpenBox call always acts.
    /// </summary>
    private int _openedBoxIndex = -1;
    
    public void OpenBox(int index)
    {
        // Asking for the box already open does nothing, not even a help advance; an index outside
        // the array hides every box and plays no sound.
        if (index != _openedBoxIndex)
        {
            _openedBoxIndex = index;
           
            for (int i = 0; i < _boxes.Length; i++)
            {
                if (i != _openedBoxIndex)
                {
                    _boxes[i].SetActive(false);
                }
                else
                {
                    _boxes[i].SetActive(true);
                    AudioManager.Instance.PlaySound("ShelveOpen");
                }
            }

            HelpManager.Instance.SwitchToNextFrame();
        }
    }

    public void ShowPaper()
    {
        _paperPopupTransform.gameObject.SetActive(true);
        _paperPopupTransform.DOLocalMoveY(0f, 0.5f).SetEase(Ease.OutBack);
        AudioManager.Instance.PlaySound("WindShort");
        HelpManager.Instance.SwitchToNextFrame(0.6f);
    }

    public void HidePaper()
    {
        _paperCloseButtonTransform.DOPunchScale(new Vector3(-0.2f, -0.2f, -0.2f), 0.5f, 10);
        _paperPopupTransform.DOLocalMoveY(5f, 0.5f).SetEase(Ease.InBack).OnComplete(() => _paperPopupTransform.gameObject.SetActive(false));
        AudioManager.Instance.PlaySound("Tap");
        HelpManager.Instance.SwitchToNextFrame(0.6f);
    }

    public void Complete()
    {
        StartCoroutine(CompleteInstructions());
    }

    private IEnumerator CompleteInstructions()
    {
        float delay = 0.5f;

        if (_paperPopupTransform.gameObject.activeSelf)
        {
            HidePaper();
            // Longer than the 0.5 s slide-out that HidePaper starts.
            delay = 0.8f;
        }

        yield return new WaitForSeconds(delay);

        AudioManager.Instance.PlaySound("Success");
        GameManager.Instance.GetCurrentLevel().OpenRoom();
    }
}
