/*
 * Closes the application through Application.Quit when quitGame is called.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour
{
    public void quitGame()
    {
        Application.Quit();
    }
}
