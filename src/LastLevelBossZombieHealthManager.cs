/*
 * Drives the boss health bar: Start records the CharacterDamage hit points as full health and
 * finds the BZH-tagged image, then every frame the fill is set to current over full, so 250 of
 * 1000 gives 0.25.
 */
using UnityEngine;

using UnityEngine.UI;
public class LastLevelBossZombieHealthManager : MonoBehaviour {
	private float totalHealth;
	private float hitPoints;
	private Image bossZombieHealthBar;

	// Use this for initialization
	void Start () {
		totalHealth = this.gameObject.GetComponent<CharacterDamage> ().hitPoints;
		bossZombieHealthBar = GameObject.FindGameObjectWithTag ("BZH").gameObject.GetComponent<Image> ();
	
	}

	void calculatingRemainingHealth(){
		hitPoints = this.gameObject.GetComponent<CharacterDamage> ().hitPoints;
		bossZombieHealthBar.fillAmount = hitPoints / totalHealth;
    }
	
	// Update is called once per frame
	void Update () {
		calculatingRemainingHealth ();
	}
}
