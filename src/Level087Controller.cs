/*
 * Runs a combining puzzle. Clicks on cells select elements into two alternating selection slots,
 * and Combine looks for a listed, still unused combination of the pair. A match plays the combine
 * animation, then brings the result element into view and sends it to its own cell; no match only
 * plays an error sound. Pushing the key entity slides the panel away.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Level087Controller : MonoBehaviour {
    
    [SerializeField]
    private Transform _initialElementParent;

    [Serializable]
    public struct Combination {
        [SerializeField]
        private Level087Element elementAlpha;
        [SerializeField]
        private Level087Element elementBeta;
        [SerializeField]
        private Level087Element result;

        /// <summary>
        /// Each combination works once. Because _used lives in the struct, Use takes effect only
        /// because CombineElements calls it on the array element itself rather than on a copy.
        /// </summary>
        private bool _used;

        public bool CorrespondsParts(Level087Element e0, Level087Element e1) {
            // The order of the two parts does not matter.
            return (e0.Equals(elementAlpha) && e1.Equals(elementBeta)) ||
                   (e1.Equals(elementAlpha) && e0.Equals(elementBeta));
        }

        public Level087Element GetCombinationResult() {
            return result;
        }

        public void Use() {
            _used = true;
        }

        public bool CanUse() {
            return !_used;
        }
    }
    
    [SerializeField]
    private Combination[] _combinations;

    [SerializeField]
    private Transform[] _cellSelections;

    [SerializeField]
    private Animator _combineAnimator;

    [SerializeField]
    private Collider2D _combineButtonCollider;
    
    [SerializeField]
    private Entity _key;

    private int _selectionIndex;

    private Level087Element[] _selectedElements = new Level087Element[2];

    private void Start() {
        _key.SetOnPushAction(() => {
            Hide();
        });
    }

    public void Hide() {
        AudioManager.Instance.PlaySound("Wind");
        transform.DOLocalMoveX(5f, 1.0f).SetEase(Ease.InBack).OnComplete(() => {
            gameObject.SetActive(false);
        });
    }

    public void SelectElement(Level087Element element) {
        // A cell that is already selected is ignored, so one element cannot fill both slots.
        if (element.GetCell().Selected()) {
            return;
        }

        // The index runs 1, 0, 1, ..., starting at 1 on the first pick, so a third pick replaces
        // the older selection.
        _selectionIndex = Mathf.RoundToInt(Mathf.Repeat((_selectionIndex += 1), 2));
        
        // The element being replaced has its cell deselected, so it can be picked again later.
        if (_selectedElements[_selectionIndex] != null) {
            _selectedElements[_selectionIndex].GetCell().Deselect();
        }

        AudioManager.Instance.PlaySound("Pip");
        
        _selectedElements[_selectionIndex] = element;
        _selectedElements[_selectionIndex].GetCell().Select();
        _cellSelections[_selectionIndex].gameObject.SetActive(true);
        _cellSelections[_selectionIndex].position = element.GetCell().Position;
    }

    public void Combine() {
        // CombineElements throws when nothing matches. With fewer than two picks, Equals on the
        // null slot throws as well, and the catch plays the error sound in either case.
        try {
            Level087Element element = CombineElements(_selectedElements[0], _selectedElements[1]);
            StartCoroutine(CreateElement(element));
            HelpManager.Instance.SwitchToNextFrame(2.0f);
        }
        catch (Exception) {
            AudioManager.Instance.PlaySound("Error");
        }
    }

    private Level087Element CombineElements(Level087Element e0, Level087Element e1) {
        for (int i = 0; i < _combinations.Length; i++) {
            if (_combinations[i].CorrespondsParts(e0, e1) && _combinations[i].CanUse()) {
                _combinations[i].Use();
                return _combinations[i].GetCombinationResult();
            }
        }

        throw new Exception("Can't combine selected elements");
    }

    /// <summary>
    /// The combine button collider stays off for the whole sequence, 1.06 + 0.6 + 1.0 = 2.66
    /// seconds, so Combine cannot be triggered again meanwhile.
    /// </summary>
    private IEnumerator CreateElement(Level087Element element) {
        AudioManager.Instance.PlaySound("Wind");
        _combineButtonCollider.enabled = false;
        _combineAnimator.SetTrigger("Combine");
        yield return new WaitForSeconds(1.06f);
        AudioManager.Instance.PlaySound("Spell");
        element.SetParent(_initialElementParent);
        // The result is placed at local z -5 under the initial parent, then Pickup moves it into
        // its own cell.
        element.transform.localPosition = Vector3.back * 5;
        yield return new WaitForSeconds(0.6f);
        element.Pickup();
        yield return new WaitForSeconds(1.0f);
        _combineButtonCollider.enabled = true;
    }
}
