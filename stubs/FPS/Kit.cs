// Stand-in for the first-person kit the game was built on (not in the repository, served by no registry):
// only what the game calls of CharacterDamage, FPSPlayer, WeaponBehavior and PlayerWeapons, and what it
// needs of them. No AI, weapons or movement: damage comes as the kit's weapons send it (ApplyDamage).
using UnityEngine;

public class CharacterDamage : MonoBehaviour {
	public float hitPoints = 100;

	// at the first fall to 0 the level on "MC" counts the kill and the zombie goes
	public void ApplyDamage (float damage) {
		if (hitPoints <= 0) {
			return;
		}
		hitPoints -= damage;
		if (hitPoints <= 0) {
			GameObject.FindGameObjectWithTag ("MC").SendMessage ("RemainingZombiesCounting");
			Destroy (gameObject);
		}
	}
}

public class FPSPlayer : MonoBehaviour {
	public float hitPoints = 100;
	public float maximumHitPoints = 100;

	public void ApplyDamage (float damage) {
		if (hitPoints <= 0) {
			return;
		}
		hitPoints -= damage;
		if (hitPoints <= 0) {
			GameObject.FindGameObjectWithTag ("GC").SendMessage ("ShowGameLoseDialogue");
		}
	}

	public void reviveFullHealth () {
		hitPoints = maximumHitPoints;
	}
}

public class WeaponBehavior : MonoBehaviour {
	public static bool autoFire;
}

public class PlayerWeapons : MonoBehaviour {
	public static int currentSelectedWeapon;
}
