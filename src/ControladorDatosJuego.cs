/*
 * Saves and restores game state as one JSON file under Application.persistentDataPath.
 * DatosGuardadosJugador is the flat record that JsonUtility reads and writes. GuardarDatos fills
 * it from the Jugador, the GameManager and the active Macetas objects. CargarDatos pushes it back
 * and rebuilds the Macetas objects from prefabMaceta. OnSceneLoaded is hooked in Awake and
 * refreshes the path and scene references after every scene load; until it first runs, both
 * methods use whatever the Inspector assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;


/// <summary>
/// Marked serializable so JsonUtility writes and reads its public fields by name; renaming a field
/// makes existing save files leave that field at its default on load.
/// </summary>
[System.Serializable]

public class DatosGuardadosJugador
{
    public Vector3 posicion;
    public bool tuto;
    public bool tutoplatform;
    public string nombre;
    public int tipopelo, colorpelo, ojos, ropa, piel;
    public bool pestañas;
    public List<MacetasDatos> macetas = new List<MacetasDatos>();
    /// <summary>
    /// Assigned by reference both when saving and when loading, so after CargarDatos the Jugador
    /// and the loaded record share one array.
    /// </summary>
    public int[] plantas;
    /// <summary>
    /// Stored as a float, but CargarDatos truncates it with an int cast: a saved 125.7 comes back
    /// as 125.
    /// </summary>
    public float time;

}

public class ControladorDatosJuego : MonoBehaviour
{
    // Referencia al jugador
    public Jugador jugador;
    /// <summary>
    /// Holds the last loaded record. CargarDatos replaces it, while GuardarDatos builds a separate
    /// local record of the same name and leaves this field as it was.
    /// </summary>
    public DatosGuardadosJugador datosjugador = new DatosGuardadosJugador();

    // Ruta y nombre del archivo JSON para guardar los datos
    public string ArchivoDeGuardado;
    /// <summary>
    /// Searched for only when null. Unity's null check also treats a destroyed object as null, so a
    /// GameManager lost with the previous scene is looked up again.
    /// </summary>
    public GameManager gameManager;

    void Awake()
    {
        // Nos suscribimos al evento que se dispara cuando carga una escena
        SceneManager.sceneLoaded += OnSceneLoaded;
    }


    /// <summary>
    /// Runs after the new scene's objects have had Awake and OnEnable, including this object's own
    /// scene, and before their Start methods.
    /// </summary>
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {

        ArchivoDeGuardado = Application.persistentDataPath + "/DatosGuardadosJugador.json";
        jugador = FindObjectOfType<Jugador>();
        if (gameManager == null)
        {
            gameManager = FindObjectOfType<GameManager>();
        }

        if (gameManager == null)
        {
            Debug.LogError("❌ gameManager es null en CargarDatos()");
            return;
        }
    }
    public GameObject prefabMaceta;
    public List<MacetasDatos> macetas;
  

    /// <summary>
    /// Does nothing when the file is missing, which leaves the scene and Time.timeScale unchanged.
    /// Otherwise it applies position and plantas, then time and flags, then the Macetas objects and
    /// appearance, and finally restarts time and closes the menu.
    /// </summary>
    public void CargarDatos()
    {
        if (File.Exists(ArchivoDeGuardado))
        {
            string json = File.ReadAllText(ArchivoDeGuardado);
            // Invalid JSON makes FromJson throw here, before any scene state has been changed.
            datosjugador = JsonUtility.FromJson<DatosGuardadosJugador>(json);

            if (jugador != null)
            {
                jugador.transform.position = datosjugador.posicion;
                jugador.plantas = datosjugador.plantas;
            }
            
            gameManager.time = (int) datosjugador.time;
            gameManager.timeactive = true;
            gameManager.tuto = datosjugador.tuto;
            gameManager.tutoplatform = datosjugador.tutoplatform;

            // A null or empty saved list leaves the scene's current Macetas objects untouched
            // rather than clearing them.
            if (datosjugador.macetas != null && datosjugador.macetas.Count > 0)
            {
         
                // Eliminar plantas actuales
                Macetas[] macetasActuales = FindObjectsOfType<Macetas>();
                foreach (Macetas m in macetasActuales)
                {
                    // Destroy only takes effect at the end of the frame, so these objects still
                    // exist while the replacements are instantiated below.
                    Destroy(m.gameObject);
                }

                gameManager.macetas.Clear();

                // Recrear las macetas con los datos cargados
                foreach (MacetasDatos datosMaceta in datosjugador.macetas)
                {
                    GameObject nuevaMaceta = Instantiate(prefabMaceta, datosMaceta.posicion, Quaternion.identity);
                    Macetas macetaScript = nuevaMaceta.GetComponent<Macetas>();

                    macetaScript.setType(datosMaceta.type);
                    macetaScript.owntime = datosMaceta.owntime;
                    macetaScript.weettime = datosMaceta.weettime;
                    macetaScript.weet = datosMaceta.weet;
                    macetaScript.alive = datosMaceta.alive;
                    macetaScript.sended = datosMaceta.sended;
                    macetaScript.started = datosMaceta.started;
                    macetaScript.planted = datosMaceta.planted;
                    macetaScript.grown = datosMaceta.grown;
                    // owntimerest maps back to growntime, mirroring the pairing in GuardarDatos;
                    // the two mappings have to change together.
                    macetaScript.growntime = datosMaceta.owntimerest;
                    if (gameManager.macetas == null)
                    {
                        // Si macetas es null, inicializarla
                        gameManager.macetas = new List<Macetas>();
                    }
                    gameManager.macetas.Add(macetaScript);

                    // Runs after every field is restored and the object is in the list; a planted
                    // value other than 1, such as 0, skips it.
                    if(datosMaceta.planted == 1)
                    {
                        macetaScript.iniciarTiempo();
                    }
                }
            }
            else
            {
                Debug.LogWarning("No hay macetas guardadas en los datos del jugador.");
            }

            gameManager.nombre = datosjugador.nombre;
            gameManager.tipopelo = datosjugador.tipopelo;
            gameManager.colorpelo = datosjugador.colorpelo;
            gameManager.ojos = datosjugador.ojos;
            gameManager.ropa = datosjugador.ropa;
            gameManager.piel = datosjugador.piel;
            gameManager.pestañas = datosjugador.pestañas;
            if (jugador != null)
                jugador.plantas = datosjugador.plantas;

            if (gameManager.skinchanger != null)
            {
                // getdatos only stores the six values and cargarSkin is what applies them to the
                // sprites, so the two calls must stay in this order.
                gameManager.skinchanger.getdatos(
                    gameManager.tipopelo,
                    gameManager.colorpelo,
                    gameManager.ojos,
                    gameManager.ropa,
                    gameManager.piel,
                    gameManager.pestañas
                );
                gameManager.skinchanger.cargarSkin();
            }

            gameManager.time = (int)datosjugador.time;
            gameManager.timeactive = true;

            MenuManager menuManager = FindObjectOfType<MenuManager>();
            if (menuManager != null)
            {
                menuManager.gettime(gameManager.time);
            }

            gameManager.getcontiniu();
            gameManager.timeactive = true;
            gameManager.CancelInvoke("UpdateTime");
            gameManager.isTimeRunning = false;

            if (gameManager != null)
            {
                gameManager.TimeAdministrator();
                Debug.Log("⏱ Tiempo reiniciado tras cargar datos");
            }
            else
            {
                Debug.LogError("❌ gameManager es null al intentar iniciar tiempo tras cargar datos");
            }

            if (menuManager != null)
                menuManager.menuUI.SetActive(false);
            Time.timeScale = 1;




        }
    }

    // Función para guardar los datos del jugador en el archivo JSON
    public void GuardarDatos()
    {
        DatosGuardadosJugador datosjugador = new DatosGuardadosJugador();

        var listaMacetasDatos = new List<MacetasDatos>();
        // Finds active objects only, in no guaranteed order; CargarDatos recreates them in
        // whatever order this produced.
        foreach (Macetas maceta in FindObjectsByType<Macetas>(FindObjectsSortMode.None))
        {
            MacetasDatos datosMaceta = new MacetasDatos
            {
                posicion = maceta.transform.position,
                type = maceta.type,
                owntime = maceta.owntime,
                weettime = maceta.weettime,
                weet = maceta.weet,
                alive = maceta.alive,
                sended = maceta.sended,
                started = maceta.started,
                planted = maceta.planted,
                grown = maceta.grown,
                owntimerest = maceta.growntime
            };
            listaMacetasDatos.Add(datosMaceta);
        }
        datosjugador.macetas = listaMacetasDatos;
        datosjugador.posicion = jugador.transform.position;





        datosjugador.posicion = jugador.transform.position;
        datosjugador.time = gameManager.time;
        datosjugador.plantas = jugador.plantas;
        datosjugador.tuto = gameManager.tuto;
        datosjugador.tutoplatform = gameManager.tutoplatform;
        datosjugador.nombre = gameManager.nombre;
        datosjugador.tipopelo = gameManager.tipopelo;
        datosjugador.colorpelo = gameManager.colorpelo;
        datosjugador.ojos = gameManager.ojos;
        datosjugador.ropa = gameManager.ropa;
        datosjugador.piel = gameManager.piel;
        datosjugador.pestañas = gameManager.pestañas;
        // Convertir el objeto de datos a formato JSON
        string json = JsonUtility.ToJson(datosjugador);

        // Escribir el archivo JSON en la ruta especificada
        File.WriteAllText(ArchivoDeGuardado, json);
        Debug.Log("✅ Datos guardados correctamente.");
    }

}
