/*
 * A persistent singleton that holds game state across scenes: clock, oxygen, intelligence, plant
 * counts, skin choices and pots. Every scene load restarts a coroutine that waits five frames and
 * rebinds the manager to the new scene's data controller, menus, skin changer and pots. It then
 * applies time spent in the platform level, moves plant arrays between the two player types, and
 * either loads saved data or starts a fresh clock. The clock ticks once per second through
 * InvokeRepeating on UpdateTime, and isTimeRunning keeps only one repeat alive. pasarTiempo
 * advances the clock and every pot in bulk and rebuilds oxygen from the pots whenever a new hour
 * is reached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public int time;
    public int oxigen;
    public int inteligent;
    public int timePlatformLevel;
    public bool plarformlvl;
    public int[] plas;
    public Jugador player;
    public bool tuto;
    public PlayerplatformLvl jugador2d;
    public bool tutoplatform = true;
    public bool timeactive;
    public MenuManager menuManager;
    public ControladorDatosJuego datos;
    public MenuPersonalizacion personalizacion;
    //singleton
    public static GameManager instance;

    //booleans para control de estados
    public static bool continiu;

    public bool isTimeRunning = false;

    public void TimeAdministrator()
    {
        Debug.Log("se llamo la funcion TimeAdministrator");
        // Without the isTimeRunning guard a second InvokeRepeating could start, and time would
        // advance twice per second.
        if (!isTimeRunning && timeactive && menuManager != null)
        {
            isTimeRunning = true; // <-- Esto es CRÍTICO
            Debug.Log("⏱ Tiempo iniciado.");
            // The method is found by its string name, so renaming UpdateTime silently stops the
            // clock.
            InvokeRepeating("UpdateTime", 1f, 1f); // Llama a UpdateTime cada segundo
        }
        else
        {
            Debug.Log($"⛔ Tiempo NO iniciado. isTimeRunning={isTimeRunning}, timeactive={timeactive}, menuManager={menuManager != null}");
        }
    }

    private void UpdateTime()
    {
        // If timeactive becomes false the repeat keeps firing but does nothing until it is true
        // again.
        if (timeactive && menuManager != null)
        {
            time++;
            
            if (menuManager != null)
            {
                // Each tick pushes the new time and the current oxygen to the menu display.
                menuManager.gettime(time);
                if (menuManager != null)
                {
                    menuManager.getOxi(oxigen);
                }
            }

        }
    }
    private void Awake()
    {
        // The first instance stays, persists and subscribes to sceneLoaded once. Any later copy
        // destroys itself, so the subscription and the macetas list exist only on the survivor.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            // Because of this subscription, EsperarYcargarDatos runs after every scene load,
            // including the first one.
            SceneManager.sceneLoaded += OnSceneLoaded; // <--  importante

            macetas = new List<Macetas>();
        }
        else
        {
            Destroy(gameObject);
        }
    }


    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        
        StartCoroutine(EsperarYcargarDatos());
    }

    IEnumerator EsperarYcargarDatos()
    {
        tuto = true;
        // The clock is stopped before the wait, so no ticks happen while the scene is still being
        // bound.
        isTimeRunning = false;
        CancelInvoke("UpdateTime"); // Detiene cualquier llamada anterior al UpdateTime
        Debug.Log("✅ EsperarYcargarDatos iniciado");

        // Esperar 5 frames para asegurar inicialización
        for (int i = 0; i < 5; i++) yield return null;

        // Each lookup logs when it finds nothing, and on success the found object gets a
        // back-reference to this manager.
        datos = FindObjectOfType<ControladorDatosJuego>();
        if (datos == null)
            Debug.LogError("❌ datos no encontrado");
        else
            datos.gameManager = this;

        menuManager = FindObjectOfType<MenuManager>();
        if (menuManager == null)
            Debug.LogError("❌ menuManager no encontrado");
        else
            menuManager.Gamemanager = this;

        personalizacion = FindObjectOfType<MenuPersonalizacion>();
        if (personalizacion == null)
            Debug.LogWarning("⚠️ personalizacion no encontrado");
        else
            personalizacion.gameManager = this;

        skinchanger = FindObjectOfType<Skinchanger>();
        if (skinchanger == null)
            Debug.LogWarning("⚠️ skinchanger no encontrado");
        else
        {
            skinchanger.manager = this;
            // The skin values kept here are pushed into the new scene's Skinchanger before
            // cargarSkin, so customization survives scene changes.
            skinchanger.getdatos(tipopelo, colorpelo, ojos, ropa, piel, pestañas);
            skinchanger.cargarSkin(); // aplica inmediatamente
        }

        // Asignar GameManager a todas las macetas existentes
        macetas.Clear();
        // The pot list is rebuilt from the current scene on every load, and pasarTiempo only
        // advances the pots in this list.
        foreach (Macetas maceta in FindObjectsOfType<Macetas>())
        {
            maceta.gameManager = this;
            macetas.Add(maceta);
        }

        Debug.Log("🟨 continiu = " + continiu);

        // On return from the platform level: load saved data, give the Jugador the plants, advance
        // the world by timePlatformLevel seconds, zero that counter so it is applied once, and
        // save.
        if (plarformlvl)
        {
            datos.CargarDatos();
            player = FindObjectOfType<Jugador>();
            if (player == null || plas == null)
                Debug.LogWarning("⚠️ Jugador no encontrado");
            else
                player.plantas = plas;
            pasarTiempo(timePlatformLevel);
            timePlatformLevel = 0;
            datos.GuardarDatos();

        }
        // The flag is cleared right away, so the catch-up only runs on the first load after it is
        // set.
        plarformlvl = false;
        player = FindObjectOfType<Jugador>();
        if (player == null || plas == null)
            Debug.LogWarning("⚠️ Jugador no encontrado");
        else
            player.plantas = plas;
        // The copy goes one way for Jugador (plas into player) and the other way for
        // PlayerplatformLvl (player into plas). Both are array reference assignments, so the two
        // sides share one array.
        jugador2d = FindObjectOfType<PlayerplatformLvl>();
        if (jugador2d == null || plas == null)
            Debug.LogWarning("⚠️ Jugador no encontrado");
        else
            plas = jugador2d.plantas;

        // Continuar o iniciar tiempo
        if (continiu && datos != null && menuManager != null)
        {
            // continiu is static and only ever set true here, so once getcontiniu runs, every
            // later scene load takes this branch.
            Debug.Log("🔄 Cargando datos guardados...");
            datos.CargarDatos();
            menuManager.misioncheckeractivation(tuto);
        }
        else
        {
            // Fresh start: the clock resets to zero, starts ticking, and missions are enabled.
            Debug.Log("▶ Empezando tiempo nuevo");
            time = 0;
            timeactive = true;
            TimeAdministrator();
            misionesActivacion(true);
        }
    }

    public void pasarTiempo(int segundos)
    {
        // Cancelling and clearing the flag first lets TimeAdministrator start a clean repeat after
        // the skipped seconds are added in one step.
        CancelInvoke("UpdateTime"); // Detiene cualquier llamada anterior al UpdateTime
        isTimeRunning = false;
        time = time + segundos;
        timeactive = true;
        TimeAdministrator();

        for (int i = 0; i < macetas.Count; i++)
        {
            // Each pot advances its own timers by the same number of seconds.
            macetas[i].pasarTiempoPropio(segundos);
        }
        // For example, time 7300 gives hour 2. If lastHourChecked is 1, oxygen is rebuilt as the
        // sum of all pots' oxigen and lastHourChecked becomes 2. This check runs only here, not on
        // the per-second ticks.
        int currentHour = time / 3600;
        if (currentHour > lastHourChecked)
        {
            oxigen = 0;
            Debug.Log("oxigeno reseteado"); // se resetea el oxigeno cada hora para evitar acumulacion desmesurada

            {
                foreach (Macetas maceta in macetas)
                {
                    oxigen = maceta.oxigen + oxigen;
                    Debug.Log("oxigeno agregad0:");
                }
            }

            lastHourChecked = currentHour;
        }
    }

    public void getoxigen(int cantidad)
    {
        oxigen = oxigen + cantidad;
    }
    public void getInteligent(int cantidad)
    {
        inteligent = inteligent + cantidad;
    }

    //skins 
    public int colorpelo;
    public int tipopelo;
    public int ojos;
    public int ropa;
    public int piel;
    public bool pestañas = true;
    public Skinchanger skinchanger;
    //funciones de transferencia de datos de skins
    public void pelo(int color)
    {
        colorpelo = color;
    }
    public void gettipopelo(int tipo)
    {
        tipopelo = tipo;
    }
    public void getpiel(int ipiel)
    {
        piel = ipiel;
    }
    public void getojos(int ojitos)
    {
        ojos = ojitos;
    }
    public void getropa(int ropa)
    {
        this.ropa = ropa;
    }
    public void getlashes(bool pestañas)
    {
        this.pestañas = pestañas;
    }
    //fin skins


    public void getcontiniu()
    {
        // Nothing in this class sets continiu back to false.
        continiu = true;
    }

    public string nombre;
    public void setNombre(string nombre)
    {
        this.nombre = nombre;
    }

    public void misionesActivacion(bool activar)
    {
        // tuto is updated even when no menu is bound.
        if (menuManager != null)
            menuManager.misioncheckeractivation(activar);
        tuto = activar;
    }

    public List<Macetas> macetas;

    /// <summary>
    /// Starting at -1 means the first pasarTiempo call already counts hour 0 as new.
    /// </summary>
    public int lastHourChecked = -1; // Para llevar track de la última hora revisada
}
