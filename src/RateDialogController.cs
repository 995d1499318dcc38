/*
 * Asks GameManager to show the rate dialog when this object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RateDialogController : MonoBehaviour
{
    private void Start()
    {
        GameManager.Instance.ShowRateDialog();
    }
}
