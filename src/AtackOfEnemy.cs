using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AtackOfEnemy : MonoBehaviour
{
    public PlayerplatformLvl ply;
    public float attackCooldown = 4f; // Tiempo entre ataques
    public int damage = 10;
    public bool canAttack = true;
    private Coroutine currentAttackCoroutine;
    public LayerMask Personaje;

    private void Awake()
    {
        ply = FindAnyObjectByType<PlayerplatformLvl>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!canAttack || currentAttackCoroutine != null)
        {

            return;
        }

        int layerMask = 1 << other.gameObject.layer;

        if ((layerMask & Personaje) != 0)
        {
            Debug.LogWarning("⚠️ Jugador entró en el área de ataque");
            currentAttackCoroutine = StartCoroutine(AttackCooldown());
        }
    }

    private IEnumerator AttackCooldown()
    {
        Debug.LogWarning("⏳ Corutina iniciada");

        canAttack = false;

        if (ply != null)
        {
            ply.getdamage(damage, transform.position);
            ply.dañado = true;
            Debug.LogWarning("💥 Daño aplicado, esperando " + attackCooldown + "s");
        }
        else
        {
            Debug.LogWarning("⚠️ Referencia a PlayerplatformLvl es nula");
            
        }

        yield return new WaitForSeconds(attackCooldown);

        // Verificamos de nuevo por si el player fue destruido durante la espera
        if (ply != null)
            ply.dañado = false;

        canAttack = true;
        currentAttackCoroutine = null;
        Debug.LogWarning("🔁 Ataque reiniciado");
    }

    // 👇 Restablece el estado si este objeto se desactiva
    private void OnDisable()
    {
        Debug.LogWarning("⚠️ AtackOfEnemy fue desactivado");

        // Si el player fue destruido, evitamos que lance un error
        if (ply != null)
            ply.dañado = false;

        canAttack = true;
        currentAttackCoroutine = null;
    }

    // Opcional, por si se destruye directamente
    private void OnDestroy()
    {
        Debug.LogWarning("❌ AtackOfEnemy fue destruido");
    }
}
