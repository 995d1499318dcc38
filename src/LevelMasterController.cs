/*
 * Shows the help whose ID is set in the inspector on start.
 */
using UnityEngine;

public class LevelMasterController : MonoBehaviour
{
    public string helpID;
    
    private void Start()
    {
        Master.Instance.Show(helpID);
    }
}
