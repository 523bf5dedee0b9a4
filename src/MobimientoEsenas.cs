/*
 * Button handler that loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MobimientoEsenas : MonoBehaviour
{
    public void escenaPerzonalizacion()
    {
        SceneManager.LoadScene(1);
    }
}
