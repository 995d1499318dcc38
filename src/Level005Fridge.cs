/*
 * Level 5 fridge. Tilting right slides the fridge toward rightBorder at a frame-rate-independent
 * speed, with a drag sound. When it enters a trigger, the button is pressed once, the room opens
 * and help advances.
 */
using UnityEngine;

public class Level005Fridge : TiltBehaviour
{
    public float rightBorder;
    public float speed;

    private Vector3 tempPosition;

    public GameObject buttonUp;
    public GameObject buttonDown;

    private AudioSource dragSound;

    public bool activated;

    private void Start()
    {
        dragSound = GetComponent<AudioSource>();
        
        if (GameManager.Instance.GetCurrentLevel().GetID() == 5)
        {
            TutorialController.Instance.ShowMessage("Tutorial.Intro06", null);
        }
    }
    
    public override void OnTiltRight()
    {
        // The check is made before the step, so the fridge can pass rightBorder by up to one
        // frame's movement.
        if (transform.position.x <= rightBorder)
        {
            tempPosition = transform.position;
            // For example, speed 2 at 0.02 s per frame moves the fridge 0.04 units.
            tempPosition.x += speed * Time.deltaTime;
            transform.position = tempPosition;

            if (!AudioManager.Instance.SoundsMuted())
            {
                dragSound.mute = false;
            }
        }
    }

    public void OnTriggerEnter2D(Collider2D collider)
    {
        // The flag keeps later trigger entries from opening the room again.
        if (!activated)
        {
            activated = true;
            buttonUp.SetActive(false);
            buttonDown.SetActive(true);
            GameManager.Instance.GetCurrentLevel().OpenRoom();
            AudioManager.Instance.PlaySound("Button");
            HelpManager.Instance.SwitchToNextFrame();
        }
    }

    private void Update()
    {
        // Muted every frame, so the drag sound is heard only on frames where OnTiltRight moves the
        // fridge and sounds are not muted.
        dragSound.mute = true;
        base.Update();
    }
}
