/*
 * Escape toggles the pause panel and freezes the game with Time.timeScale 0. regresar restores a
 * scale of 1 before loading scene 3, because timeScale is global and would otherwise stay frozen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuPausa : MonoBehaviour
{
    public GameObject menupausa;
    private bool actmenu;

    // Update is called once per frame
    void Update()
    {
       // Update and input keep running at timeScale 0, so Escape can also unpause.
       if(Input.GetKeyUp(KeyCode.Escape)) { activarMenu(); }

    }

    public void activarMenu()
    {
        actmenu = !actmenu;
        menupausa.SetActive(actmenu);
        if (actmenu)
        {
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
        }
    }

    public void regresar()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene(3);
    }

}
