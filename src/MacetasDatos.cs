/*
 * Public serializable fields let Unity store one pot's state: position, timers, watering, planted
 * type and growth.
 */
using UnityEngine;


[System.Serializable]
public class MacetasDatos
{
    public Vector3 posicion;
    public int owntime;
    public int owntimerest;
    public bool alive;
    public bool sended;
    public bool started;
    public bool weet;
    public int weettime;
    public int planted;
    public int type;
    public bool grown;
}
