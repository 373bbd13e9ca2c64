/*
 * Turns trigger hits on the player into effects by comparing the other collider's tag. The scanner
 * calls the matching Player method and tells the hit object to remove itself.
 */
using UnityEngine;

public class PlayerHitScanner : MonoBehaviour {
	
	public Player player;
	
	void OnTriggerEnter (Collider collider) {
		// The Enemy or PowerUp component is fetched from the collider's parent, so the tagged
		// trigger must be a child of the object that carries it.
		if(collider.gameObject.tag == "Enemy") {
			((Enemy)collider.transform.parent.GetComponent("Enemy")).CallDestroy();
			player.ApplyDamage();
		} else if (collider.gameObject.tag == "Coin") {
			player.AddCoin();
			((PowerUp)collider.transform.parent.GetComponent("PowerUp")).CallDestroy();
		} else if (collider.gameObject.tag == "Sack") {
			player.AddSack();
			((PowerUp)collider.transform.parent.GetComponent("PowerUp")).CallDestroy();
		} else if (collider.gameObject.tag == "Clock") {
			player.AddClock();
			((PowerUp)collider.transform.parent.GetComponent("PowerUp")).CallDestroy();
	    } else if (collider.gameObject.tag == "Gem1") {
			// Gem1 gives 20 and Gem2 gives 30 before any doubling, and inv gives 10 seconds of
			// invisibility.
			player.AddGems(20);
			((PowerUp)collider.transform.parent.GetComponent("PowerUp")).CallDestroy();
		} else if (collider.gameObject.tag == "Gem2") {
			player.AddGems(30);
			((PowerUp)collider.transform.parent.GetComponent("PowerUp")).CallDestroy();
		} else if (collider.gameObject.tag == "inv") {
			player.AddInvisibility(10);
			((PowerUp)collider.transform.parent.GetComponent("PowerUp")).CallDestroy();
		}
	}
	
}
