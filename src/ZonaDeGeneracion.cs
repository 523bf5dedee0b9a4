/*
 * Serializable inspector data: a zone name and its list of ground-point transforms.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ZonaDeGeneracion
{
    public string nombreZona;
    public List<Transform> puntosSuelo;


}
