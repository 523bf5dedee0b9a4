/*
 * Runs an appearance picker in which each choice stores an index, swaps the matching preview Image
 * sprite and forwards the value to the GameManager. pasaralJuego loads scene build index 2. Start
 * registers this object with the GameManager and sizes the eye and skin sliders from their sprite
 * arrays. Update re-applies every stored choice and the input field text each frame, so the
 * preview and the GameManager always follow the fields.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class MenuPersonalizacion : MonoBehaviour
{
    [SerializeField]
    public GameManager gameManager;
    public Slider eyes;
    public Slider skin;
    public Slider hairColor;
    public int tipopelo, colorpelo, ojos, ropa, piel;
    public bool pestañas;
    public TMP_InputField inputField;

    public Image impiel,imojos,imropa;
    public Image impelolargo, impelomedio, impelocorto;
    public Image impestañas;
    public Sprite[] sppiel;
    public Sprite[] spojos;
    public Sprite[] spropa;
    public Sprite[] sppelolargo;
    public Sprite[] sppelomedio;
    public Sprite[] sppelocorto;

    void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
        gameManager.personalizacion = this;
        eyes.minValue = 0;
        // A range of 0 to Length-1 keeps every slider value a valid index; the int cast truncates,
        // so 2.7 selects sprite 2.
        eyes.maxValue = spojos.Length-1;
        eyes.value = 0;
        eyes.onValueChanged.AddListener(getojos);

        skin.minValue = 0;
        skin.maxValue = sppiel.Length-1;
        skin.value = 0;
        skin.onValueChanged.AddListener(getpiel);

        hairColor.minValue = 0;
        // Fixed at 3 rather than taken from an array; UpdateHairSprite skips any colour the chosen
        // style has no sprite for.
        hairColor.maxValue = 3;
        hairColor.value = 0;
        hairColor.onValueChanged.AddListener(pelocolor);
    }

    void Update()
    {
        GuardarNombre();
        ropaskin(ropa);
        peloskin(tipopelo);
        getojos(ojos);
        getpiel(piel);
        pelocolor(colorpelo);
        gettipopelo(tipopelo);
        rop(ropa);
        lashes(pestañas);
    }

    public void pasaralJuego()
    {
        SceneManager.LoadScene(2);
    }

    public void GuardarNombre()
    {

        string nombre = inputField.text;
        Debug.Log("Nombre ingresado: " + nombre);
        // Uses the static GameManager.instance, not the gameManager field found in Start, and runs
        // every frame through Update.
        GameManager.instance.setNombre(nombre);
    }

    /// <summary>
    /// Public int setters for clothing and hair style. The clothing value must index spropa, while
    /// hair values are range-checked in UpdateHairSprite.
    /// </summary>
    public void ropaskin(int valor)
    {
        ropa = valor;
        rop(valor);
    }


    public void peloskin(int valor)
    {
        tipopelo = valor;
        gettipopelo(valor);
    }

    void getojos(float valor)
    {
        ojos = (int)valor;
        imojos.sprite = spojos[ojos];
        gameManager.getojos(ojos);
    }
    void getpiel(float valor)
    {
        piel = (int)valor;
        impiel.sprite = sppiel[piel];
        gameManager.getpiel(piel);
    }

    void pelocolor(float valor)
    {
        colorpelo = (int)valor;
        UpdateHairSprite();
        gameManager.pelo(colorpelo);
    }

    void gettipopelo(int valor)
    {
        tipopelo = valor;
        UpdateHairSprite();
        gameManager.gettipopelo(tipopelo);
    }

    void UpdateHairSprite()
    {
        // All three are hidden first so that at most one style shows; with three long-hair
        // sprites, tipopelo 0 and colorpelo 3 leaves none visible.
        impelolargo.gameObject.SetActive(false);
        impelomedio.gameObject.SetActive(false);
        impelocorto.gameObject.SetActive(false);
        if (tipopelo == 0 && colorpelo < sppelolargo.Length)
        {
            impelolargo.gameObject.SetActive(true);
            impelolargo.sprite = sppelolargo[colorpelo];
        }
        else if (tipopelo == 1 && colorpelo < sppelomedio.Length)
        {
            impelomedio.gameObject.SetActive(true);
            impelomedio.sprite = sppelomedio[colorpelo];
        }
        else if (tipopelo == 2 && colorpelo < sppelocorto.Length)
        {
            impelocorto.gameObject.SetActive(true);
            impelocorto.sprite = sppelocorto[colorpelo];
        }
    }
    void lashes(bool valor)
    {
        pestañas = valor;
        impestañas.gameObject.SetActive(pestañas);
        gameManager.getlashes(valor);
    }
    

    public void rop(float valor)
    {
        ropa = (int)valor;
        imropa.sprite = spropa[ropa];
        gameManager.getropa(ropa);
    }
}
