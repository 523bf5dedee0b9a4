/*
 * Each frame casts four short rays from the character: right, left, up, then down. The first
 * collider carrying a DetectableObject2D becomes the current object, the prompt menuUI is shown,
 * and that object's OnDetected runs. If no ray finds one, the prompt is hidden.
 */
using TMPro;
using UnityEngine;

public class InteraccionPersonaje : MonoBehaviour
{
    public GameObject menuUI;
    public float rayDistance = 0.6f;
    public Color rayColor = Color.red;
    private DetectableObject2D objetoDetectado;

    void Update()
    {
        // The order sets priority: if objects lie on both sides, the one to the right wins.
        Vector2[] direcciones = new Vector2[] { Vector2.right, Vector2.left, Vector2.up, Vector2.down };
        bool detectado = false;

        foreach (var dir in direcciones)
        {
            Debug.DrawRay(transform.position, dir * rayDistance, rayColor);
            RaycastHit2D hit = Physics2D.Raycast(transform.position, dir, rayDistance);

            if (hit.collider != null)
            {
                DetectableObject2D obj = hit.collider.GetComponent<DetectableObject2D>();
                if (obj != null)
                {
                    objetoDetectado = obj;
                    detectado = true;
                    menuUI.SetActive(true);
                    break; // salimos del foreach
                }
            }
        }
        if (!detectado)
        {
            objetoDetectado = null;
            menuUI.SetActive(false);
        }

        if (objetoDetectado != null)
        {
            // Runs on every frame the object stays in range, so subclasses read key presses inside
            // OnDetected.
            objetoDetectado.OnDetected();
        }
    }
}
