using UnityEngine;

public class healthScript : MonoBehaviour {


	void Start () {

	}

	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.name == "player tank") {		//player picked it up
			// Heals by 0.25 to 0.75 damage, clamped so damage never goes below 0.
			playercontroller.damage = Mathf.Max(playercontroller.damage - (Random.Range(0.25f, 0.75f)), 0);
			GetComponent<AudioSource>().Play();
			Destroy(gameObject, 0.4f);
		}
		//also enemies can grab health pick ups and steal them.
		if (collision.gameObject.tag == "enemy") {		//enemy has it, so destroy quickly
			// An enemy touching it removes it without healing anyone.
			Destroy(gameObject, 0.2f);
		}
	}
}
