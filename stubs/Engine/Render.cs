// Stand-in for the Unity engine's render components and assets (headless: state only, nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat
    {
        ARGB32
    }

    // A real pixel buffer, row by row from the bottom left as in the engine. Apply has no GPU to upload to.
    public class Texture2D : Object
    {
        private readonly Color32[] _pixels;

        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color32[width * height];
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height)
        {
        }

        public Color32[] GetPixels32() { return (Color32[])_pixels.Clone(); }

        public void SetPixels32(Color32[] colors) { SetPixels32(0, 0, width, height, colors); }

        public void SetPixels32(int x, int y, int blockWidth, int blockHeight, Color32[] colors)
        {
            if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > width || y + blockHeight > height)
            {
                throw new ArgumentException("Texture rectangle is out of bounds");
            }
            if (colors.Length < blockWidth * blockHeight)
            {
                throw new ArgumentException("Array size must be at least width*height");
            }
            for (int row = 0; row < blockHeight; row++)
            {
                Array.Copy(colors, row * blockWidth, _pixels, (y + row) * width + x, blockWidth);
            }
        }

        // Out-of-range coordinates clamp, as for a texture in clamp mode.
        public Color GetPixel(int x, int y)
        {
            return _pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        }

        public void Apply(bool updateMipmaps = true)
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; }

        // In pixels from the rect's bottom left, as in the engine.
        public Vector2 pivot { get; private set; }

        // pivot: 0..1 of the rect, (0.5, 0.5) is the centre.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite
            {
                texture = texture,
                rect = rect,
                pixelsPerUnit = pixelsPerUnit,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height)
            };
        }

        // Local bounds in world units around the pivot.
        public Bounds bounds
        {
            get
            {
                Vector2 size = rect.size / pixelsPerUnit;
                Vector2 centre = (rect.size * 0.5f - pivot) / pixelsPerUnit;
                return new Bounds(centre, size);
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        [SerializeField] private Vector2 _size;
        [SerializeField] private bool _sizeSet;

        // The drawn size in local units: the sprite's own size until set (sliced and tiled sprites).
        public Vector2 size
        {
            get { return _sizeSet ? _size : sprite != null ? (Vector2)sprite.bounds.size : Vector2.zero; }
            set
            {
                _size = value;
                _sizeSet = true;
            }
        }

        // World axis-aligned box of the sprite's rectangle through the transform (position, rotation, scale).
        public override Bounds bounds
        {
            get
            {
                if (sprite == null)
                {
                    return base.bounds;
                }
                Vector3 c = sprite.bounds.center;
                Vector2 h = size * 0.5f;
                Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
                Vector3 hi = -lo;
                for (int i = 0; i < 4; i++)
                {
                    Vector3 p = transform.TransformPoint(new Vector3(c.x + (i % 2 == 0 ? -h.x : h.x), c.y + (i < 2 ? -h.y : h.y), 0f));
                    lo = new Vector3(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y), Math.Min(lo.z, p.z));
                    hi = new Vector3(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y), Math.Max(hi.z, p.z));
                }
                return new Bounds((lo + hi) * 0.5f, hi - lo);
            }
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    // No clips play: triggers are remembered, in order, for tests and the host to read.
    public class Animator : Behaviour
    {
        public List<string> Triggers { get; } = new List<string>();

        public void SetTrigger(string name) { Triggers.Add(name); }
    }

    // No particles: a playing state that ends after duration unless it loops.
    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float duration = 5f;
        public bool playOnAwake = true;

        private bool _playing;
        private float _time;

        public bool isPlaying { get { return _playing; } }
        public bool isStopped { get { return !_playing; } }

        public void Play()
        {
            _playing = true;
            _time = 0f;
        }

        public void Stop() { _playing = false; }

        private void Awake()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        private void Update()
        {
            // A system that stops looping ends with its current cycle.
            if (_playing && (_time += Time.deltaTime) >= duration)
            {
                _time -= duration;
                _playing = loop;
            }
        }
    }
}
