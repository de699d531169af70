using UnityEngine;
using System.Collections;

public class mineScript : MonoBehaviour {

	public GameObject explosion;


	void Start () {
	
	}


	/// <summary>
	/// Mines handle two cases: tagged targets are thrown and destroyed a second later; the player
	/// is pushed up and damaged.
	/// </summary>
	void OnTriggerEnter(Collider other) {

		if (other.gameObject.tag == "target") {							//we hit target with mine
			
			Destroy(Instantiate(explosion, transform.position, Quaternion.identity), 1);       //blow up mine
			
			// Lighter push of 50 to 59 for targets; the player gets 250 to 349.
			other.GetComponent<Rigidbody>().AddForceAtPosition(transform.up * Random.Range(50,60), transform.position);		//and target
			
			StartCoroutine(blowUpTarget(other.gameObject));								//and target
			
			// Mine hidden and its collider off instead of destroyed, so the coroutine can still
			// run; blowUpTarget destroys it.
			gameObject.GetComponent<Renderer>().enabled = false;
			
			gameObject.GetComponent<Collider>().enabled = false;
		}
		
		if (other.gameObject.name == "player tank") {		//you hit it
			
			Destroy(Instantiate(explosion, transform.position, Quaternion.identity), 1);       //blow up mine
			
			other.GetComponent<Rigidbody>().AddForceAtPosition(transform.up * Random.Range(250,350), transform.position);		//and this bumps plaay down

			// Damage is added through addDamage rather than directly to damage.
			playercontroller.addDamage += 1.1f;
			
			Destroy(gameObject);
		}

	}

	/// <summary>
	/// After 1 s, explodes at the target's position then removes the target, unless a rocket got it
	/// first, and the mine.
	/// </summary>
	IEnumerator blowUpTarget(GameObject go) {
		
		yield return new WaitForSeconds(1);
		if (go != null) {
			Destroy(Instantiate(explosion, go.transform.position, Quaternion.identity), 1);
			Destroy(go);
		}
		Destroy(gameObject);
	}

}
