/*
 * A top-down player moved through its Rigidbody2D. Each frame it reads the movement axes, flips
 * its facing from the horizontal sign, and feeds direction and speed to the layered body, clothes,
 * eyes, hair and lash animators. The look choices it sends come from the GameManager. On load it
 * shares its plant inventory array with the GameManager.
 */
using UnityEngine;
public class Jugador : MonoBehaviour
{
    public float speed = 5f;

    private Rigidbody2D rb;
    private Vector2 moveInput;
    /// <summary>
    /// The same array object as GameManager.plas once Awake has run, so changes through either
    /// reference are seen by both.
    /// </summary>
    public int[] plantas;
    public GameManager manager;
    public Animator skin;      // Este es el “cuerpo” o sprite base
    public Animator clothes;
    public Animator eyes;
    public Animator shorthair;
    public Animator midhair;
    public Animator longhair;
    public Animator lashes;
    public float speedx;
    public float speedy;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }
    /// <summary>
    /// Outside the platform level, an existing manager array is replaced by this player's array.
    /// Otherwise, including when the manager holds none, the player takes the manager's array.
    /// </summary>
    private void Awake()
    {
        manager = FindAnyObjectByType<GameManager>();
        if (manager != null)
        {
            if (manager.plas != null && !manager.plarformlvl)
            {
                manager.plas = plantas;
            }
            else
            {
                plantas = manager.plas;
            }
        }
    }
    void Update()
    {
        // Leer input
        moveInput.x = Input.GetAxis("Horizontal");
        moveInput.y = Input.GetAxis("Vertical");
        // Only the sign of speedx is used here, for facing; actual motion is applied in
        // FixedUpdate from moveInput.
        speedx = Input.GetAxis("Horizontal") * Time.deltaTime * speed;
        speedy = Input.GetAxis("Vertical") * Time.deltaTime * speed;
        // Zero input changes neither branch, so the character keeps its last facing.
        if(speedx< 0)
        {
            transform.localScale = new Vector3(-5, 5.41666651f, 0.833333313f);
        }
        if (speedx > 0)
        {
            transform.localScale = new Vector3(5, 5.41666651f, 0.833333313f);
        }

        // Enviar input a los animators
        skin.SetFloat("Horizontal", moveInput.x);
        skin.SetFloat("Vertical", moveInput.y);
        skin.SetFloat("Speed", moveInput.magnitude);
        skin.SetInteger("Type", manager.piel);
        clothes.SetFloat("Horizontal", moveInput.x);
        clothes.SetFloat("Vertical", moveInput.y);
        clothes.SetFloat("Speed", moveInput.magnitude);
        clothes.SetInteger("Type", manager.ropa);
        eyes.SetFloat("Horizontal", moveInput.x);
        eyes.SetFloat("Vertical", moveInput.y);
        eyes.SetFloat("Speed", moveInput.magnitude);
        eyes.SetInteger("Type", manager.ojos);
        // Only the hair animator chosen by tipopelo is fed: 0 long, 1 mid, 2 short. Any other
        // value feeds none.
        switch (manager.tipopelo)
        {
            case 0:
                longhair.SetFloat("Horizontal", moveInput.x);
                longhair.SetFloat("Vertical", moveInput.y);
                longhair.SetFloat("Speed", moveInput.magnitude);
                longhair.SetInteger("Type", manager.colorpelo);
                break;
            case 1:
                midhair.SetFloat("Horizontal", moveInput.x);
                midhair.SetFloat("Vertical", moveInput.y);
                midhair.SetFloat("Speed", moveInput.magnitude);
                midhair.SetInteger("Type", manager.colorpelo);
                break;
            case 2:
                shorthair.SetFloat("Horizontal", moveInput.x);
                shorthair.SetFloat("Vertical", moveInput.y);
                shorthair.SetFloat("Speed", moveInput.magnitude);
                shorthair.SetInteger("Type", manager.colorpelo);
                break;
        }
        // Lashes get motion only; no Type is sent.
        if(manager.pestañas)
        {
            lashes.SetFloat("Horizontal", moveInput.x);
            lashes.SetFloat("Vertical", moveInput.y);
            lashes.SetFloat("Speed", moveInput.magnitude);
        }
    }

    void FixedUpdate()
    {
        // Velocity is input times speed: full right input with speed 5 gives 5 units per second.
        rb.linearVelocity = moveInput * speed;
    }
}
