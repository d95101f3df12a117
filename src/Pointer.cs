/*
 * Each physics step casts a ray up to 100 units along this object's forward axis. From the hit and
 * the selected weapon it sets the shared WeaponBehavior.autoFire flag and tints the gunAimImage
 * crosshair. A hit on a Flesh-tagged object on layer 13 turns the crosshair red, and any other hit
 * or a miss clears autoFire and whitens it. Hits whose root is named GoodWolf change nothing.
 * Weapon flags are refreshed after the raycast, so each decision uses the previous step's weapon.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pointer : MonoBehaviour {

	bool ref_colorBool=true;
	bool weaponIsGun;
	bool weaponIsGrenade;
	public GameObject gunAimImage;
	public static bool autocheck;

	void Start () {
	
	}

	void FixedUpdate () {
		if (ref_colorBool) {
			RaycastHit Hit;
			Vector3 Dir = transform.TransformDirection (Vector3.forward);
			// if you hit something
			if (Physics.Raycast (transform.position, Dir, out Hit, 100f)) {
				// draw a line form your weapon to wherever you hit
				Debug.DrawLine (transform.position, Hit.point, Color.red);
				if(Hit.collider.gameObject.transform.root.gameObject.name!="GoodWolf"){
					// if it's flesh
					if (Hit.collider.gameObject.tag == "Flesh" && Hit.collider.gameObject.layer == 13) {
						// While autocheck is set, autoFire keeps its old value. Otherwise guns
						// fire at any range and grenades never do. Anything else fires only within
						// 1.5 units, e.g. a hit at 1.2 fires and one at 2.0 does not.
						if (autocheck==false) {
							if (weaponIsGun) {
								WeaponBehavior.autoFire = true;
							} else if (weaponIsGrenade) {
								WeaponBehavior.autoFire = false;
							} else if (Hit.distance < 1.5f) {
								WeaponBehavior.autoFire = true;
							} else {
								WeaponBehavior.autoFire = false;
							}
						}
						gunAimImage.GetComponent<Image> ().color = Color.red;


					} else {
						// color white
						WeaponBehavior.autoFire = false;
						gunAimImage.GetComponent<Image> ().color = Color.white;

					}
				}
			} else {
				// else don't hit anything
				WeaponBehavior.autoFire = false;
				gunAimImage.GetComponent<Image> ().color = Color.white;

			}	
			// Weapons 2 to 8 count as guns and show the crosshair. Weapon 10 counts as a grenade
			// and leaves the crosshair as it was; any other number hides it.
			if (PlayerWeapons.currentSelectedWeapon == 2 || PlayerWeapons.currentSelectedWeapon == 3 || PlayerWeapons.currentSelectedWeapon == 4 || PlayerWeapons.currentSelectedWeapon == 5 || PlayerWeapons.currentSelectedWeapon == 6 || PlayerWeapons.currentSelectedWeapon == 7 || PlayerWeapons.currentSelectedWeapon == 8) {
				gunAimImage.GetComponent<Image> ().enabled = true;
				weaponIsGun = true;
				weaponIsGrenade = false;
			} else if (PlayerWeapons.currentSelectedWeapon == 10) {
				weaponIsGrenade = true;
				weaponIsGun = false;
			} else {
				gunAimImage.GetComponent<Image> ().enabled = false;
				weaponIsGun = false;
				weaponIsGrenade = false;
			}
		}
		
	}
}
