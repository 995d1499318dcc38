/*
 * Lets the player wipe dirt off a sprite by dragging over it while a chosen inventory entity is
 * selected. Start makes a private copy of the texture and a reusable block of clear pixels. OnDrag
 * turns the pointer into a texel offset, and ClearCircle writes the block there and uploads it.
 * Dragging also plays a cleaning sound at most every half second, and ending a drag advances help.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level060Dirt : MonoBehaviour, IDragHandler, IEndDragHandler {
    public SpriteRenderer renderer;

    private Texture2D spriteTexture;

    private Color32[] colors;

    private int BRUSH_WIDTH = 40;
    private int BRUSH_HEIGHT = 40;

    public Entity targetEntity;

    private float soundTimer = 0.5f;

    void Start() {
        var currentSprite = renderer.sprite;
        var currentTexture = currentSprite.texture;

        spriteTexture = new Texture2D(currentTexture.width, currentTexture.height, TextureFormat.ARGB32, false);
        spriteTexture.SetPixels32(currentTexture.GetPixels32());
        spriteTexture.Apply();

        // The zero pivot puts texel (0,0) at the object's position, which is why the screen offset
        // from transform.position is used as texel coordinates.
        currentSprite = Sprite.Create(spriteTexture, currentSprite.rect, new Vector2(0,0));
        renderer.sprite = currentSprite;

        colors = new Color32[BRUSH_WIDTH * BRUSH_HEIGHT];
        for (int i = 0; i < colors.Length; ++i) {
            colors[i] = Color.clear;
        }
    }

    void ClearCircle(Vector2 position) {
        spriteTexture.SetPixels32(
            (int)position.x,
            (int)position.y,
            BRUSH_WIDTH,
            BRUSH_HEIGHT,
            colors
        );
        spriteTexture.Apply(/*updateMipmaps*/false);
    }

    public void OnDrag(PointerEventData eventData) {
        var activeCell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (activeCell != null && activeCell.GetEntity().Equals(targetEntity)) {
            var pos = (Vector2)(Camera.main.WorldToScreenPoint(eventData.pointerCurrentRaycast.worldPosition) -
                                Camera.main.WorldToScreenPoint(transform.position));
            pos.x -= BRUSH_WIDTH / 2;
            pos.y -= BRUSH_HEIGHT / 2;
            // Clamping keeps the whole block inside the texture: with a width of 256 and a pointer
            // offset of x 250, the offset becomes 230 and is then clamped to 216.
            pos.x = Mathf.Clamp(pos.x, 0, spriteTexture.width - BRUSH_WIDTH);
            pos.y = Mathf.Clamp(pos.y, 0, spriteTexture.height - BRUSH_HEIGHT);
            ClearCircle(pos);
        }

        soundTimer += Time.deltaTime;
        if (soundTimer >= 0.5f) {
            soundTimer = 0.0f;
            AudioManager.Instance.PlaySound("Cleaning");
        }
    }

    public void OnEndDrag(PointerEventData eventData) {
        HelpManager.Instance.SwitchToNextFrame();
    }
}
