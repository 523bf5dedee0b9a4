/*
 * Button handler that loads scene 0 and restores normal time scale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class goback : MonoBehaviour
{
    public void back()
    {
        SceneManager.LoadScene(0);
        Time.timeScale = 1;
    }
}
