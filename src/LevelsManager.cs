/*
 * Loads level prefabs from Resources by id, padding the id to three digits; for example, id 7
 * loads "Levels/Level007". LoadLevel loads asynchronously and passes the asset to GameManager's
 * CompleteLevelLoading. Only the first instance to wake becomes Instance.
 */
using System.Collections;
using UnityEngine;

public class LevelsManager : MonoBehaviour
{
    public static LevelsManager Instance { get; private set; }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public GameObject GetLevelById(int id)
    {
        // Resources.Load returns null when no such asset exists.
        return (GameObject)Resources.Load(string.Format("Levels/Level{0:D3}", id));
    }

    public GameObject LoadNextLevelSync(int id)
    {
        return (GameObject)Resources.Load(string.Format("Levels/Level{0:D3}", id));
    }

    public IEnumerator LoadLevel(int id)
    {
        ResourceRequest request = Resources.LoadAsync(string.Format("Levels/Level{0:D3}", id));

        yield return request;

        // Runs after the asynchronous load finishes.
        yield return GameManager.Instance.CompleteLevelLoading(id, (GameObject)request.asset, false);
    }
}
