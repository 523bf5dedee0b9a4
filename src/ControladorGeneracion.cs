/*
 * Scatters cantidad seed prefabs at random inside the rectangle spanned by the puntos transforms.
 * Each seed is placed at least distanciaMinima from the one before it when a spot is found within
 * the retry limit. Each seed then gets a type drawn from the weighted probabilities and shows the
 * matching skin.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq; // Necesario para usar Max, Min y Sum

public class ControladorGeneracion : MonoBehaviour
{
    [SerializeField] private float distanciaMinima = 2f;
    private float maxX;
    private float maxY;
    private float minX;
    private float minY;

    [SerializeField]
    private List<GameObject> semillas = new List<GameObject>();

    [SerializeField] private Transform[] puntos;
    [SerializeField] private GameObject SemillaPrefab;

    [SerializeField] private int cantidad;

    // Probabilidades por tipo (válidos: 0 a 8)
    [Header("Probabilidades de cada tipo (deben sumar 100)")]
    [SerializeField]
    private List<int> probabilidadesPorTipo = new List<int>(new int[9]);

    private void Start()
    {
        // Min and max over every point give an axis-aligned box, so seeds can land anywhere inside
        // it, not only on the points themselves.
        maxX = puntos.Max(p => p.position.x);
        maxY = puntos.Max(p => p.position.y);
        minX = puntos.Min(p => p.position.x);
        minY = puntos.Min(p => p.position.y);

        Vector2 posicionActual = new Vector2(Random.Range(minX, maxX), Random.Range(minY, maxY));

        for (int i = 0; i < cantidad; i++)
        {
            GameObject semilla = generarPlanta(posicionActual);
            semillas.Add(semilla);
            // Spacing is checked only against the previous seed, so a later seed may still land
            // close to an earlier one.
            posicionActual = semilla.transform.position;
        }
    }

    private GameObject generarPlanta(Vector2 posicionReferencia)
    {
        Vector2 nuevaPos;
        int intentos = 0;

        // The counter starts at 0 and the loop continues while it is at most 100, so at most 101
        // candidates are drawn. After that the last candidate is used even if it is too close.
        do
        {
            nuevaPos = new Vector2(Random.Range(minX, maxX), Random.Range(minY, maxY));
            intentos++;
        }
        while (intentos <= 100 && Vector2.Distance(nuevaPos, posicionReferencia) < distanciaMinima);

        GameObject nuevaSemilla = Instantiate(SemillaPrefab, nuevaPos, Quaternion.identity);

        DeteccionObjetos2DPlataformero det = nuevaSemilla.GetComponent<DeteccionObjetos2DPlataformero>();

        det.type = ObtenerTipoPorProbabilidad();

        det.changeskin();

        return nuevaSemilla;
    }

    /// <summary>
    /// With weights 50, 30, 20 and the rest 0, a draw of 65 passes 50 and stops at 80, returning
    /// type 1. If every weight is 0, the total is 0, the draw is 0, no prefix exceeds it, and the
    /// fallback returns 0.
    /// </summary>
    private int ObtenerTipoPorProbabilidad()
    {
        int total = probabilidadesPorTipo.Sum(); // debería ser 100
        int puntoAleatorio = Random.Range(0, total);
        int acumulado = 0;

        for (int i = 0; i < probabilidadesPorTipo.Count; i++)
        {
            acumulado += probabilidadesPorTipo[i];
            if (puntoAleatorio < acumulado)
                return i;
        }

        return 0; // fallback
    }
}
