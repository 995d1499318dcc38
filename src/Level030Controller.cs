/*
 * Solved when every child's Level030Cell has active equal to required. Then all colliders are
 * turned off, a success sound plays, the field shrinks and the room opens. Each child needs both
 * components.
 */
using DG.Tweening;
using UnityEngine;

public class Level030Controller : MonoBehaviour
{
    public void Check()
    {
        for (int i = 0; i < transform.childCount; i++)
            if(transform.GetChild(i).GetComponent<Level030Cell>().active != transform.GetChild(i).GetComponent<Level030Cell>().required)
                return;
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).GetComponent<Collider2D>().enabled = false;
        AudioManager.Instance.PlaySound("Success");
        transform.DOScale(0f, 1f).OnComplete(() =>
        {
            GameManager.Instance.GetCurrentLevel().OpenRoom();
        });
    }
}
