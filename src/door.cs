/*
 * While detected, E saves game data, then loads the scene at the next build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class door : DetectableObject2D
{
    public ControladorDatosJuego controler;
    public override void OnDetected()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            controler.GuardarDatos();
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
