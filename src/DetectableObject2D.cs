/*
 * Base for interactable objects; OnDetected does nothing unless overridden.
 */
using UnityEngine;

public class DetectableObject2D : MonoBehaviour
{
    private SpriteRenderer sr;

    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    public virtual void OnDetected()
    {
    }
}
