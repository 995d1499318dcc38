/*
 * Controls the corridor exit of a level. While a next level exists, it shows an arrow, and a click
 * loads that level. After the last level it shows the braam object instead. The first click there
 * plays a DOTween rise, scale and glow sequence, hides the braam, and shows the final tutorial
 * message, whose callback returns to the main menu.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class CorridorController : MonoBehaviour, IPointerClickHandler
{
    public GameObject arrow;
    public GameObject braam;
    public SpriteRenderer bless;

    /// <summary>
    /// Set on the first final click and never cleared, so repeated clicks cannot start the sequence
    /// again.
    /// </summary>
    private bool braamLocked;

    private void OnEnable()
    {
        // Example: with 10 total levels, ID 9 gives 10 <= 10 and shows the arrow, while ID 10
        // gives 11 and shows the braam.
        if (GameManager.Instance.GetCurrentLevel().GetID() + 1 <= GameManager.TOTAL_LEVELS)
        {
            arrow.SetActive(true);
            braam.SetActive(false);
        }
        else
        {
            arrow.SetActive(false);
            braam.SetActive(true);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameManager.Instance.GetCurrentLevel().GetID() + 1 <= GameManager.TOTAL_LEVELS)
        {
            GameManager.Instance.LoadLevel(GameManager.Instance.GetCurrentLevel().GetID() + 1);
        }
        else if (!braamLocked)
        {
            braamLocked = true;
            StartCoroutine(BraamTask());
        }
    }

    private IEnumerator BraamTask()
    {
        // Steigen 
        braam.transform.localPosition = new Vector3(braam.transform.localPosition.x, braam.transform.localPosition.y,
            -16);
        braam.transform.DOLocalMove(new Vector3(0, 0.6f, -16), 0.5f);
        braam.transform.DOScale(2, 1).SetEase(Ease.OutBack);
        bless.gameObject.SetActive(true);
        bless.DOFade(1f, 0.5f);
        // Loops forever (-1) at one full turn every 5 seconds, and nothing in this class stops it.
        bless.transform.DOLocalRotate(new Vector3(0, 0, 360), 5, RotateMode.FastBeyond360).SetEase(Ease.Linear)
            .SetLoops(-1);
        yield return new WaitForSeconds(2);
        braam.transform.DOScale(0, 1).SetEase(Ease.InBack);
        // Waits slightly longer than the 1-second shrink, so the braam is deactivated only after
        // it reaches zero scale.
        yield return new WaitForSeconds(1.1f);
        braam.SetActive(false);
        TutorialController.Instance.ShowMessage("Tutorial.Final", () => { GameManager.Instance.ShowMainMenu(); });
    }
}
