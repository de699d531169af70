/*
 * Menu decoration tank that sweeps back and forth and fires shells at random.
 */
using UnityEngine;

public class menuspintank : MonoBehaviour {

	int turn = 1;
	int turnSpeed = 20;

	public Rigidbody rocket;
	public GameObject firePos;
	int rocketSpeed = 10;


	void Start () {
	
	}
	
	void Update () {


		Vector3 rot = new Vector3(0,0,turn);
		transform.Rotate(rot * Time.deltaTime * turnSpeed);

		// The direction flips once y passes 140 or drops below 30; checking turn as well keeps it
		// from flipping back every frame while it is still past the limit.
		if (transform.eulerAngles.y > 140 && turn == 1) {
			turn = -1;
		}

		if (transform.eulerAngles.y < 30 && turn == -1) {
			turn = 1;
		}


		if (Random.Range(1,300) == 10) { //fire from firepos
			Rigidbody rocketClone = (Rigidbody) Instantiate(rocket, firePos.transform.position, transform.rotation);
			rocketClone.velocity = transform.right * rocketSpeed;
		}
	}
}
