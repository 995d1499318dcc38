/*
 * Opens the room once every mechanism reports its required position, first disabling all of them;
 * a single wrong mechanism leaves everything unchanged.
 */
using UnityEngine;
using SmartLocalization;

public class Level090Controller : MonoBehaviour
{
    [SerializeField] private Level090Mechanism[] _mechanisms;

    public void Check()
    {
        for (int i = 0; i < _mechanisms.Length; i++)
        {
            if (!_mechanisms[i].Valid())
            {
                return;
            }
        }

        for (int i = 0; i < _mechanisms.Length; i++)
        {
            _mechanisms[i].TurnOff();
        }

        AudioManager.Instance.PlaySound("Success");
        GameManager.Instance.GetCurrentLevel().OpenRoom();
    }
}
