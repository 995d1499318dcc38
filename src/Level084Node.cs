/*
 * A point in the line puzzle with links to neighbouring nodes, each turned into a direction angle
 * and distance in Awake. While this node is current, UpdateLineLength aims its line along an
 * unused link within 25 degrees of the pointer and stretches it. When the pointer reaches the
 * link's distance, the link is marked used on both ends, the controller moves drawing to the
 * neighbour and is told of the link. Reset clears the line and every used flag, so each link can
 * be drawn once per attempt.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level084Node : MonoBehaviour {

    public enum Type {
        Normal = 0,
        Initial = 1,
        Finish = 2
    }
    
    [System.Serializable]
    public struct Link {
        public Level084Node node;
        public float angle;
        public float distance;
        public bool used;
    }

    public Level084Controller controller;
    public List<Link> links;
    public Type type;

    private Level084Line _line;

    private void Awake() {
        for (int i = 0; i < links.Count; i++) {
            Link currentLink = links[i];
            
            Vector2 direction = currentLink.node.transform.position - this.transform.position;
            // Adding 180 moves the Atan2 range from -180..180 to 0..360; a neighbour straight to
            // the right gives 0 + 180 = 180. The pointer angle gets the same offset, so the two
            // stay comparable.
            currentLink.angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 180f;
            currentLink.distance = Vector2.Distance(transform.position, currentLink.node.transform.position);
            // Link is a struct, so the changed copy has to be written back into the list or the
            // new values are lost.
            links[i] = currentLink;
        }
    }

    /// <summary>
    /// Marks the first link that points to node as used, so the same edge cannot then be drawn back
    /// from the other end.
    /// </summary>
    public void MarkBackLinkAsUsed(Level084Node node) {
        for (int i = 0; i < links.Count; i++) {
            Link link = links[i];
            
            if (link.node.Equals(node)) {
                link.used = true;
                links[i] = link;
                break;
            }
        }
    }

    public bool LineAppended() {
        return _line != null;
    }

    public void Reset() {
        _line = null;
        
        for (int i = 0; i < links.Count; i++) {
            Link link = links[i];
            link.used = false;
            links[i] = link;
        }
    }

    public void AppendLine() {
        _line = controller.DequeueLine();
        _line.transform.SetParent(transform);
        _line.transform.localEulerAngles = Vector3.zero;
        // The new line starts at a 0.045 downward offset with length 0, which displays as the 0.1
        // minimum.
        _line.transform.localPosition = Vector3.zero + new Vector3(0f, -0.045f);
        _line.SetLength(0f);
    }

    public void UpdateLineLength(Vector2 pointerPosition) {
        if (LineAppended()) {
            float dist = Vector2.Distance(pointerPosition, transform.position);
            // Within 0.1 of the node the line shrinks to its minimum instead of aiming anywhere.
            if (dist >= 0.1f) {
                Vector2 direction = pointerPosition - (Vector2)transform.position;
                float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 180f;

                for (int i = 0; i < links.Count; i++) {
                    if (!links[i].used) {
                        // Example: a pointer angle of 190 and a link angle of 175 differ by 15,
                        // inside the 25 degree cone, so the line snaps to the link's direction
                        // rather than following the pointer.
                        if (Mathf.Abs(Mathf.DeltaAngle(angle, links[i].angle)) <= 25f) {
                            float length = Vector2.Distance(transform.position, pointerPosition);
                            // Rotating by angle minus 270, which equals the raw Atan2 angle minus
                            // 90, turns the sprite's local up axis toward the neighbour. The 0.045
                            // offset follows the shifted angle, which puts it on the side away
                            // from the neighbour.
                            _line.transform.localEulerAngles =
                                new Vector3(0, 0, links[i].angle - 270f);
                            _line.transform.localPosition = Vector3.zero +
                                                            new Vector3(0.045f * Mathf.Cos(links[i].angle * Mathf.Deg2Rad),
                                                                0.045f * Mathf.Sin(links[i].angle * Mathf.Deg2Rad));
                            
                            _line.SetLength(length);
                            // Once the drag reaches the full distance, the line is fixed at
                            // distance + 0.045 (still clamped to 1), and drawing passes to the
                            // neighbour, whose new line is driven by the drags that follow.
                            if (length >= links[i].distance) {
                                _line.SetLength(links[i].distance + 0.045f);
                                controller.ActivateNode(links[i].node);
                                Link link = links[i];
                                link.used = true;
                                links[i] = link;
                                
                                links[i].node.MarkBackLinkAsUsed(this);
                                controller.OnLinked(this, links[i].node);

                                // Reaching or leaving a Finish node runs Check, which does nothing
                                // unless every cube is at zero.
                                if (type == Type.Finish || links[i].node.type == Type.Finish) {
                                    controller.Check();   
                                }
                            }
                        }
                    }
                }
            }
            else {
                _line.SetLength(0f);
            }
        }
    }
}
