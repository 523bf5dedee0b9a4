/*
 * Sets how a Macetas object looks. cargarSkin picks its sprite from one of two arrays by the
 * plantada flag, and cargarPlantaCrecida deactivates every typesPlants entry before activating
 * one. HidePlant disables every SpriteRenderer beneath them.
 */
using UnityEngine;

public class SkinPlanta : MonoBehaviour
{
    public Sprite[] spritesPlantas;
    public Sprite[] spritesMacetaPlantada;
    public Sprite[] spritesMacetaSinPlanta;
    public GameObject[] typesPlants;
    public Macetas Maceta;
    public void cargarSkin(int plantada, int seca)
    {
        // plantada values other than 0 or 1 leave the current sprite in place.
        if (plantada == 0)
        {
            Maceta.GetComponent<SpriteRenderer>().sprite = spritesMacetaSinPlanta[seca];
        }else if (plantada == 1)
        {
            Maceta.GetComponent<SpriteRenderer>().sprite = spritesMacetaPlantada[seca];
        }
    }
    public void cargarPlantaCrecida(int type)
    {
        foreach (var planta in typesPlants)
        {
            planta.SetActive(false);
        }
        if (type < 9)
            typesPlants[type].SetActive(true);
    }
    public void HidePlant()
    {
        foreach (var planta in typesPlants)
        {
            foreach (var sr in planta.GetComponentsInChildren<SpriteRenderer>())
            {
                sr.enabled = false;
            }
        }
    }
}
