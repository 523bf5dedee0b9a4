/*
 * A flower pot that grows one plant at a time. Planting picks a row of stats from plantstypes and
 * starts a one-second repeating timepass. When the growth countdown reaches zero, the pot adds its
 * oxygen and intelligence to the GameManager once and is shown grown. A water counter drops at
 * each new hour of the pot's own time. At zero the plant dies and its contribution is taken back.
 * Update redraws the skin from the wet and planted state, and the shared plant menu is opened for
 * this pot by pressing E.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Macetas : DetectableObject2D
{
    public AudioClip plantaraudio;
    public AudioClip removeraudio;
    public AudioClip regaraudio;
    /// <summary>
    /// Starts at -1 so hour 0 counts as new on the first Update.
    /// </summary>
    public int lastHourChecked = -1;
    public SkinPlanta skinplanta;
    public GameManager gameManager;
    public bool grown = false;
    public int owntime = 0;
    public int planted;
    public int owntimeminus;
    public bool owntimepass = false;
    public bool alive = false;
    public bool sended = false;
    public bool started = false;
    public bool weet;
    public int weettime;
    public int type;
    public int oxigen;
    public int inteligent;
    public int growntime;
    /// <summary>
    /// Each row is {grow seconds, intelligence, oxygen} for one plant type; type indexes 0 to 9.
    /// </summary>
    public int[][] plantstypes = new int[][]
    {
    new int[] { 120, 15, 80 },
    new int[] { 180, 20, 100 },
    new int[] { 90, 10, 60 },
    new int[] { 240, 30, 120 },
    new int[] { 60, 5, 40 },
    new int[] { 300, 35, 150 },
    new int[] { 150, 18, 90 },
    new int[] { 200, 25, 110 },
    new int[] { 75, 12, 50 },
    new int[] { 270, 32, 130 }
    };  
    private bool menuActive = false;
    public MenuPlantasInteraccion menuUI;
    private void Awake()
    {
        skinplanta = GetComponent<SkinPlanta>();
        skinplanta.Maceta = this;
        if (gameManager == null)
        {
            gameManager = FindObjectOfType<GameManager>();
            if (gameManager == null)
            {
                Debug.LogError("❌ GameManager no encontrado por la maceta.");
            }
        }
        // Keeps the GameManager reference valid across scene loads; OnDestroy unsubscribes so a
        // destroyed pot is not called.
        SceneManager.sceneLoaded += OnSceneLoaded;
    }
    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (gameManager == null)
        {
            gameManager = FindObjectOfType<GameManager>(); // se vuelve a buscar si se perdió la referencia
        }
    }
    IEnumerator EsperarUnosSegundos(float segundos)
    {
        yield return new WaitForSeconds(segundos); // Espera sin bloquear

        Debug.Log($"Ya pasaron {segundos} segundos!");
    }
    void Update()
    {
        owntimepass = gameManager.timeactive;
        // Hours come from owntime in seconds, for example owntime 7200 gives hour 2.
        int currentHour = owntime / 3600;
        // Each new hour marks the pot dry and uses up one watering. Starting from weettime 3 with
        // no rewatering, hours 1, 2 and 3 bring it to 0.
        if (currentHour > lastHourChecked)
        {
            weet = false;
            weettime -= 1;
            lastHourChecked = currentHour;
        }
        // The plant dies when the watering runs out.
        if (weettime <= 0) {
            alive = false;
            grown = false;
        }
            // Runs once per death: only after the contribution was sent, and started blocks
            // repeats until the next plant(). The stored values are negated and sent, then zeroed.
            if (!alive && sended && !started)
        {
            oxigen = -oxigen;
            inteligent = -inteligent;
            gameManager.getoxigen(oxigen);
            gameManager.getInteligent(inteligent);
            sended = false;
            started = true;
            oxigen = 0;
            inteligent = 0;
        }
        // The pot skin takes the planted flag and variant 0 when wet or 1 when dry.
        if (weet)
        {
            skinplanta.cargarSkin(planted, 0);
        }
        else { skinplanta.cargarSkin(planted, 1); }
        if (grown)
        {
            skinplanta.cargarPlantaCrecida(type);
        }
    }
    /// <summary>
    /// Finds the shared menu each time and hands it this pot, so one menu serves every pot.
    /// </summary>
    public override void OnDetected()
    {

        menuUI = FindObjectOfType<MenuPlantasInteraccion>();
        if (Input.GetKeyDown(KeyCode.E))
        {
            menuUI.ToggleMenu();
            menuUI.SetMaceta(this); // te da acceso a esta maceta
            menuActive = !menuActive;
        }
    }

    /// <summary>
    /// Sets stats only; no timer starts and the plant is not marked alive.
    /// </summary>
    public void setType(int type) {
        this.type = type;
        inteligent = plantstypes[type][1];
        oxigen = plantstypes[type][2];
    }
    /// <summary>
    /// Resets every state flag so a pot can be replanted after removal or death; the water counter
    /// starts full at 3.
    /// </summary>
    public void plant(int type) {
        Debug.Log($"🌱 Se llamó a plant() en: {gameObject.name} | InstanceID: {gameObject.GetInstanceID()}");
        owntimepass = true;
        this.type = type;
        growntime = plantstypes[type][0];
        inteligent= plantstypes[type][1];
        oxigen= plantstypes[type][2];
        alive = true;
        sended = false;
        started = false;
        grown = false;
        planted = 1;
        weet = true;
        weettime = 3;
        Debug.Log($"✅ Seteados: alive={alive}, sended={sended}, started={started}, weettime={weettime}");
        iniciarTiempo();
        ControladorSondios.instance.EjecutarSonido(plantaraudio);

    }
    public void iniciarTiempo()
    {
        // Cancels first so replanting never stacks a second one-second timer.
        CancelInvoke(nameof(timepass));
        InvokeRepeating(nameof(timepass), 1f, 1f);
    }
    public void removePlant() {
        // Contributions are only sent when the plant became grown, so only a grown plant has
        // anything to take back.
        if (grown) {
            gameManager.getInteligent(-inteligent);
            gameManager.getoxigen(-oxigen);
        }
        owntimepass = false;
        growntime = 0;
        inteligent = 0;
        oxigen = 0;
        alive = false;
        sended = false;
        grown = false;
        // started true keeps the death branch in Update from subtracting again after a removal.
        started = true;
        planted = 0;
        CancelInvoke(nameof(timepass));
        ControladorSondios.instance.EjecutarSonido(removeraudio);
        skinplanta.HidePlant();
    }

    /// <summary>
    /// Advances the pot by many seconds at once under the same guards as timepass. For example,
    /// growntime 10 with 360 seconds becomes -350, and the next timepass sends the contribution.
    /// </summary>
    internal void pasarTiempoPropio(int segundos)
    {
        if (owntimepass && alive)
        {
            owntime += segundos;
            if(growntime>=0)
            growntime -= segundos;
        }
    }
    public void timepass() {
        Debug.Log($"⏱ timepass() ejecutado. Tiempo: {owntime} / Growntime restante: {growntime}");
        if (owntimepass && alive) {
            owntime += 1;
            if(growntime>=0)
            growntime-= 1;
        }
        // Checked on every tick; sended limits it to once per planting. Type 4 has growntime 60,
        // so after 60 ticks it sends 40 oxygen and 5 intelligence.
        if (growntime<=0 && !sended) {
            gameManager.getoxigen(oxigen);
            gameManager.getInteligent(inteligent);
            grown = true;
            sended = true;
            Debug.Log("enviado");
        }
    }
    /// <summary>
    /// Rewatering restores the full three-hour counter but does not reset lastHourChecked.
    /// </summary>
    public void WaterPlant() {
        ControladorSondios.instance.EjecutarSonido(regaraudio);
        weet = true;
        weettime = 3;
    }
}
