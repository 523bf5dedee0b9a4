/*
 * Dresses and poses the character from six appearance values. Start copies them from the
 * GameManager and registers this object there, so loading code can push new values with getdatos
 * followed by cargarSkin. cargarSkin sets each part's sprite and shows at most one hair object.
 * Each frame, Update reads the Jugador's speedx and speedy to pick a facing, and
 * aplicarTransformacionesMovimiento moves and scales the parts for it, hiding eyes and lashes when
 * facing up.
 */
using UnityEngine;

public class Skinchanger : MonoBehaviour
{
    public Sprite[] sppiel;
    public Sprite[] spojos;
    public Sprite[] spropa;
    public Sprite[] sppelolargo;
    public Sprite[] sppelomedio;
    public Sprite[] sppelocorto;

    public Jugador player;

    public GameObject impiel, imojos,imropa;
    public GameObject impelolargo, impelomedio, impelocorto;
    public GameObject impestañas;

    public GameManager manager;
    public int tipopelo,colorpelo,ojos,ropa,piel;
    public bool pestañas;
    /// <summary>
    /// Mirror of the player's speed, refreshed at the start of each Update.
    /// </summary>
    public float speedx, speedy;

    void Start()
    {
        manager = FindObjectOfType<GameManager>();
        // Registering here lets CargarDatos reach this object through GameManager.skinchanger.
        manager.skinchanger = this;
        // The values the GameManager holds when this Start runs are what the character first
        // wears; later changes arrive through getdatos and cargarSkin.
        tipopelo = manager.tipopelo;
        colorpelo = manager.colorpelo;
        ojos = manager.ojos;
        ropa = manager.ropa;
        piel = manager.piel;
        pestañas = manager.pestañas;
        cargarSkin();
    } 

    // Update is called once per frame
    void Update()
    {
        speedx = player.speedx;
        speedy = player.speedy;
        // Horizontal wins ties. At speed (3, 3) the 0.0001 margin picks the horizontal branch. At
        // rest (0, 0) it also goes horizontal, where neither threshold is passed, so the character
        // faces down.
        if (Mathf.Abs(speedx) + 0.0001 > Mathf.Abs(speedy))
        {
            // Speeds within 0.01 of zero count as stopped, so a speed of 0.005 does not turn the
            // character.
            if (speedx > 0.01f)
                aplicarTransformacionesMovimiento("derecha");
            else if (speedx < -0.01f)
                aplicarTransformacionesMovimiento("izquierda");
            else
                aplicarTransformacionesMovimiento("abajo");
        }
        else
        {
            // Moving down and standing still both face down.
            if (speedy > 0.01f)
                aplicarTransformacionesMovimiento("arriba");
            else if (speedy < -0.01f)
                aplicarTransformacionesMovimiento("abajo");
            else
                aplicarTransformacionesMovimiento("abajo");
        }

    }
    /// <summary>
    /// Only the three direction strings below change anything. Left and right share identical
    /// offsets, and only the hair object matching tipopelo is moved.
    /// </summary>
    private void aplicarTransformacionesMovimiento(string direccion)
    {
        if (direccion == "derecha" || direccion == "izquierda")
        {
            imojos.SetActive(true);
            // Eyes are always shown for side and down views, and lashes only when pestañas is set.
            impestañas.SetActive(pestañas);
            // Cuerpo
            impiel.transform.localPosition = new Vector3(-0.019f, 0.026f, 0f);
            impiel.transform.localScale = new Vector3(0.19000001f, 0.16048239f, 0.18879174f);
            //Ojos
            imojos.transform.localPosition = new Vector3(0.056f, 0.094f, -0.16f);
            imojos.transform.localScale = new Vector3(0.19f, 0.12253332f, 0.9262180f);
            
            //Ropa
            imropa.transform.localPosition = new Vector3(0.003f, -0.162f, -0.07f);
            imropa.transform.localScale = new Vector3(0.19f, 0.15249476f, 0.122528106f);
            //Pelo
            if (tipopelo == 0)
            {
                impelolargo.transform.localPosition = new Vector3(-0.037f, 0.033f, -0.23f);
                impelolargo.transform.localScale = new Vector3(0.17f, 0.15106909f, 0.13164118f);
            }
            else if (tipopelo == 1)
            {
                impelomedio.transform.localPosition = new Vector3(-0.041f, 0.124f, -0.65999997f);
                impelomedio.transform.localScale = new Vector3(0.17f, 0.15279005f, 0.08208271f);
            }
            else if (tipopelo == 2)
            {
                impelocorto.transform.localPosition = new Vector3(0.003f, 0.100f, -0.60f);
                impelocorto.transform.localScale = new Vector3(0.19f, 0.15716760f, 0.10223425f);
            }

            //Pestañas
            impestañas.transform.localPosition = new Vector3(0.064f, 0.13f, -0.08f);
            impestañas.transform.localScale = new Vector3(0.19f, 0.16769159f, 0.6349667f);
        }
        else if (direccion == "arriba")
        {
            // Facing up hides eyes and lashes without moving them; the side and down branches show
            // and reposition them again.
            imojos.SetActive(false);
            impestañas.SetActive(false);

            //Cuerpo
            impiel.transform.localPosition = new Vector3(-0.019f, 0.026f, 0f);
            impiel.transform.localScale = new Vector3(0.19000001f, 0.16048239f, 0.18879174f);

            //Ropa
            imropa.transform.localPosition = new Vector3(-0.019f, -0.162f, -0.07f);
            imropa.transform.localScale = new Vector3(0.19f, 0.15249476f, 0.122528106f);
            //Pelo
            if (tipopelo == 0)
            {
                impelolargo.transform.localPosition = new Vector3(-0.019f, 0.115f, -0.23f);
                impelolargo.transform.localScale = new Vector3(0.17f, 0.15106909f, 0.13164118f);
                Debug.Log("Pelo cambio");
            }
            else if (tipopelo == 1)
            {
                impelomedio.transform.localPosition = new Vector3(-0.013f, 0.1334f, -0.65999997f);
                impelomedio.transform.localScale = new Vector3(0.17f, 0.15279005f, 0.08208271f);
            }
            else if (tipopelo == 2)
            {
                impelocorto.transform.localPosition = new Vector3(-0.043f, 0.106000006f, -0.60f);
                impelocorto.transform.localScale = new Vector3(0.19f, 0.15716760f, 0.10223425f);
            }

            
        }
        else if (direccion == "abajo")
        {
            imojos.SetActive(true);
            impestañas.SetActive(pestañas);

            // Cuerpo
            impiel.transform.localPosition = new Vector3(-0.019f, 0.026f, 0f);
            impiel.transform.localScale = new Vector3(0.19000001f, 0.16048239f, 0.18879174f);
            //Ojos
            imojos.transform.localPosition = new Vector3(-0.0177f, 0.1111f, -0.16f);
            imojos.transform.localScale = new Vector3(0.19f, 0.12253332f, 0.9262180f);
            
            //Ropa
            imropa.transform.localPosition = new Vector3(-0.019f, -0.136f, -0.07f);
            imropa.transform.localScale = new Vector3(0.19935112f, 0.16000000f, 0.1285585f);
            //Pelo
            if (tipopelo == 0)
            {
                impelolargo.transform.localPosition = new Vector3(-0.036f, 0.064f, -0.71f);
                impelolargo.transform.localScale = new Vector3(0.17f, 0.15106909f, 0.13164118f);
            }
            else if (tipopelo == 1)
            {
                impelomedio.transform.localPosition = new Vector3(-0.045f, 0.158f, -0.62f);
                impelomedio.transform.localScale = new Vector3(0.17f, 0.15279005f, 0.08208271f);
            }
            else if (tipopelo == 2)
            {
                impelocorto.transform.localPosition = new Vector3(-0.028f, 0.204f, -0.56f);
                impelocorto.transform.localScale = new Vector3(0.19f, 0.15716760f, 0.10223425f);
            }

            //Pestañas
            impestañas.transform.localPosition = new Vector3(-0.0185f, 0.1398f, -0.08f);
            impestañas.transform.localScale = new Vector3(0.19f, 0.16769159f, 0.6349667f);
        }
    }

