/*
 * For each zone it spawns a random count from 0 to cantidadPorZona enemies on that zone's ground
 * points. Each enemy must be at least distanciaMinima from the one spawned before it. The results
 * are kept per zone.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class GeneradorEnemigos : MonoBehaviour
{
    [Header("Zonas de generación")]
    [SerializeField] private List<ZonaDeGeneracion> zonas;

    [Header("Prefab y parámetros de generación")]
    [SerializeField] private GameObject enemigoPrefab;
    [SerializeField] private float distanciaMinima;
    [SerializeField] private int cantidadPorZona = 2;

    // Para mantener registro de los enemigos generados por zona si se necesita
    private List<List<GameObject>> enemigosPorZona = new List<List<GameObject>>();

    private void Awake()
    {
        foreach (ZonaDeGeneracion zona in zonas)
        {
            // An empty entry is still added so that each enemigosPorZona index matches its zona
            // index.
            if (zona.puntosSuelo == null || zona.puntosSuelo.Count == 0)
            {
                Debug.LogWarning($"⚠️ La zona '{zona.nombreZona}' no tiene puntos de suelo asignados.");
                enemigosPorZona.Add(new List<GameObject>());
                continue;
            }

            // The bounding box only seeds the first reference point; enemies themselves spawn
            // exactly on the listed points.
            float minX = zona.puntosSuelo.Min(p => p.position.x);
            float maxX = zona.puntosSuelo.Max(p => p.position.x);
            float minY = zona.puntosSuelo.Min(p => p.position.y);
            float maxY = zona.puntosSuelo.Max(p => p.position.y);

            List<GameObject> generados = new List<GameObject>();

            Vector2 referencia = new Vector2(Random.Range(minX, maxX), Random.Range(minY, maxY));
            // The integer Range excludes its max, so with the default of 2 the count is 0, 1 or 2.
            int cantidad = Random.Range(0, cantidadPorZona + 1);

            for (int i = 0; i < cantidad; i++)
            {
                GameObject nuevo = GenerarEnemigo(zona.puntosSuelo, referencia);
                if (nuevo != null)
                {
                    generados.Add(nuevo);
                    // Each success becomes the next reference. A failed spawn keeps the old
                    // reference.
                    referencia = nuevo.transform.position;
                }
            }

            enemigosPorZona.Add(generados);
        }
    }

    private GameObject GenerarEnemigo(List<Transform> puntosZona, Vector2 referencia)
    {
        const int maxIntentos = 100;

        for (int i = 0; i < maxIntentos; i++)
        {
            // Points are drawn with replacement and only checked against the previous enemy, so a
            // third enemy can reuse the first enemy's point.
            Vector2 candidato = puntosZona[Random.Range(0, puntosZona.Count)].position;

            if (Vector2.Distance(candidato, referencia) >= distanciaMinima)
            {
                return Instantiate(enemigoPrefab, candidato, Quaternion.identity);
            }
        }

        // After 100 misses it returns null and the caller skips it, so a zone can end up with
        // fewer enemies than were drawn.
        Debug.LogWarning("No se pudo generar un enemigo suficientemente alejado.");
        return null;
    }
}
