/*
 * A collectible seed that shows the child variant for its type. On player contact it credits one
 * plant of that type, plays the collect sound and destroys itself.
 */
using UnityEngine;

public class DeteccionObjetos2DPlataformero : MonoBehaviour
{
    public GameObject[] typesPlants;
    public PlayerplatformLvl player;
    public int type;
    public AudioClip Colcect;

    public void changeskin()
    {
        // type indexes typesPlants directly, so it must be below the array's length.
        typesPlants[type].SetActive(true);
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            player = collision.GetComponent<PlayerplatformLvl>();
            player.ObtinePlants(1, type);
            ControladorSondios.instance.EjecutarSonido(Colcect);


            Destroy(this.gameObject);
        }
    }
}
