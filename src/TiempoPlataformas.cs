/*
 * Runs the platform-level clocks: once per second it counts elapsed time up and oxygen time down.
 * It copies elapsed time to GameManager.timePlatformLevel, warns below 60 seconds left, and loads
 * scene 8 once the remainder drops below zero.
 */
using UnityEngine;
using TMPro;
public class TiempoPlataformas : MonoBehaviour
{
    public int time;
    public int timerest;
    private bool timeActive;
    public GameManager manager;
    public TextMeshProUGUI timeint;
    public TextMeshProUGUI timerestint;
    public TextMeshProUGUI warning;

    void Start()
    {
        timeActive = true;
        manager = FindAnyObjectByType<GameManager>();
        // Oxygen divided by 10 gives seconds, capped at 28800 (8 hours). Oxygen 5000 gives 500
        // seconds; oxygen 400000 gives 40000, which is 11 hours, so the cap applies.
        if (manager.oxigen/10 / 3600 < 8)
        {
            timerest = manager.oxigen/10;
        }
        else
        {
            timerest = 28800;
        }
        TimeAdministrator();
    }
    public void TimeAdministrator()
    {
        InvokeRepeating(nameof(UpdateTime), 1, 1);
    }
    void UpdateTime()
    {
        if (timeActive)
        {
            time += 1;
            manager.timePlatformLevel =time;
            timerest -= 1;
            if (timeint != null)
            {
                
                    int sec = time % 60;
                    // Minutes wrap every hour, so 3700 seconds shows "01:40".
                    int min = (time % 3600) / 60;
                    int secr = timerest % 60;
                    int minr = (timerest % 3600) / 60;

                    timeint.text = min.ToString("00") + ":" + sec.ToString("00");
                    timerestint.text = minr.ToString("00") + ":" + secr.ToString("00");
                
            }
            if (timerest<60)
            {
                warning.text= "Wait, Go back You Don't have enougth oxigen";
            }
            else
            {
                warning.text = "";
            }
            // Strictly below zero, so the scene changes one tick after the remainder reaches 0.
            if (timerest < 0)
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(8);
            }
        }
    }
}
