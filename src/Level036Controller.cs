/*
 * Three circles spin at speeds driven by a shared power value that grows while the button is held
 * and decays after release. A looping drag sound gets louder as power rises. Alignment is tested
 * only while the button is released. When every circle is within 5 degrees of zero, updating
 * stops, the circles snap to zero, their halves slide apart and the room opens.
 */
using DG.Tweening;
using UnityEngine;

public class Level036Controller : MonoBehaviour
{
    public float power;
    /// <summary>
    /// Power rises by one per second of hold, so reaching this cap takes 2 seconds.
    /// </summary>
    private float maxPower = 2f;
    public bool active;
    public Level036Button button;
    public Transform circle00;
    public Transform circle01;
    public Transform circle02;
    public Transform circle00Left;
    public Transform circle00Right;
    public Transform circle01Left;
    public Transform circle01Right;
    public Transform circle02Left;
    public Transform circle02Right;
    public AudioSource sound;

    private void Start()
    {
        this.sound = base.gameObject.AddComponent<AudioSource>();
        this.sound.clip = AudioManager.Instance.GetSound("DragHeavy");
        this.sound.loop = true;
        this.sound.mute = AudioManager.Instance.SoundsMuted();
        this.sound.volume = 0f;
        this.sound.Play();
    }

    public void Check()
    {
        // Euler angles read back between 0 and 360, so a circle near zero may show as just above 0
        // or just below 360. Both bands count as aligned.
        if ((this.circle00.eulerAngles.z >= 0f && this.circle00.eulerAngles.z <= 5f) || (this.circle00.eulerAngles.z >= 355f && this.circle00.eulerAngles.z <= 360f))
        {
            if ((this.circle01.eulerAngles.z >= 0f && this.circle01.eulerAngles.z <= 5f) || (this.circle01.eulerAngles.z >= 355f && this.circle01.eulerAngles.z <= 360f))
            {
                if ((this.circle02.eulerAngles.z >= 0f && this.circle02.eulerAngles.z <= 5f) || (this.circle02.eulerAngles.z >= 355f && this.circle02.eulerAngles.z <= 360f))
                {
                    // Disabling the component stops Update, so the spin and the success step do
                    // not repeat while the tweens play.
                    base.enabled = false;
                    AudioManager.Instance.PlaySound("LiftDoors");
                    this.circle00.DORotate(Vector3.zero, 0.5f, RotateMode.Fast);
                    this.circle01.DORotate(Vector3.zero, 0.5f, RotateMode.Fast);
                    this.circle02.DORotate(Vector3.zero, 0.5f, RotateMode.Fast).OnComplete(delegate
                    {
                        this.circle00Left.DOLocalMoveX(this.circle00Left.localPosition.x - 1f, 1f, false);
                        this.circle00Right.DOLocalMoveX(this.circle00Right.localPosition.x + 1f, 1f, false);
                        this.circle01Left.DOLocalMoveX(this.circle01Left.localPosition.x - 1f, 1f, false);
                        this.circle01Right.DOLocalMoveX(this.circle01Right.localPosition.x + 1f, 1f, false);
                        this.circle02Left.DOLocalMoveX(this.circle02Left.localPosition.x - 1f, 1f, false);
                        this.circle02Right.DOLocalMoveX(this.circle02Right.localPosition.x + 1f, 1f, false).OnComplete(delegate
                        {
                            GameManager.Instance.GetCurrentLevel().OpenRoom();
                        });
                    });
                }
            }
        }
    }

    private void Update()
    {
        if (this.active)
        {
            this.sound.mute = AudioManager.Instance.SoundsMuted();
            if (this.power < this.maxPower)
            {
                this.power += Time.deltaTime;
            }
            else
            {
                this.power = this.maxPower;
            }
        }
        else
        {
            if (this.power > 0f)
            {
                this.power -= Time.deltaTime;
            }
            else
            {
                this.power = 0f;
            }
            // Alignment is tested only while the button is up, so the circles must come to rest or
            // coast aligned without the hold.
            this.Check();
        }
        // Example: after a 1 second hold, power is 1 and volume 0.5, and the circles turn 1, 0.75
        // and 0.5 degrees per frame.
        this.sound.volume = this.power / this.maxPower;
        this.circle00.Rotate(new Vector3(0f, 0f, this.power));
        this.circle01.Rotate(new Vector3(0f, 0f, this.power * 0.75f));
        this.circle02.Rotate(new Vector3(0f, 0f, this.power * 0.5f));
        if (HelpManager.Instance.HelpVisible())
        {
            // With help shown, setting power to 5 and forcing a release makes the circles coast
            // fast. Disabling the button component makes this condition fail afterwards.
            if (this.circle02.localEulerAngles.z >= 330f && this.button.enabled)
            {
                this.power = 5f;
                HelpManager.Instance.SwitchToNextFrame();
                this.button.OnPointerUp(null);
                this.button.enabled = false;
            }
        }
    }
}
