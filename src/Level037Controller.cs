/*
 * Counts plank removals down from three and opens the room when the count reaches zero.
 */
using UnityEngine;

public class Level037Controller : MonoBehaviour
{
    private int planksToRemove = 3;

    public void RemovePlank()
    {
        this.planksToRemove--;
        if (this.planksToRemove == 0)
        {
            GameManager.Instance.GetCurrentLevel().OpenRoom();
        }
    }
}
