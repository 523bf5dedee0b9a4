/*
 * Start-menu buttons that set GameManager.continiu and load a scene by build index: 9 for a new
 * game, 2 to continue, and the previous index for GoBack.
 */
using UnityEngine.UI;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class MenuInicio : MonoBehaviour
{
    public GameManager GameManager;
    
    private void Awake()
    {
        GameManager = FindAnyObjectByType<GameManager>();
    }
    public void Play()
    {
        GameManager.continiu = false;
        SceneManager.LoadScene(9);
    }
    public void Quit()
    {
        Application.Quit();
    }

    public void Continue()
    {
        GameManager.continiu = true;
        SceneManager.LoadScene(2);
    }
    
    


    public void GoBack()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }





}
