/*
 * Runs the menu for one inspected flowerpot: SetMaceta chooses the pot, OpcionSeleccionada chooses
 * a plant type index, and the buttons then plant, water, remove the plant or destroy the pot, each
 * closing the menu afterwards. While it is open the game is paused through Time.timeScale and the
 * label shows how many of the chosen plant the player holds.
 */
using TMPro;
using UnityEngine;

public class MenuPlantasInteraccion : MonoBehaviour
{
    //cual maceta se ha inspeccionado
    public Macetas maceta;
    //el texto para indicar la cantidad de plantas
    public TextMeshProUGUI num;
    //la varialble para poder acceder a las plantas compradas
    public int getvalue;
    //si el menu esta activo
    public bool menuActive;
    //la GUI del menu
    public GameObject menuUI;
    //el script del jugador
    public Jugador jugador;
    /// <summary>
    /// Set after the first successful planting and never cleared here; MisionChecker reads it to
    /// finish the tutorial.
    /// </summary>
    public bool firstplant;

    //recoger el script del jugador
    void Awake()
    {
        firstplant = false;
        jugador = FindObjectOfType<Jugador>();
    }
    void Update()
    {
      if(menuActive==true)
        {
            //opcion para quitar el menu
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                ToggleMenu();
            }
            // metodo para mostrar la cantidad de plantas en la GUI
            num.text = jugador.plantas[getvalue].ToString();
        }   
    }
    //recibir la informacion del boton del texto que se ha pulsado para la cantidad de plnatas
    public void OpcionSeleccionada(int index)
    {
        getvalue = index;
    }
    //metodo para quitar la maceta
    public void quitarMaceta()
    {
        Destroy(maceta.gameObject);
        ToggleMenu();
    }
    //mojar la maceta
    public void mojar()
    {
        maceta.WaterPlant();
        ToggleMenu();
    }
    //plantarse
    public void plantar()
    {
        // Planting spends one from the player's stock; with zero of that type nothing happens and
        // the menu stays open.
        if (jugador.plantas[getvalue]>0)
        {
            jugador.plantas[getvalue]--;
            maceta.plant(getvalue);
            ToggleMenu();
            firstplant = true;
        }
     }
    /// <summary>
    /// Update still runs at timeScale 0, so Escape and the count label keep working while paused.
    /// </summary>
    public void ToggleMenu()
    {
        //activar el menu
        menuActive = !menuActive;
        menuUI.SetActive(menuActive);
        //parar el juego
        if (menuActive)
            Time.timeScale = 0f; 
        else
            Time.timeScale = 1f;
     }
    //quitar las plantas
    public void desplant()
    {
        maceta.removePlant();
        ToggleMenu();
    }
    //coger los datos de la maceta
    public void SetMaceta(Macetas nuevaMaceta)
    {
        maceta = nuevaMaceta;
    }
    
}
