/*
 * A bed the player can use: while it is detected, E or releasing Escape toggles the bed menu, and
 * sleeping passes game time, saves data and reloads the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Bed : DetectableObject2D
{
    public GameManager manager;
    public GameObject menuBed;
    bool actmenu = false;
    public ControladorDatosJuego controler;
    /// <summary>
    /// Looks up both managers at load, replacing any references set in the inspector.
    /// </summary>
    private void Awake()
    {
        manager = FindAnyObjectByType<GameManager>();
        controler = FindAnyObjectByType<ControladorDatosJuego>();
    }
    public override void OnDetected()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            activarMenu();
        }
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            activarMenu();
        }
    }
    public void activarMenu()
    {
        // One flag drives both the panel and the time scale, so each call flips the bed between
        // open and paused and closed and running.
        actmenu = !actmenu;
        menuBed.SetActive(actmenu);
        if (actmenu)
        {
            Time.timeScale = 0;
        }
        else {
            Time.timeScale = 1;
        }
    }
    public void dormir()
    {
        
        manager.pasarTiempo(360);
        controler.GuardarDatos();
        manager.getcontiniu();
        // Closing here brings Time.timeScale back to 1 before the reload, because the time scale
        // carries over into the next scene.
        activarMenu();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    
}