    /// <summary>
    /// Only stores the values; nothing on screen changes until cargarSkin runs.
    /// </summary>
    public void getdatos(int tipopelo, int colorpelo, int ojos, int ropa, int piel, bool pestañas)
    {
        this.tipopelo = tipopelo;
        this.colorpelo = colorpelo;
        this.ojos = ojos;
        this.ropa = ropa;
        this.piel = piel;
        this.pestañas = pestañas;
    }

    /// <summary>
    /// Skin, eye and clothing indices are used unchecked, so each must lie within its sprite array;
    /// hair is range-checked below.
    /// </summary>
    public void cargarSkin()
    {
        impiel.GetComponent<SpriteRenderer>().sprite = sppiel[piel];
        imojos.GetComponent<SpriteRenderer>().sprite = spojos[ojos];
        imropa.GetComponent<SpriteRenderer>().sprite = spropa[ropa];

        impelolargo.SetActive(false);
        impelomedio.SetActive(false);
        impelocorto.SetActive(false);
        // Only the matching hair object is activated: tipopelo 1 with colorpelo 2 shows
        // sppelomedio[2] if that array has at least three sprites.
        if (tipopelo == 0 && colorpelo < sppelolargo.Length)
        {
            impelolargo.SetActive(true);
            impelolargo.GetComponent<SpriteRenderer>().sprite = sppelolargo[colorpelo];
        }
        else if (tipopelo == 1 && colorpelo < sppelomedio.Length)
        {
            impelomedio.SetActive(true);
            impelomedio.GetComponent<SpriteRenderer>().sprite = sppelomedio[colorpelo];
        }
        else if (tipopelo == 2 && colorpelo < sppelocorto.Length)
        {
            impelocorto.SetActive(true);
            impelocorto.GetComponent<SpriteRenderer>().sprite = sppelocorto[colorpelo];
        }
        else
        {
            // Reached when tipopelo is outside 0 to 2 or colorpelo has no sprite for that style,
            // leaving all three hair objects hidden.
            Debug.Log("xd q calvo");
        }

        impestañas.SetActive(pestañas);

        // Applies the facing-down layout so newly loaded parts, including a newly chosen hair
        // object, are positioned before the next Update picks a facing.
        aplicarTransformacionesMovimiento("abajo");
    }


}
