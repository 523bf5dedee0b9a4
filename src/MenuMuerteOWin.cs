/*
 * End-screen button handler that returns the player to build index 0.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuMuerteOWin : MonoBehaviour
{
    //para el boton y volver a la escena inicial
    public void titulos()
    {
        SceneManager.LoadScene(0);

    }
}
