/*
 * Tints a global 2D URP light according to GameManager.time. Start splits tiempodia into one equal
 * slot per entry of lucespordia. Each frame, ActualizarLuzPorTiempo finds the slot the time falls
 * in and blends that colour toward the next entry's, wrapping from the last entry back to the
 * first.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class ControladorLuz : MonoBehaviour
{
    public Light2D luzGlobal;  // Arrastra tu Light 2D aquí
    public Luces[] lucespordia;
    public float tiempodia = 24*60;
    private float duracionCiclo;
    private int cicloActual;
    private int cicloSiguiente = 1;
    private float porcentajePorCiclo;
    public GameManager manager;
    void Start()
    {
        manager = FindAnyObjectByType<GameManager>();

        // Fewer than four entries leaves duracionCiclo at 0, which Update treats as not ready.
        if (lucespordia == null || lucespordia.Length < 4)
        {
            Debug.LogError("Se requieren al menos 4 colores en 'lucespordia'.");
            return;
        }
        duracionCiclo = tiempodia / lucespordia.Length;
        if (manager != null)
            ActualizarLuzPorTiempo();
    }

    void Update()
    {
        if (duracionCiclo == 0) return; // Start no preparó el ciclo: faltan colores
        if(manager == null)
        {
            manager = FindAnyObjectByType<GameManager>(); if(manager == null)
            {
                return;
            }
        }
        ActualizarLuzPorTiempo();
    }

    public void ActualizarLuzPorTiempo()
    {
        float tiempo = manager.time;
        float tiempoRelativo = tiempo % tiempodia; // tiempo acumulado
        // With tiempodia 1440 and four entries, each slot is 360: time 1300 gives slot 3, next
        // slot 0, and 220/360, about 0.61, of the way through.
        cicloActual = Mathf.FloorToInt(tiempoRelativo / duracionCiclo);
        cicloSiguiente = (cicloActual + 1) % lucespordia.Length;

        float tiempoEnCiclo = tiempoRelativo % duracionCiclo;
        porcentajePorCiclo = tiempoEnCiclo / duracionCiclo;

        luzGlobal.color = Color.Lerp(lucespordia[cicloActual].luzDia, lucespordia[cicloSiguiente].luzDia, porcentajePorCiclo);
    }

    private void cambiarColor(Color a, Color b)
    {
        luzGlobal.color = Color.Lerp(a, b, porcentajePorCiclo);
    }
}

[System.Serializable]
public class Luces
{
    public string NombreCiclo;
    public Color luzDia;
}
