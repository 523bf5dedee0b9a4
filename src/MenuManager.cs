/*
 * Pause menu plus HUD text. Escape toggles the menu, freezing Time.timeScale and clearing
 * GameManager.timeactive while it is open. Other callers push time, oxygen and mission text into
 * the labels.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class MenuManager : MonoBehaviour
{
    public GameObject menuUI;
    public GameObject menuEstadistics;
    public GameObject misionchecker;
    public GameObject misioncheckertest;
    public TextMeshProUGUI timeint;
    public TextMeshProUGUI daysint;
    public TextMeshProUGUI oxigenint;
    public TextMeshProUGUI misionesList;
    public GameManager Gamemanager;

    private bool menuActive = false;
    private void Awake()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }
    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }
    /// <summary>
    /// Looks the GameManager up again after a load if the reference was lost.
    /// </summary>
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (Gamemanager == null)
        {
            Gamemanager = FindObjectOfType<GameManager>(); // se vuelve a buscar si se perdió la referencia
        }
    }
    void Update()
    {
        // Escape solo pausa si ningún otro menú ha parado el juego; esos se cierran al soltarla
        if (Input.GetKeyDown(KeyCode.Escape) && (menuActive || Time.timeScale != 0))
        {
            ToggleMenu();
        }
    }

    /// <summary>
    /// A day here is 1380 seconds. For time 1500: seconds 1500 % 60 = 0, minutes (1500 % 1380) / 60
    /// = 2, days 1500 / 1380 = 1, so it shows "02:00" and day "01".
    /// </summary>
    public void gettime(float time)
    {
        int secondsint = (int)time % 60;
        int minutesint = (int)(time % 1380f) / 60;
        int daysnum = (int)time / 1380;
        timeint.text = minutesint.ToString("00") + ":" + secondsint.ToString("00");
        daysint.text = daysnum.ToString("00");
    }
    public void getOxi(float oxigen)
    {
        // Pads to three digits, for example 42 shows "042".
        oxigenint.text = oxigen.ToString("000");
    }
    public void misioncheckeractivation(bool activar) {
        misionchecker.SetActive(activar);
        misioncheckertest.SetActive(activar);
    }

    public void misions(string mision) {
        // Flashes the text green for two scaled seconds, then cyan; while timeScale is 0 the wait
        // does not advance.
        StartCoroutine(MisionCompleat());
        misionesList.text = mision;
    }

    IEnumerator MisionCompleat() {
        misionesList.color = Color.green;
        yield return new WaitForSeconds(2);
        misionesList.color = Color.cyan;
    }
    public void ToggleMenu()
    {
        menuActive = !menuActive;
        menuUI.SetActive(menuActive);
        // Macetas copies timeactive into owntimepass every frame, so pot time stops while the menu
        // is open.
        Gamemanager.timeactive = !menuActive;
        if (menuActive)
        {
            Time.timeScale = 0;
        }
        else
        {             
            Time.timeScale = 1;
        }
    }
}
