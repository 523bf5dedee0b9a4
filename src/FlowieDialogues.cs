/*
 * A talking flower that shows its tips one line at a time. Pressing E while it is detected and
 * closed opens the dialogue panel at the first line, and Space moves on to the next line. Running
 * past the last line closes the panel, and Escape closes it at any point. While the panel is open
 * Time.timeScale is 0.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class FlowieDialogues : DetectableObject2D
{
    public GameObject menuUI;
    private bool menuActive = false;
    public TextMeshProUGUI textoDialogo;
    List<string> lineas = new List<string>
    {
        "Hello.",
        "Yes, I am a talking flower.",
        "I can help you with a couple of tips.",
        "To start, don't leave my friends without water.",
        "If you leave the house or fall asleep, they will dry out.",
        "So when you wake up or come back from exploring, water them.",
        "You wouldn't want them to die and leave you without oxygen.",
        "Oh, and finally, don't leave the house without planting anything.",
        "If you don't have oxygen at home, you won't have it in your suit either.",
        "Something bad could happen.",
        "If you need me to repeat it, I'm here."
    };
    int lineaActual = 0;
    void Update()
    {
        // Update still runs while Time.timeScale is 0, so Escape can close the paused dialogue.
        if (menuActive && Input.GetKeyUp(KeyCode.Escape))
        {
            ToggleMenu();
        }
    }
    public override void OnDetected()
    {
        // Opening resets the index so the dialogue always restarts at the first line.
        if (Input.GetKeyDown(KeyCode.E) && !menuActive)
        {
            ToggleMenu();
            lineaActual = 0;
            MostrarLinea();
        }
        else if (Input.GetKeyDown(KeyCode.Space) && menuActive)
        {
            AvanzarDialogo();
        }
    }
    void MostrarLinea()
    {
        // Does nothing if no text box is assigned or the index is out of range.
        if (textoDialogo != null && lineaActual >= 0 && lineaActual < lineas.Count)
        {
            textoDialogo.text = lineas[lineaActual];
        }
    }
    void AvanzarDialogo()
    {
        lineaActual++;
        // With 11 lines, Space on index 10 raises it to 11, which fails this check, so the panel
        // closes and the index goes back to 0.
        if (lineaActual < lineas.Count)
        {
            MostrarLinea();
        }
        else
        {
            Debug.Log("Fin del diálogo");
            ToggleMenu();
            lineaActual = 0;
        }
    }

    void ToggleMenu()
    {
        menuActive = !menuActive;
        menuUI.SetActive(menuActive);
        if (menuActive)
        {
            Time.timeScale = 0;
        }
        else {
            Time.timeScale = 1;
        }
    }
}
