/*
 * Works as a pickable plant. While the player stays inside its trigger, it shows the E prompt.
 * Pressing E gives the player one plant of this type and removes the object.
 */
using UnityEngine;

public class ArbolColectible : MonoBehaviour
{
    public GameObject LetraE;
    public PlayerplatformLvl player;
    public int type;

    private void Awake()
    {
        Moco moco = FindAnyObjectByType<Moco>();
        // The prompt is the scene's Moco object, which every instance shares.
        LetraE = moco.gameObject;
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            LetraE.SetActive(true);
            // The E check runs on each OnTriggerStay2D call, so the key press only counts while
            // the player is overlapping the trigger.
            player = collision.GetComponent<PlayerplatformLvl>();
            if (Input.GetKeyDown(KeyCode.E))
            {
                player.ObtinePlants(1, type);
                Destroy(this.gameObject);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        LetraE.SetActive(false);
    }
}
