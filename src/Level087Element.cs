/*
 * An element tied to one fixed cell. Pickup puts it in that cell and moves it to the cell's
 * centre, tweening over 0.4 seconds or, on the fast path used at Start when _pickupOnStart is set,
 * snapping there at once.
 */
using DG.Tweening;
using UnityEngine;
using Extra.Behaviours;

public class Level087Element : CacheBehaviour {

    [SerializeField]
    private Level087Cell _cell;

    [SerializeField]
    private bool _pickupOnStart;
    
    public override void Start() {
        base.Start();
        if (_pickupOnStart) {
            Pickup(true);
        }
    }

    public void Pickup() {
        Pickup(false);
    }

    public void Pickup(bool fast) {
        _cell.SetElement(this);
        if (!fast) {
            // The tween moves only the local position, so it depends on SetElement having already
            // reparented the element to the cell.
            _transform.DOLocalMove(Vector3.zero, 0.4f);   
        }
        else {
            _transform.localPosition = Vector3.zero;
        }
    }

    public void SetParent(Transform parent) {
        _transform.SetParent(parent);
    }

    public Level087Cell GetCell() {
        return _cell;
    }
}
