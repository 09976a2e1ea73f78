/*
 * When the player touches a star, this plays a sound, logs an analytics hit, saves the star under
 * its object name, unlocks achievements and destroys the star.
 */
using UnityEngine;

public class Star : MonoBehaviour
{
    void OnTriggerEnter2D (Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Audio.PlaySFX("Star");
            AnalyticsManager.EventHit("Estrela coletada", "UpUp");
            StorageSystem.SaveStar(gameObject.name);

            UpUpSocial.Unlock(Achiev.SecretStar);

            if (StorageSystem.HasAllStars())
            {
                UpUpSocial.Unlock(Achiev.FullConstellation);
            }

            Destroy(gameObject);
        }
    }
}
