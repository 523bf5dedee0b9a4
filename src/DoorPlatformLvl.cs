/*
 * Level-exit door. While the player touches it, it shows the E prompt. Pressing E stores the
 * player's plant array in GameManager and loads scene index 3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DoorPlatformLvl : MonoBehaviour
{
    public GameManager gm;
    private PlayerplatformLvl player;
    public GameObject LetraE;

    private void Awake()
    {
        gm = FindAnyObjectByType<GameManager>();
        // The player comes from a scene-wide lookup in Awake, not from the colliding object.
        player = FindAnyObjectByType<PlayerplatformLvl>();
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.collider.CompareTag("Player"))
        {
            LetraE.SetActive(true);
            if (Input.GetKeyDown(KeyCode.E))
            {
                // This copy has to happen before LoadScene, so that the GameManager, which
                // survives scene loads, carries the plants into the next scene.
                gm.plas = player.plantas;
                SceneManager.LoadScene(3);
            }
        }
        else
        {
            LetraE.SetActive(false);
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        LetraE.SetActive(false);
    }
}
