/*
 * Runs a puzzle where groups of parts are merged until one active group is left, then animates
 * that group's parts into a final layout. Show slides the object in. MergeGroups moves parts from
 * the smaller group into the larger one, hides the emptied group, then calls Check. Once Check
 * finds a single active group, it reparents that group's parts to this object and tweens them into
 * place.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level077Controller : MonoBehaviour
{
    public Vector3[] partsDelta;

    public Level077Group[] groups;
    public Collider2D frameCollider, keyboardCollider;

    Transform _transform;

    public float z = -0.75f;

    void Awake()
    {
        _transform = transform;
    }

    public void Show()
    {
        AudioManager.Instance.PlaySound("Wind");
        gameObject.SetActive(true);
        frameCollider.enabled = false;

        _transform.DOLocalMoveX(0, 1f).SetEase(Ease.OutBack);
    }

    public void MergeGroups(Level077Group leftGroup, Level077Group rightGroup)
    {
        // Swaps so that the smaller group is the one emptied, and fewer parts are moved; a tie
        // keeps the given order.
        if (rightGroup.parts.Count < leftGroup.parts.Count)
        {
            var temp = leftGroup;
            leftGroup = rightGroup;
            rightGroup = temp;
        }

        leftGroup.gameObject.SetActive(false);
        for (int i = 0; i < leftGroup.parts.Count; i++)
        {
            rightGroup.parts.Add(leftGroup.parts[i]);
            leftGroup.parts[i].SetGroup(rightGroup);
        }
        leftGroup.parts.Clear();

        AudioManager.Instance.PlaySound("Cloth");
        rightGroup.Arrange();

        Check();
    }

    public void Check()
    {
        int groupCount = 0;
        Level077Group lastActiveGroup = null;
        for (int i = 0; i < groups.Length; i++)
        {
            if (groups[i].gameObject.activeSelf)
            {
                groupCount++;
                lastActiveGroup = groups[i];
            }
        }

        // Waits while more than one group is active, and also does nothing when no group is
        // active.
        if (groupCount > 1 || lastActiveGroup == null)
            return;

        enabled = false;

        var sequence = DOTween.Sequence();

        // The keyboard collider turns on only after every joined part tween has finished.
        sequence.OnComplete(() =>
        {
            keyboardCollider.enabled = true;
        });

        AudioManager.Instance.PlaySound("Success");

        for (int i = 0; i < lastActiveGroup.parts.Count; i++)
        {
            lastActiveGroup.parts[i].transform.SetParent(_transform);
            // Each part's target is its partsDelta entry, picked by part id and shifted; for
            // example (2, 3, 5) becomes (0.6, 1, 0).
            Vector3 delta = partsDelta[lastActiveGroup.parts[i].id];
            delta.x -= 1.4f;
            delta.y -= 2f;
            delta.z = 0;

            sequence.Join(lastActiveGroup.parts[i].transform.DOLocalMove(delta, 1f));
        }

        _transform.DOScale(0.25f, 1f);
        _transform.DOLocalMove(new Vector3(-1.6f, 1f, -1f), 1f);
    }

    void OnDrawGizmos()
    {
    }
}
