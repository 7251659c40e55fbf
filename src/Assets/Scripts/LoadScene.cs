/*
 * Loads the scene named in nextScene when ChangeScene is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    public string nextScene;

    public void ChangeScene()
    {
        SceneManager.LoadScene(nextScene);
    }
}
