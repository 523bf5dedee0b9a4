/*
 * Buttons for the map screen. goHome returns to the scene one build index back, and the other
 * destinations load fixed build indices. Advice shows or hides the warning panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MapaMenu : MonoBehaviour
{
    private GameManager gameManager;
    public GameObject Advertencia;
    bool actmenu = false;
    public void goHome()
    {
        gameManager.getcontiniu();
        // With plarformlvl true, Jugador.Awake takes the manager's plant array instead of
        // overwriting it.
        gameManager.plarformlvl = true;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }
    public void goBuildings()
    {
        SceneManager.LoadScene(4);
    }
    public void goHouses()
    {
        SceneManager.LoadScene(5);
    }
    public void goParks()
    {
        SceneManager.LoadScene(7);
    }
    public void goMalls()
    {
        SceneManager.LoadScene(6);
    }
    public void Advice()
    {
        activarMenu();
    }
    public void activarMenu()
    {
        actmenu = !actmenu;
        Advertencia.SetActive(actmenu);
    }
    private void Awake()
    {
        gameManager = FindObjectOfType<GameManager>();
    }

}
