/*
 * Lets the player place a flowerpot beside them while an edit menu is open. Each frame Update
 * casts four rays of rayDistance from the object tagged Player. It shows only the arrow for the
 * last W/A/S/D direction pressed, tinted translucent red when that ray hits a collider and green
 * when it hits nothing. A green arrow sets conflict, which colocate requires before it spawns
 * maceta three units that way and closes the menu. Q toggles the menu at any time, while Escape
 * and Enter work only when it is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuEdicion : MonoBehaviour
{
    public GameObject menuUI;
    public GameObject maceta;

    public Image ar, ab, der, izq;

    private enum Direccion { Ninguna, Arriba, Abajo, Izquierda, Derecha }
    /// <summary>
    /// Last direction key pressed; it persists across menu openings and starts as Ninguna, which
    /// shows no arrow and never sets conflict.
    /// </summary>
    private Direccion direccionActual = Direccion.Ninguna;

    public float rayDistance = 3.6f;
    public Color rayColor = Color.red;

    private GameObject jugador;


    private Color rojo = new Color(1f, 0f, 0f, 0.4f);
    private Color verde = new Color(0f, 1f, 0f, 0.4f);

    /// <summary>
    /// True only when the chosen direction's ray hit nothing, that is the tile is free; colocate
    /// refuses to place otherwise.
    /// </summary>
    public bool conflict = false;

    // Start is called before the first frame update
    void Start()
    {
        // Cached once; every raycast in Update starts at this object's position, so a
        // Player-tagged object must exist when the scene starts.
        jugador = GameObject.FindGameObjectWithTag("Player");
    }

    public bool menuActive;
    // Update is called once per frame
    void Update()
    {
        if(menuActive==true)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ToggleMenu();
            }

            // Enter is read before the code below refreshes conflict, so placement uses the
            // previous frame's result.
            if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                colocate();
            }
        }

        if (Input.GetKeyDown(KeyCode.Q))
        {
            ToggleMenu();
            
        }

        // Direction keys are read even with the menu closed, so the arrow shown on opening is the
        // last direction pressed.
        if (Input.GetKeyDown(KeyCode.W)) direccionActual = Direccion.Arriba;
        if (Input.GetKeyDown(KeyCode.S)) direccionActual = Direccion.Abajo;
        if (Input.GetKeyDown(KeyCode.A)) direccionActual = Direccion.Izquierda;
        if (Input.GetKeyDown(KeyCode.D)) direccionActual = Direccion.Derecha;

        // Order matters: estados[0] is right, [1] left, [2] up and [3] down, and the arrow checks
        // below index by this order.
        Vector2[] direcciones = { Vector2.right, Vector2.left, Vector2.up, Vector2.down };
        bool[] estados = new bool[4];

        for (int i = 0; i < direcciones.Length; i++)
        {
            Debug.DrawRay(jugador.transform.position, direcciones[i] * rayDistance, rayColor);
            // A hit within rayDistance (3.6 by default) marks that side as blocked.
            RaycastHit2D hit = Physics2D.Raycast(jugador.transform.position, direcciones[i], rayDistance);

            if (hit.collider != null)
            {
                estados[i] = true; 
            }
            else
            {
                estados[i] = false; 
            }
        }

        
        if (menuActive == true)
        {
            // Reset each frame while the menu is open and set again only by a green branch below,
            // so a side that becomes blocked stops allowing placement at once.
            conflict = false;
            ar.gameObject.SetActive(direccionActual == Direccion.Arriba);
            ab.gameObject.SetActive(direccionActual == Direccion.Abajo);
            izq.gameObject.SetActive(direccionActual == Direccion.Izquierda);
            der.gameObject.SetActive(direccionActual == Direccion.Derecha);


            if (direccionActual == Direccion.Arriba)
            {
                if (estados[2] == true) ar.color = rojo;
                else
                {
                    ar.color = verde;
                    conflict = true;
                }
            }
            if (direccionActual == Direccion.Abajo)
            {
                if (estados[3] == true) ab.color = rojo;
                else
                {
                    ab.color = verde;
                    conflict = true;
                }
            }
            if (direccionActual == Direccion.Izquierda)
            {
                if (estados[1] == true) izq.color = rojo;
                else
                {
                    izq.color = verde;
                    conflict = true;
                }
            }
            if (direccionActual == Direccion.Derecha)
            {
                if (estados[0] == true) der.color = rojo;
                else
                {
                    der.color = verde;
                    conflict = true;
                }
            }
        }
    }

    /// <summary>
    /// When closing, it also hides every arrow so none stays on screen.
    /// </summary>
    void ToggleMenu()
    {
        menuActive = !menuActive;
        menuUI.SetActive(menuActive);

        if (!menuActive)
        {
            DesactivarFlechas();
        }
    }

    void ActualizarUI()
    {
        Vector2[] direcciones = { Vector2.right, Vector2.left, Vector2.up, Vector2.down };
        bool[] estados = new bool[4];
        for (int i = 0; i < direcciones.Length; i++)
        {
            RaycastHit2D hit = Physics2D.Raycast(jugador.transform.position, direcciones[i], rayDistance);
            estados[i] = hit.collider != null;
            Debug.DrawRay(jugador.transform.position, direcciones[i] * rayDistance, rayColor);
        }

        DesactivarFlechas();
        switch (direccionActual)
        {
            case Direccion.Arriba:
                
                ar.gameObject.SetActive(true);
                ar.color = estados[2] ? rojo : verde;
                break;
            case Direccion.Abajo:
                
                ab.gameObject.SetActive(true);
                ab.color = estados[3] ? rojo : verde;
                break;
            case Direccion.Izquierda:
                
                izq.gameObject.SetActive(true);
                izq.color = estados[1] ? rojo : verde;
                break;
            case Direccion.Derecha:
                
                der.gameObject.SetActive(true);
                der.color = estados[0] ? rojo : verde;
                break;
        }
    }

    void DesactivarFlechas()
    {
        ar.gameObject.SetActive(false);
        ab.gameObject.SetActive(false);
        izq.gameObject.SetActive(false);
        der.gameObject.SetActive(false);
    }

    /// <summary>
    /// Example: facing Derecha with the player at (2, 5, 0), the pot is placed at (5, 5, 0); the
    /// ray that cleared the side reaches 3.6, just past that spot.
    /// </summary>
    public void colocate()
    {
        if (!conflict) return;
        Vector3 direccion = Vector3.zero;
        float distancia = 3f;

        if (direccionActual == Direccion.Arriba) direccion = Vector3.up * distancia;
        else if (direccionActual == Direccion.Abajo) direccion = Vector3.down * distancia;
        else if (direccionActual == Direccion.Izquierda) direccion = Vector3.left * distancia;
        else if (direccionActual == Direccion.Derecha) direccion = Vector3.right * distancia;

        GameObject jugador = GameObject.FindGameObjectWithTag("Player");

        if (jugador != null && maceta != null)
        {
            Vector3 posicionMaceta = jugador.transform.position + direccion;
            GameManager.instance.macetas.Add(Instantiate(maceta, posicionMaceta, Quaternion.identity).GetComponent<Macetas>());
        }
        else
        {
            Debug.LogWarning("Jugador o maceta no asignados correctamente");
        }

        ToggleMenu();
    }
}
