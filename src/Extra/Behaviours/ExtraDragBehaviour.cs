/*
 * Moves a drag target by following the pointer, clamped to limits on each axis and optionally
 * locked to one axis. A press records the pointer's world tap point and the target's starting
 * local position. Each drag adds the pointer's world offset since the tap to that start, clamps
 * it, and writes it back as the local position. Subclasses hook in through virtual methods called
 * at press (before and after the start values are recorded), after each move, on release and on
 * drag start; the base drag-start hook plays a sound. GetHorizontalPosition and
 * GetVerticalPosition report whether the target is near either limit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Extra.Behaviours
{
    public abstract class ExtraDragBehaviour : CacheBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IBeginDragHandler
    {
        public enum Direction
        {
            Vertical,
            Horizontal,
            Both
        }

        public enum Position
        {
            Left,
            Right,
            Top,
            Bottom,
            Middle
        }

        /// <summary>
        /// Margin for the edge queries: a target within this distance of a limit counts as being at
        /// that edge.
        /// </summary>
        public float deltaPosition = 0.1f;
        /// <summary>
        /// In each limits vector, x is the minimum and y the maximum local coordinate on that axis.
        /// Mathf.Clamp expects x to be no greater than y.
        /// </summary>
        public Vector2 verticalLimits;
        public Vector2 horizontalLimits;
        public Transform dragTarget;

        public Direction dragDirection;

        protected Vector3 _tapPosition;
        protected Vector3 _targetInitialPosition;
        protected Vector3 _dragPosition;
        protected Vector3 _targetPosition;
        protected Vector3 _previousPosition;
        private Camera _camera;

        public float dragSoundSpeedMultiply = 20;
        public string onDragSound;

        public override void Start()
        {
            base.Start();
            _camera = Camera.main;
            _targetPosition = new Vector3();
        }

        public override void OnDisable()
        {
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            OnPointerDownEvent();
            // The tap point is in world space, but it is compared with a local start position. The
            // offset is added unscaled, so the target tracks the pointer exactly only under an
            // unscaled, unrotated parent.
            _tapPosition = _camera.ScreenToWorldPoint(eventData.position);
			_targetInitialPosition = dragTarget.localPosition;
            _previousPosition = dragTarget.position;
            OnPointerDownLateEvent();
        }

        public void OnDrag(PointerEventData eventData)
        {
            _dragPosition = _camera.ScreenToWorldPoint(eventData.position);

            // Example: the start is local x 1.0, the tap is at world x 2.0 and the pointer is now
            // at 2.5, with limits (0, 1.2). That gives 1.0 + 0.5 = 1.5, which is clamped to 1.2.
            _targetPosition.x = Mathf.Clamp(_targetInitialPosition.x + (_dragPosition.x - _tapPosition.x),
                horizontalLimits.x, horizontalLimits.y);
            _targetPosition.y = Mathf.Clamp(_targetInitialPosition.y + (_dragPosition.y - _tapPosition.y), verticalLimits.x,
                verticalLimits.y);
            _targetPosition.z = _targetInitialPosition.z;

            // Both axes are clamped first. For a single-axis drag the other axis is then reset to
            // its start value, ignoring that axis's limits. Both keeps both clamped values.
            switch (dragDirection)
            {
                case Direction.Vertical:
				    _targetPosition.x = _targetInitialPosition.x;
                    break;
                case Direction.Horizontal:
					_targetPosition.y = _targetInitialPosition.y;
                    break;
            }


            dragTarget.localPosition = _targetPosition;

            OnDragEvent();
        }

        public Position GetHorizontalPosition()
        {
            Position position = Position.Middle;
            // Left is tested first, so if the limits are less than twice deltaPosition apart, a
            // target near both edges reports Left. With limits (0, 1) and margin 0.1, x 0.05 gives
            // Left, x 0.95 gives Right and x 0.5 gives Middle.
            if (dragTarget.localPosition.x <= horizontalLimits.x + deltaPosition)
            {
                position = Position.Left;
            }
            else if (dragTarget.localPosition.x >= horizontalLimits.y - deltaPosition)
            {
                position = Position.Right;
            }

            return position;
        }

        public Position GetVerticalPosition()
        {
            Position position = Position.Middle;
            if (dragTarget.localPosition.y <= verticalLimits.x + deltaPosition)
            {
                position = Position.Bottom;
            }
            else if (dragTarget.localPosition.y >= verticalLimits.y - deltaPosition)
            {
                position = Position.Top;
            }

            return position;
        }

        void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
        {
            OnPointerUpEvent();
        }

        public virtual void OnPointerUpEvent()
        {
        }

        public virtual void OnPointerDownEvent()
        {
        }

        public virtual void OnPointerDownLateEvent()
        {
        }

        public virtual void OnDragEvent()
        {
        }

        /// <summary>
        /// Overrides replace this sound unless they call the base method.
        /// </summary>
        public virtual void OnDragBeginEvent() {
            AudioManager.Instance.PlaySound(onDragSound);
        }

        void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
        {
            OnDragBeginEvent();
        }
    }
}
