/*
 * Each time the player enters, it toggles which stair collider sets are passable. arr starts true
 * and abb false, so after the first entry arriba is solid and abajo passable, and the two sets
 * keep swapping.
 */
using UnityEngine;

public class escaleras : MonoBehaviour
{
    public bool arr = true;
    public BoxCollider2D[] arriba;
    public BoxCollider2D[] abajo;
    public bool abb;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            arr = !arr;
            abb = !abb;
            foreach (var item in arriba)
            {
                item.isTrigger = arr;

            }

            foreach (BoxCollider2D item in abajo)
            {
                item.isTrigger = abb;
            }
        }
    }
}
