/*
 * On click, spawns a shell at the fire point moving along the tank's right axis, which these tanks
 * use as straight ahead.
 */
using UnityEngine;

public class userFire : MonoBehaviour {
	
	public Rigidbody rocket;
	public GameObject firePos;
	public GameObject tank;
	
	int rocketSpeed = 10;
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnMouseDown(){
		Rigidbody rocketClone = (Rigidbody) Instantiate(rocket, firePos.transform.position, transform.rotation);
		rocketClone.velocity = tank.transform.right * rocketSpeed;
	}

}
