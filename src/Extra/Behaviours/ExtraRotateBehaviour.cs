/*
 * Lets the pointer spin the object about its z axis. The object turns by however far the pointer's
 * angle around it has changed since the press. Each drag turns the new pointer angle into a target
 * rotation and may clamp it into a range around a chosen zero angle. The step is refused if it
 * goes against the allowed direction or jumps 60 degrees or more from the current rotation. A
 * press records the starting rotation and pointer angle that later drags measure from. When
 * enabled, Update plays tick sounds as the rotation turns. Subclasses react through virtual press,
 * release and rotate hooks.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Extra.Behaviours
{
    [RequireComponent(typeof(Collider2D))]
    public abstract class ExtraRotateBehaviour : CacheBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        public enum Direction
        {
            Any,
            Clockwise,
            Counterclockwise
        }

        public Direction direction;
        public bool limitRotation;
        /// <summary>
        /// limitMin and limitMax are degrees in the range -180 to 180, measured from limitZeroAngle
        /// (see ClampRotation). They are used only when limitRotation is set.
        /// </summary>
        public float limitMin;
        public float limitMax;
        public float limitZeroAngle;

        public string onRotateSound;
        public string onTickSound;
        public bool playTickSound;

        private Camera _camera;
        private float _startAngle;
        private float _pointerDownAngle;
        private float _pointerDragAngle;
        private float _previousAngle;
        private float _lastTickAngle;

        public override void Start()
        {
            base.Start();
            _camera = Camera.main;
            _lastTickAngle = _transform.localRotation.eulerAngles.z;
        }

        public override void OnDisable()
        {
        }
        void IDragHandler.OnDrag(PointerEventData eventData)
        {
            _pointerDragAngle = GetAngle(eventData.position);
            // The target is the rotation at the press plus how far the pointer has swept around
            // the object. For example, start 30, press angle 10 and drag angle 50 give 70,
            // normalised to [0, 360).
            float angle = NormalizeAngle(_startAngle + ( _pointerDragAngle- _pointerDownAngle));
            Vector3 rotation = _transform.localRotation.eulerAngles;
            rotation.z = angle;
            if (limitRotation)
            {
                rotation.z = ClampRotation(rotation.z, limitMin, limitMax, limitZeroAngle);
            }

            // deltaAngle is the signed shortest step from the current rotation, and
            // localDeltaAngle is the step since the previous drag event. Both are measured against
            // the unclamped angle, not rotation.z. Positive means counterclockwise, so Clockwise
            // rejects any positive step and Counterclockwise any negative one. _previousAngle
            // advances even when the step is then rejected.
            float deltaAngle = Mathf.DeltaAngle(_transform.localRotation.eulerAngles.z, angle);
            float localDeltaAngle = Mathf.DeltaAngle(_previousAngle, angle);
            _previousAngle = angle;
            if (!direction.Equals(Direction.Any))
            {
                switch (direction)
                {
                    case Direction.Clockwise:
                        if (localDeltaAngle > 0 || deltaAngle > 0)
                        {
                            return;
                        }
                        break;
                    case Direction.Counterclockwise:
                        if (localDeltaAngle < 0 || deltaAngle < 0)
                        {
                            return;
                        }
                        break;
                }
            }

            // A step of 60 degrees or more from the current rotation is dropped, leaving the
            // rotation unchanged for this event.
            if (Mathf.Abs(deltaAngle) >= 60)
            {
                return;
            }

            _transform.localRotation = Quaternion.Euler(rotation);
                    
            OnRotateEvent();
        }

        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            _startAngle = _transform.localRotation.eulerAngles.z;
            _pointerDownAngle = GetAngle(eventData.position);
            // Drags compare object angles, so the first one starts from the rotation at the press.
            _previousAngle = _startAngle;
            _lastTickAngle = _transform.localRotation.eulerAngles.z;
            OnPointerDownEvent();
        }

        void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
        {
            OnPointerUpEvent();
        }

        public virtual void OnPointerDownEvent()
        {
        }

        public virtual void OnPointerUpEvent()
        {
        }

        public virtual void OnRotateEvent()
        {
        }

        /// <summary>
        /// Adds 360 until the angle is non-negative, then wraps it into [0, 360). For example, -30
        /// becomes 330 and 725 becomes 5.
        /// </summary>
        protected float NormalizeAngle(float angle)
        {
            while (angle < 0)
            {
                angle = angle + 360;
            }

            return Mathf.Repeat(angle, 360);
        }

        /// <summary>
        /// Expresses the angle relative to zeroAngle in [-180, 180), clamps it, then converts back.
        /// Example: zero 90, limits -45 to 45 and angle 200. Normalize(200 - 270) = 290, minus 180
        /// = 110. That clamps to 45, plus 180 = 225. Normalize(225 + 270) = 135, which is 90 + 45.
        /// </summary>
        private float ClampRotation(float angle, float min, float max, float zeroAngle = 0)
        {
            zeroAngle = zeroAngle + 180;
            angle = NormalizeAngle(angle - zeroAngle) - 180;
            angle = Mathf.Clamp(angle, min, max) + 180;
            return NormalizeAngle(angle + zeroAngle);
        }

        /// <summary>
        /// Returns the angle in degrees from Atan2 of the vector from the pointer's world point to
        /// the object. Only differences between two calls are used, so the fixed direction of that
        /// vector cancels out.
        /// </summary>
        private float GetAngle(Vector2 eventScreenPosition)
        {
            Vector2 objectPos = _transform.position - _camera.ScreenToWorldPoint(eventScreenPosition);
            float angle = Mathf.Atan2(objectPos.y, objectPos.x) * Mathf.Rad2Deg;
            return angle;
        }

        /// <summary>
        /// Current rotation relative to limitZeroAngle in [-180, 180), the same frame as the clamp
        /// limits. For example, zero 90 and rotation 135 give 135 - 270 = -135, which normalises to
        /// 225, minus 180 = 45.
        /// </summary>
        public float GetNormalizedAngle() {
            float zeroAngle = limitZeroAngle + 180;
            float angle = NormalizeAngle(_transform.localRotation.eulerAngles.z - zeroAngle) - 180;
            return angle;
        }

        public override void Update() {
            if (playTickSound) {
                // A tick plays each time the rotation has moved more than 20 degrees from the last
                // tick.
                var lTA = Mathf.DeltaAngle(_lastTickAngle, _transform.localRotation.eulerAngles.z);
                if (Mathf.Abs(lTA) > 20) {
                    _lastTickAngle = _transform.localRotation.eulerAngles.z;
                    AudioManager.Instance.PlaySound(onTickSound);
                }
            }
        }
    }
}
