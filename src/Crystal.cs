/*
 * Crystal pickup: each frame it moves toward the character when closer than the character's magnet
 * value, and on touching the Player it adds to the crystal counts, updates stored records and
 * achievements, then destroys itself.
 */
using UnityEngine;

public class Crystal : MonoBehaviour
{
	
	void Update () {
		
		if (!CharacterScript.Instance)
			return;
		
		Vector3 charPos = CharacterScript.Instance.transform.position;
		
		// The magnet value works as a pull radius, so at 0 no crystal moves. A pulled crystal
		// moves 0.12 units per frame.
		if (Vector3.Distance(transform.position, charPos) < CharacterScript.Instance.magnet)
			transform.position += (charPos - transform.position).normalized * 0.12f;
	}
	
	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject.tag == "Player")
		{
			AnalyticsManager.EventHit("Cristal coletado", "UpUp");
			
			Audio.PlaySFX("Crystal");
			
			CharacterScript.Instance.crystals ++;
			CharacterScript.Instance.crystalsInThisRun ++;
			
			// The stored per-run record is incremented only while this run's count exceeds it.
			if (StorageSystem.GetOption(StorageSystem.Key.recordCrystalsInOneTry) < CharacterScript.Instance.crystalsInThisRun)
			{
				int n = StorageSystem.Increment(StorageSystem.Key.recordCrystalsInOneTry);
				
				UpUpSocial.Increment("ACHIEVEMENT_ID_1");
				UpUpSocial.Increment("ACHIEVEMENT_ID_2");
				UpUpSocial.Increment("ACHIEVEMENT_ID_3");
				
				if (n >= 10)
					UpUpSocial.Reveal("ACHIEVEMENT_ID_2");
				if (n >= 20)
					UpUpSocial.Reveal("ACHIEVEMENT_ID_3");
			}
			
			int t = StorageSystem.Increment(StorageSystem.Key.totalCrystals);
			
			UpUpSocial.Increment("ACHIEVEMENT_ID_4");
			UpUpSocial.Increment("ACHIEVEMENT_ID_5");
			UpUpSocial.Increment("ACHIEVEMENT_ID_6");
			
			if (t >= 100)
				UpUpSocial.Reveal("ACHIEVEMENT_ID_5");
			if (t >= 500)
				UpUpSocial.Reveal("ACHIEVEMENT_ID_6");
			
			Destroy(gameObject);
		}
	}
	
}
