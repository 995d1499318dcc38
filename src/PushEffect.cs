/*
 * Destroys its game object once the attached particle system has stopped, checking every frame.
 */
using UnityEngine;

public class PushEffect : MonoBehaviour
{
    private ParticleSystem particleSystem;

    private void Start()
    {
        particleSystem = gameObject.GetComponent<ParticleSystem>();
    }

    private void Update()
    {
        if (particleSystem.isStopped)
        {
            Destroy(gameObject);
        }
    }
}
