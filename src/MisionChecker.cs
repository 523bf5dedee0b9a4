/*
 * Drives the tutorial text: each frame Update records progress in ck and checker sends the
 * matching mission line to menuManager. ck[0] means the player has moved, ck[1] that the edit menu
 * was opened after moving, and ck[2] that a plant was placed after that; all three stay true once
 * set. ck[3] is cleared every frame and marks that a step condition held this frame, so the
 * mission text is refreshed only while the player moves or has the edit menu open.
 */
using System.Collections.Generic;
using UnityEngine;

public class MisionChecker : MonoBehaviour
{
    //el GameManager(mirar GameManager)
    public GameManager manager;
    
    //donde estan los valores bool que se mueven con el codigo
    public bool[] ck = new bool[4];

    //el bool especial para la missionPlant
    bool plantaHecha;

    //donde estan todas las misiones
    public List<string> misiones = new List<string>() { "Move yourselve with ASDW.", "Put a flowerpot", "Plant any plant in the list.", "All tutorial missions completed!", "" };

    //donde estan los scripts del jugador, la GUi del menu de edicion y la GUI del menu de interaccion
    public Jugador py;
    public MenuManager menuManager;
    public MenuEdicion menuplantas;
    public MenuPlantasInteraccion menuInteraccion;
    
    // donde se pillan las cosas del game manager
    void Awake()
    {
        manager = FindAnyObjectByType<GameManager>();
        plantaHecha = false;
    }
    //el cambios de booleanos, el checker pero mas chulo
    void Update()
    {
        ck[3] = false;
        if(py.speedx!=0 || py.speedy!=0)
        {
            ck[0] = true;
            ck[3] = true;
        }
        if(ck[0]==true && menuplantas.menuActive == true)
        {
            ck[1] = true;
            ck[3] = true;
        }

        // The flag plantaHecha lets the planting step fire only once; after that checker takes its
        // final branch.
        if(ck[1]==true && (menuInteraccion.firstplant == true && plantaHecha==false))
        {
            ck[2] = true;
            ck[3] = true;
            plantaHecha = true;
        }

        checker();
    }

    //comprobador
    void checker()
    {   //mientras que lo ultimo no este en true
        if (ck[2] == false && ck[3] == true)
        {
            if (ck[1] == false && ck[3] == true)
            {
                //si primero se mueve continua
                if (ck[0] == false && ck[3] == true)
                {
                    menuManager.misions(misiones[0]);
                    return;
                }
                menuManager.misions(misiones[1]);
                return;
            }
            menuManager.misions(misiones[2]);
        }
        //si se a acabado activa la variable para eliminar misiones
        else if(misiones[3] != "" && plantaHecha == true)
        {
            // After planting, this repeats every frame and turns missions off through GameManager.
            menuManager.misions(misiones[3]);
            manager.misionesActivacion(false);
        }
    }


}
