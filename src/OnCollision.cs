/*
 * Destroys this object when a trigger touches anything tagged Gift or Player; a Player contact
 * also loads "Prototype-Scene".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OnCollision : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Gift"))
        {
            Destroy(gameObject);
        }

        if (other.gameObject.CompareTag("Player"))
        {
            Destroy(gameObject);
            SceneManager.LoadScene("Prototype-Scene");
        }
    }
}
