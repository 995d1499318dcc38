/*
 * Runs a line-drawing puzzle: a press near an Initial node starts a line, drags stretch it from
 * node to node, and each completed link lowers the counters of the cubes that list that link.
 * Lines come from a pool of 64 made in Awake. DequeueLine moves a line into a used queue, and
 * lifting the pointer returns every used line and resets all nodes and cubes unless the puzzle is
 * solved. Nodes call back through ActivateNode, OnLinked and Check, so the controller holds the
 * shared state: the node being drawn from and the completion flag.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level084Controller : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler {
    public Level084Line linePrefab;
    public Transform linesCacheGroup;
    public List<Level084Cube> cubes;
    public Collider2D buttonCollider;
    public GameObject activeCircle;

    private Queue<Level084Line> _linesCache;
    private Queue<Level084Line> _usedLinesQueue;
    private List<Level084Node> _nodesList;
    private Level084Node _currentNode = null;
    private bool _completed = false;

    private void Awake() {
        // All 64 lines are made up front, so one gesture can use at most 64, since Queue.Dequeue
        // throws on an empty queue.
        const int linesCount = 64;
        _usedLinesQueue = new Queue<Level084Line>();
        _linesCache = new Queue<Level084Line>();
        
        for (int i = 0; i < linesCount; i++) {
            Level084Line line = Instantiate(linePrefab);
            line.gameObject.SetActive(false);
            EnqueueLine(line);
        }
        
        _nodesList = new List<Level084Node>();
        // Only direct children that carry a Level084Node component become nodes; deeper
        // descendants are not searched.
        for (int i = 0; i < transform.childCount; i++) {
            Level084Node node = transform.GetChild(i).GetComponent<Level084Node>();
            if (node != null) {
                _nodesList.Add(node);
            }
        }
    }

    public void Show() {
        AudioManager.Instance.PlaySound("Wind");
        // The button collider is switched off before the panel slides from its off-screen x to
        // local x 0.
        buttonCollider.enabled = false;
        gameObject.SetActive(true);
        transform.DOLocalMoveX(0f, 1f).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// Returns at the first cube whose value is not exactly zero, so a cube pushed below zero
    /// (shown as X) fails just as one still above zero does.
    /// </summary>
    public void Check() {
        foreach (Level084Cube cube in cubes) {
            if (!cube.Valid()) {
                return;
            }
        }

        // Once _completed is set, OnPointerDown, OnDrag and OnPointerUp ignore input, so the
        // finished lines are not wiped when the pointer lifts.
        _completed = true;
        activeCircle.SetActive(true);
        
        HelpManager.Instance.SwitchToNextFrame();
        AudioManager.Instance.PlaySound("Success");

        // The slide out to x 5 waits 1 second first; only its OnComplete hides the panel and opens
        // the room.
        transform.DOLocalMoveX(5f, 1.0f).OnStart(() => {
            AudioManager.Instance.PlaySound("Wind");
        }).SetDelay(1.0f).SetEase(Ease.InBack).OnComplete(() => {
            gameObject.SetActive(false);
            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.GetCurrentLevel().OpenRoom();
        });
    }

    /// <summary>
    /// Each dequeued line is recorded in _usedLinesQueue so OnPointerUp can return all of them; the
    /// caller reparents and places it.
    /// </summary>
    public Level084Line DequeueLine() {
        Level084Line line = _linesCache.Dequeue();
        line.gameObject.SetActive(true);
        _usedLinesQueue.Enqueue(line);
        return line;
    }

    public void EnqueueLine(Level084Line line) {
        _linesCache.Enqueue(line);
        line.gameObject.SetActive(false);
        // Reparenting to linesCacheGroup detaches the line from the node it was drawn from.
        line.transform.SetParent(linesCacheGroup);
    }

    /// <summary>
    /// Called by a node on press and again by a node when one of its links completes, so drawing
    /// continues from the newly reached node with a fresh line.
    /// </summary>
    public void ActivateNode(Level084Node node) {
        _currentNode = node;
        _currentNode.AppendLine();
    }

    /// <summary>
    /// Clearing _currentNode first stops any further drag until a new press; then, unless solved,
    /// lifting the pointer discards the whole attempt.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData) {
        _currentNode = null;
        if (_completed) {
            return;
        }
        
        foreach (Level084Node node in _nodesList) {
            node.Reset();
        }

        while (_usedLinesQueue.Count > 0) {
            EnqueueLine(_usedLinesQueue.Dequeue());
        }

        foreach (Level084Cube cube in cubes) {
            cube.Reset();
        }
    }

    public void OnDrag(PointerEventData eventData) {
        if (!_completed && _currentNode != null) {
            _currentNode.UpdateLineLength(eventData.pointerCurrentRaycast.worldPosition);
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        if (_completed) {
            return;
        }
        
        // Every Initial node within 0.3 world units of the press is activated in turn; if several
        // qualify, each gets a line but the last one becomes _currentNode.
        foreach (Level084Node node in _nodesList) {
            if (node.type == Level084Node.Type.Initial) {
                if (Vector2.Distance(node.transform.position, eventData.pointerCurrentRaycast.worldPosition) <= 0.3f) {
                    ActivateNode(node);
                    AudioManager.Instance.PlaySound("Button");
                }
            }
        }
    }

    /// <summary>
    /// Forwards a completed link to every cube; each cube decides whether the pair is one of its
    /// own.
    /// </summary>
    public void OnLinked(Level084Node nodeLeft, Level084Node nodeRight) {
        foreach (Level084Cube cube in cubes) {
            cube.OnLinkActivated(nodeLeft, nodeRight);
        }
    }
}
