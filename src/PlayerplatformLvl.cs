/*
 * Side-view player for the platform levels. Horizontal motion moves the transform directly, while
 * jumps and knockback go through the Rigidbody2D. A short downward ray against groundLayer sets
 * the grounded state used for jumping and the jump animation. A click attacks with a ray in the
 * facing direction. At 0 health or less, scene 8 loads. The plant inventory is the GameManager's
 * array, updated through ObtinePlants.
 */
using UnityEngine;
public class PlayerplatformLvl : MonoBehaviour
{
    public float Retroceso;
    public LayerMask groundLayer;
    public LayerMask EnemyLayer;
    public float jumpForce = 5f;
    public float groundCheckRadius = 0.2f;
    public float AtackRadius;
    public float speed = 5f;
    private Rigidbody2D rb;
    /// <summary>
    /// Starts facing right, so an attack before any movement casts right.
    /// </summary>
    private bool right = true;
    private bool left;
    private bool isGrounded;
    public bool dañado;
    private Vector2 moveInput;
    public GameManager gm;
    public int[] plantas;
    public int vida;
    public Animator animator;
    public TMPro.TextMeshProUGUI vidatxt;
    public GameObject dañopantalla;
    public GameObject hacha;
    /// <summary>
    /// Health always starts at 100. Without a GameManager the method returns early and plantas
    /// keeps its inspector value.
    /// </summary>
    void Start()
    {
        vida = 100;
        rb = GetComponent<Rigidbody2D>();
        gm = FindAnyObjectByType<GameManager>();
        if (gm == null)
        {
            Debug.LogWarning("⚠️ GM no encontrado");
            return;
        }
        // Takes the manager's array reference, so additions in ObtinePlants change the manager's
        // inventory too.
        plantas = gm.plas;
    }
    /// <summary>
    /// left and right are always set as a pair in Update, so only one ray is cast. It hits only
    /// EnemyLayer and deals 10 damage to the first Enemy found.
    /// </summary>
    public void Atack()
    {
        if (left)
        {
            RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.left, AtackRadius, EnemyLayer);
            Debug.Log("se envio el rayo");
            if (hit.collider != null)
            {
                Debug.Log("golpeo algo");
                Enemy enemigo = hit.collider.GetComponent<Enemy>();
                if (enemigo != null)
                {
                    Debug.Log("se toco al enemigo");
                    enemigo.TakeDamage(10);
                }
            }
        }
        if (right)
        {
            RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.right, AtackRadius, EnemyLayer);
            Debug.Log("se envio el rayo");
            if (hit.collider != null)
            {
                Debug.Log("golpeo algo");
                Enemy enemigo = hit.collider.GetComponent<Enemy>();
                if (enemigo != null)
                {
                    Debug.Log("se toco al enemigo");
                    enemigo.TakeDamage(10);
                }
            }
        }
    }
    void Update()
    {
        vidatxt.text = vida.ToString("000");
        // Movimiento horizontal
        animator.SetBool("Damage", dañado);
        // Already a per-frame displacement: speed 5 at 60 frames per second moves about 0.083
        // units per frame at full input.
        float move = Input.GetAxis("Horizontal") * Time.deltaTime * speed;
        animator.SetFloat("Speed", Mathf.Abs(move));
        if (move< 0)
        {
            transform.localScale = new Vector3(-4f, 4, 2);
            left = true;
            right = false;
        }
        else if (move> 0)
        {
            transform.localScale = new Vector3(4f, 4, 2);
            left = false;
            right = true;
        }
        Vector3 currentPosition = transform.localPosition;
        transform.localPosition = new Vector3(move + currentPosition.x, currentPosition.y, currentPosition.z);

        // Verificar si está en el suelo con Raycast
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.down, groundCheckRadius, groundLayer);
        // Kept to spot the frame where the player goes from air to ground.
        bool wasGrounded = isGrounded;
        isGrounded = hit.collider != null;
        // Controla animaciones de salto y caída
        float verticalVelocity = rb.linearVelocity.y;

        if (!isGrounded)
        {
            // The ±0.1 dead zone leaves JumpState unchanged near the top of a jump.
            if (verticalVelocity > 0.1f)
            {
                animator.SetFloat("JumpState", 1); // saltando
            }
            else if (verticalVelocity < -0.1f)
            {
                animator.SetFloat("JumpState", -1); // cayendo
            }
        }
        else
        {
            // Only on the landing frame; JumpState goes back to 0 after 0.2 seconds.
            if (!wasGrounded)
            {
                StartCoroutine(ResetJumpState());
            }
        }
        // Saltar
        if (isGrounded && Input.GetKeyDown(KeyCode.W))
        {
            // An impulse, so the jump height comes from jumpForce and the body's mass, not from
            // how long W is held.
            rb.AddForce(new Vector2(0f, jumpForce), ForceMode2D.Impulse);
        }

        //atacar
        if (Input.GetMouseButtonDown(0) && Time.timeScale != 0f)
        {
            // Update keeps running while Time.timeScale is 0, so the time-scale check above stops
            // attacks during pause.
            StartCoroutine(Atacar());
            Atack();
            Debug.Log("ataque iniciado");
        }
        if (vida <= 0)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(8);
        }
    }
    System.Collections.IEnumerator ResetJumpState()
    {
        yield return new WaitForSeconds(0.2f);
        animator.SetFloat("JumpState", 0);
    }
    System.Collections.IEnumerator Atacar()
    {

        hacha.SetActive(true);
        animator.SetBool("Atack", true);
        yield return new WaitForSeconds(0.2f);
        animator.SetBool("Atack", false);
        hacha.SetActive(false);

    }
    /// <summary>
    /// Adds to the count for one plant type; type must be a valid index of plantas.
    /// </summary>
    public void ObtinePlants(int newPlants, int type)
    {
        plantas[type] += newPlants;
        gm.plas = plantas;
        Debug.Log("plantas nuevas guardadas");
    }
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, transform.position + Vector3.down * groundCheckRadius);
        Gizmos.DrawLine(transform.position, transform.position + Vector3.right * AtackRadius);
        Gizmos.DrawLine(transform.position, transform.position + Vector3.left * AtackRadius);
    }
    public void getdamage(int damage, Vector3 attackerPosition)
    {
        Debug.Log("atacado");
        vida -= damage;
        // The player is pushed away from the attacker: player x 3 and attacker x 1 give +1, a push
        // right and up by Retroceso. Equal x gives -1.
        float direction = transform.position.x - attackerPosition.x > 0 ? 1 : -1;
        StartCoroutine(pantalladaño());
        rb.AddForce(new Vector2(Retroceso*direction, Retroceso), ForceMode2D.Impulse);
    }
    /// <summary>
    /// Shows the damage overlay for one scaled second.
    /// </summary>
    System.Collections.IEnumerator pantalladaño()
    {
        dañopantalla.SetActive(true);
        yield return new WaitForSeconds(1f);
        dañopantalla.SetActive(false);
    }
}
