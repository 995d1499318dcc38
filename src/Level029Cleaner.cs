/*
 * Moves a cleaner left and right by device tilt or the A and D keys, looping its sound while it
 * runs. The first stage stops it at the left edge, where a click picks up the key and frees it.
 * The second stage stops it at least 1.5 units right of the left edge; there a click drops the key
 * and slides the cleaner to the right edge. blocked freezes all movement input between these
 * stages.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level029Cleaner : MonoBehaviour, IPointerClickHandler
{
    public GameObject key;
    public GameObject keyInHole;
    private float defaultSpeed = 1f;
    private bool keyPicked = false;
    private bool blocked = false;
    public float moveSpeed;
    public float bounceLeft;
    public float bounceRight;
    /// <summary>
    /// Created at Start rather than shared, because it loops for the cleaner's whole lifetime.
    /// </summary>
    private AudioSource sound;
    
    // Start is called before the first frame update
    void Start()
    {
        // Level029Key turns this component on; while it is disabled, Unity calls neither Start nor
        // Update.
        sound = gameObject.AddComponent<AudioSource>();
        sound.clip = AudioManager.Instance.GetSound("Cleaner");
        sound.loop = true;
        sound.mute = AudioManager.Instance.SoundsMuted();
        sound.Play();
    }

    private void Update()
    {
        if (!blocked)
        {
            // Reset every frame, so the cleaner only moves while input is held.
            moveSpeed = 0f;
            if (!keyPicked)
            {
                // First stage: reaching the left edge before the key is picked stops the cleaner
                // until the click below unblocks it.
                if (transform.localPosition.x <= bounceLeft)
                {
                    HelpManager.Instance.SwitchToNextFrame();
                    blocked = true;
                }
            }
            // Second stage: the key is picked but not yet dropped, and the cleaner is at least 1.5
            // right of the left edge.
            if (!key.activeSelf && keyPicked)
            {
                if (transform.localPosition.x - bounceLeft >= 1.5f)
                {
                    HelpManager.Instance.SwitchToNextFrame();
                    blocked = true;
                }
            }
                // Tilt must go past ±0.8. The step scales with the frame time: 1 × 0.016 s is
                // 0.016 units per frame, about 1 unit per second.
                if (Input.acceleration.x < -0.8f || Input.GetKey(KeyCode.A))
                    moveSpeed = -defaultSpeed * Time.deltaTime;
                else if (Input.acceleration.x > 0.8f || Input.GetKey(KeyCode.D))
                    moveSpeed = defaultSpeed * Time.deltaTime;
            if (moveSpeed != 0f)
            {
                // Mute is refreshed while moving, so a settings change takes effect on the next
                // move.
                sound.mute = AudioManager.Instance.SoundsMuted();
                var position = transform.position;
                position.x += moveSpeed;
                // Clamping keeps the cleaner between bounceLeft and bounceRight.
                if (position.x < bounceLeft)
                    position.x = bounceLeft;
                else if (position.x > bounceRight)
                    position.x = bounceRight;

                transform.position = position;
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Picking needs the cleaner within 0.2 of the left edge. The drop branch below needs at
        // least 1.5, so one click never runs both.
        if (!keyPicked && transform.localPosition.x - bounceLeft <= 0.2f)
        {
            keyPicked = true;
            keyInHole.SetActive(false);
            AudioManager.Instance.PlaySound("WindShort");
            blocked = false;
            HelpManager.Instance.SwitchToNextFrame();
        }
        if(keyPicked && transform.localPosition.x - bounceLeft >= 1.5f && !key.activeSelf)
        {
            // The key is placed at a fixed offset from the cleaner before it is shown.
            key.transform.position = transform.position + new Vector3(-2.15f, -0.9f, 0.2f);
            key.SetActive(true);
            AudioManager.Instance.PlaySound("DropKey");
            transform.DOLocalMoveX(bounceRight, 0.5f).SetEase(Ease.InExpo);
            HelpManager.Instance.SwitchToNextFrame(0.6f);
        }
    }
}
