/*
 * Holds a target count that each matching completed link lowers by one; the text shows the count
 * while it is positive, X once it goes below zero and OK at exactly zero, which is the only state
 * Valid accepts.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level084Cube : MonoBehaviour {
    [System.Serializable]
    public class Link {
        public Level084Node nodeLeft;
        public Level084Node nodeRight;
    }

    public List<Link> links;
    public int defaultValue = 0;

    private TextMesh _textComponent;

    private int _value;

    private void Awake() {
        _textComponent = GetComponent<TextMesh>();
        Reset();
    }

    public void DecreaseValue() {
        _value = _value - 1;
        OnValueChanged();
        AudioManager.Instance.PlaySound("Pip");
    }

    public bool Valid() {
        return _value == 0;
    }

    public void Reset() {
        _value = defaultValue;
        OnValueChanged();
    }

    /// <summary>
    /// Pairs match in either order, so a link drawn right-to-left counts the same, and a link
    /// listed twice lowers the value twice.
    /// </summary>
    public void OnLinkActivated(Level084Node nodeLeft, Level084Node nodeRight) {
        foreach (Link link in links) {
            if ((link.nodeLeft.Equals(nodeLeft) && link.nodeRight.Equals(nodeRight)) ||
                link.nodeLeft.Equals(nodeRight) && link.nodeRight.Equals(nodeLeft)) {
                DecreaseValue();
            }
        }
    }

    private void OnValueChanged() {
        if (_value > 0) {
            _textComponent.text = $"{_value}";
        }
        else if (_value < 0) {
            _textComponent.text = "X";
        }
        else {
            _textComponent.text = "OK";
        }
    }
}
