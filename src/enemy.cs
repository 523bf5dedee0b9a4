/*
 * Melee enemy that casts rays left and right on the Personaje layer. When the player is seen, it
 * flips its x scale to face them and runs a three-second attack that enables its child hitbox and
 * animation. Health starts at 40, and TakeDamage lowers it. At zero or below it drops a seed
 * prefab of type 4 and destroys itself.
 */
using JetBrains.Annotations;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float LineaVision = 10f;
    /// <summary>
    /// These are the base scale values; only x is negated to face left.
    /// </summary>
    public float x = 1.788575f, y = 3.5605936f, z = 1.45f;
    public LayerMask Personaje;
    public  Animator Animator;
    Rigidbody2D rb;
    public PlayerplatformLvl  ply;
    public AtackOfEnemy at;
    public bool atackactive;
    public int vida; 
    public GameObject SemillaPrefab;
   
    public AudioClip BitSound;
   
    

    



    // Start is called before the first frame update
    void Start()
    {
        vida = 40;

        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1f);
        // rb and at are assigned only after the one-second wait, and Update's attack and drop
        // paths depend on them.
        rb = GetComponent<Rigidbody2D>();
        ply = FindAnyObjectByType<PlayerplatformLvl>();
        at = GetComponentInChildren<AtackOfEnemy>();
        // This overrides the hitbox's own Awake lookup with the player found here.
        at.ply = ply;
    }
   

    // Update is called once per frame
    void Update()
    {
        RaycastHit2D hitDerecha = Physics2D.Raycast(transform.position, Vector2.right, LineaVision, Personaje);
        RaycastHit2D hitIzquierda = Physics2D.Raycast(transform.position, Vector2.left, LineaVision, Personaje);

        // Attack sets atackactive before its first yield, so when both rays hit in one frame the
        // right-hand attack starts and the left check then fails.
        if (hitDerecha && atackactive == false)
        {
            transform.localScale = new Vector3(x, y, z);
            StartCoroutine(Attack());
        }
        if (hitIzquierda && atackactive == false)
        {
            transform.localScale = new Vector3(-x, y, z);
            StartCoroutine(Attack());
        }
        // Using <= means an overkill hit also triggers the drop, and the seed is credited as type
        // 4 when picked up.
        if (vida <= 0)
        {
            GameObject semilla =Instantiate(SemillaPrefab, rb.transform.position, Quaternion.identity);
            DeteccionObjetos2DPlataformero det = semilla.GetComponent<DeteccionObjetos2DPlataformero>();
            det.type = 4;
            Destroy(this.gameObject);

        }
            

    }

    IEnumerator Attack()
    {
        ControladorSondios.instance.EjecutarSonido(BitSound);
        Animator.SetBool("Atackin", true);
        atackactive = true;
        // Enabling the child turns the hitbox on for the three-second window. Disabling it
        // afterwards fires AtackOfEnemy's OnDisable, which resets that script's state.
        at.gameObject.SetActive(atackactive);
        yield return new WaitForSeconds(3);
        atackactive = false;
        at.gameObject.SetActive(atackactive);
        Animator.SetBool("Atackin", false);
    }

    public void TakeDamage(int daño)
    {
        Debug.Log("se daño recibido");
        vida -= daño;
    }

    

    /// <summary>
    /// In the editor this draws the two ray lengths used for sight.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, transform.position + Vector3.right * LineaVision);
        Gizmos.DrawLine(transform.position, transform.position + Vector3.left * LineaVision);
    }
}
