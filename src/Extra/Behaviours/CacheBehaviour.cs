/*
 * Caches the object's transform, 2D collider and sprite renderer when it wakes, so subclasses read
 * fields instead of looking up components again. It also declares empty virtual Start, OnEnable,
 * OnDisable and Update methods for subclasses to override.
 */
using UnityEngine;

namespace Extra.Behaviours
{
    public class CacheBehaviour : MonoBehaviour
    {
        private SpriteRenderer _spriteRendererCache;
        protected Transform _transform;
        protected Collider2D _collider2D;

        protected SpriteRenderer _spriteRenderer
        {
            get
            {
                // Unity's "!" on an Object is true for null or destroyed components, so a missing
                // renderer is looked up again on each read.
                if (!_spriteRendererCache)
                {
                    _spriteRendererCache = GetComponent<SpriteRenderer>();
                }
                return _spriteRendererCache;
            }
            set
            {
            }
        }

        private void Awake()
        {
            _transform = transform;
            _collider2D = GetComponent<Collider2D>();
            // Reading the property here fills the renderer cache at wake-up. The setter ignores
            // its value, so the getter is the only place the cache is assigned.
            var spriteRenderer = _spriteRenderer;
        }

        public virtual void Start()
        {
        }

        public virtual void OnEnable()
        {
        }

        public virtual void OnDisable()
        {
        }

        public virtual void Update()
        {
        }
    }
}
