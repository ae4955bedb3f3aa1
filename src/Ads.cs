/*
 * Loads the Main scene as soon as this object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Ads : MonoBehaviour
{
    void Start()
    {
        Finished();
    }

    void Finished()
    {
        SceneManager.LoadScene("Main");
    }
}
