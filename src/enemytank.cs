using UnityEngine;

/// <summary>
/// Enemy tank driven by moveType each physics step; forward is the local +X axis (transform.right),
/// so shells and thrust use it.
/// </summary>
public class enemytank : MonoBehaviour {
	// moveType: 0=dump wanderer, 1=smart wanderer, 2=rotation only,
	//           3=static,  4=static

	public Rigidbody rocket;
	public GameObject firePos;
	public GameObject firelight;
	public Rigidbody gravRocket;

	/// <summary>
	/// Sign of moveSpeed is the drive direction: positive forward, negative reverse; collision code
	/// flips it rather than storing a separate flag.
	/// </summary>
	int moveSpeed = 13;
	int turnSpeed = 200;
	int rocketSpeed = 10;

	GameObject player;
	float turn;
	float colTime;
	float fireTime;
	bool spinIt;
	Quaternion targetRotation;

	bool hitL;
	bool hitR;
	bool hitF;
	bool hitB;
	
	Vector3 dirT;
	Vector3 dirP;
	Vector3 rot;

	public int moveType;

	Rigidbody rocketClone;


	void Start () {
		
		GetComponent<Rigidbody>().centerOfMass = new Vector3(0,0,0);
		
		// Small random yaw rate so each wanderer curves differently; type 2 widens it below.
		turn = Random.Range(-0.2f,0.2f);

		// 99 picks a random type; Random.Range with ints excludes the upper bound, so this yields
		// 0 to 3 and never 4.
		if(moveType == 99){
			moveType = Random.Range(0, 4); // 0 = dump wanderer, 1 = smart wanderer
		}

		if(moveType == 2){
			turn = Random.Range(-0.4f,0.4f);		//spin quick if turn type
		}

		player = GameObject.Find("player tank");
	}
	
	
	/// <summary>
	/// Ground contacts are skipped first so constant floor contact never triggers a reverse or a
	/// spin.
	/// </summary>
	void OnCollisionEnter(Collision collision) {

		if (collision.gameObject.tag == "ground") {							//ignore ground
			return;
		} else if (moveType == 3) { // static, spin 180
			// spinIt guards the target so repeated hits while turning do not keep adding 180
			// degrees.
			if(!spinIt){
				// X stays at 270 to keep the model's lying orientation; only Y is turned.
				targetRotation = Quaternion.Euler(270, this.transform.rotation.eulerAngles.y + 180, 0);
				spinIt = true;
			}
			return;
		} else if (moveType == 4) { // static, spin 90
			if(!spinIt){
				targetRotation = Quaternion.Euler(270, this.transform.rotation.eulerAngles.y + 90, 0);
				spinIt = true;
			}
			return;
		} else if (collision.gameObject.tag == "wall" || collision.gameObject.tag == "side") {
			moveSpeed = -moveSpeed;												//hit wall, reverse
			turn = Random.Range(-0.2f,0.2f);									//and turn differently
			// Stamp read by OnCollisionStay so it waits 0.3 s before raycasting, giving the
			// reverse a chance to clear the wall.
			colTime = Time.time;
		}
	}


	void OnCollisionStay(Collision collision) {
		if (moveType == 3 || moveType == 4) {
			return;
		}
		// Without this delay the stay handler would override the reverse set on entry in the very
		// next step.
		if (Time.time - colTime > 0.3) {
			if (collision.gameObject.tag == "wall" || collision.gameObject.tag == "side") {
				//some raycasting to see what obstacles are around it..
				dirT = transform.TransformDirection(Vector3.right);		//STRAIGHT AHEAD
				hitF = Physics.Raycast(firePos.transform.position, dirT, 1f);
				// Local up is the tank's side here because the model is rotated 270 on X; right is
				// forward.
				dirT = transform.TransformDirection(Vector3.up);		//RIGHT 90
				hitR = Physics.Raycast(firePos.transform.position, dirT, 1.5f);
				dirT = transform.TransformDirection(Vector3.up) * -1;	//LEFT 90
				hitL = Physics.Raycast(firePos.transform.position, dirT, 1.5f);
				dirT = transform.TransformDirection(Vector3.right) * -1;	//BACK
				hitB = Physics.Raycast(firePos.transform.position, dirT, 2.5f);
				
				// Order matters: the boxed-in case must be tested before the two-wall cases, and
				// hitB only after them.
				if (hitF && hitL && hitR) {													//cant get out
					moveSpeed = -Mathf.Abs(moveSpeed);										//reverse
				} else if (hitF && hitL) {													//wall on front and left
					turn = 0.2f;															//turn right
				} else if (hitF && hitR) {													//wall on front and right
					turn = -0.2f;															//turn left
				} else if (hitB) {															//wall behind (reverse gear hit?)
					moveSpeed = Mathf.Abs(moveSpeed);										//forward;
				} else {
					if (moveSpeed > 0) {													//if moving forward?
						moveSpeed = -moveSpeed;												//move back
					} else {																//else
						turn = 0.2f;														//turn :)
					}
				}
			}
		}
	}


	void Update () {
	
	}

	void FixedUpdate () {

		switch (moveType) {


		case 0:		//just wander randomly
		  
			// About 1 in 300 physics steps a reversing wanderer flips back to forward with a fresh
			// turn.
			if (moveSpeed < 0 && Random.Range(0,300) == 10) {			//reverse forward, only chance in spinning mode
				moveSpeed = -moveSpeed;
				turn = Random.Range(-0.2f, 0.2f);
			}
			rot = new Vector3(0,0,turn);
			transform.Rotate(rot * Time.deltaTime * turnSpeed);
			GetComponent<Rigidbody>().AddForce(transform.right * moveSpeed);

			break;



		case 1:		//look at the player, or head somewhere for a while
		   
			if (setupscene.gameState == 1) {			//game running

				// Only while driving forward does it home on the player; in reverse it spins and
				// keeps backing until a 1 in 150 chance flips it.
				if (moveSpeed > 0) {
					dirP = player.transform.position - transform.position;		//first, rotate to face player
					targetRotation = Quaternion.LookRotation(dirP);
					// Offsets LookRotation (which aims +Z) so the model's +X barrel points at the
					// player.
					targetRotation = targetRotation * Quaternion.Euler(-90, 270, 0);
					// Steps toward the target at half the turn speed, about 100 degrees per
					// second.
					transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, (Time.deltaTime * turnSpeed/2)); 
				} else {
					if (moveSpeed < 0 && Random.Range(0,150) == 10) {			//reverse forward, only chance in spinning mode
						moveSpeed = -moveSpeed;
					}
					rot = new Vector3(0,0,turn * 2);
					transform.Rotate(rot * Time.deltaTime * turnSpeed);
				}

				GetComponent<Rigidbody>().AddForce(transform.right * moveSpeed);

			}
			break;



		case 2: //turret only, spin about, then fire
		  
			// Random.Range(1,400) gives 1 to 399, so roughly 1 in 399 steps picks a new spin rate.
			if (Random.Range(1,400) == 2) {				//randomly change turn
				turn = Random.Range(-0.4f,0.4f);		//even quick if turn true -.4,.4
			}
			rot = new Vector3(0,0,turn);				//spin turret
			transform.Rotate(rot * Time.deltaTime * turnSpeed);
		   
		   
			dirP = transform.TransformDirection(Vector3.right);						//and look for player
			Debug.DrawRay(firePos.transform.position, dirP, Color.green);
			// Aimed shots need 0.3 s since the last one plus a 1 in 10 roll, then a 15 unit ray
			// must hit the player tank by name.
			if (Time.time - fireTime > 0.3f && Random.Range(0,10) == 1) {			//only attemtp a shot 1 in 10
				RaycastHit hitz;
				if (Physics.Raycast(firePos.transform.position, dirP, out hitz, 15)) {
					if (hitz.collider.name == "player tank") {
						fireTime = Time.time;
						rocketClone = (Rigidbody) Instantiate(gravRocket, firePos.transform.position, transform.rotation);
						// Random upward part of 2 to 5 varies the arc so gravity shells land at
						// different ranges.
						rocketClone.velocity = transform.right * rocketSpeed + transform.forward * (Random.Range(2,6));	//random grav, so missiles hit
					}
				}
			}
			break;



		case 3:
		case 4: //static tank - just spin round
		  
			if (spinIt) {
				transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, (Time.deltaTime * turnSpeed/2));
				// Ends the spin within 0.1 degrees; then the else branch drives forward again.
				if (Quaternion.Angle(transform.rotation, targetRotation) < 0.1f) {
					spinIt = false;
				}
			} else {
				GetComponent<Rigidbody>().AddForce(transform.right * moveSpeed * 1);
			}
			break;
		}



		// Dropping below y -2 counts as a kill: score 100, one fewer tank, and level complete only
		// while gameState is 1.
		if (transform.position.y < -2) {											//if falls off (killed)
			setupscene.tanksToKill--;												//decrement kill count
			setupscene.score += 100;
			setupscene.scoreText.text = "Score " + setupscene.score;
			
			if (setupscene.tanksToKill == 0 && setupscene.gameState == 1) {
				setupscene.gameState = 2;											//level complete
			}
			
			enabled = false;													//no more steps before the destroy at the frame's end
			Destroy(gameObject);
		}



		//shoot randomly from all 3 shooting types
		if (Random.Range(1,100) == 1) {
			if (Random.Range(1,10) < 6) {
				//fire a normal shell
				rocketClone = (Rigidbody) Instantiate(rocket, firePos.transform.position, transform.rotation);
				rocketClone.velocity = transform.right * rocketSpeed;
			} else if (Random.Range(0,10) < 8) {
				//fire a grav rocket
				rocketClone = (Rigidbody) Instantiate(gravRocket, firePos.transform.position, transform.rotation);
				rocketClone.velocity = transform.right * rocketSpeed + transform.forward * 5;
			} else {
				//fire a tri shot
				rocketClone = (Rigidbody) Instantiate(rocket, firePos.transform.position, transform.rotation);
				rocketClone.velocity = transform.right * rocketSpeed - transform.up * 1;
				rocketClone = (Rigidbody) Instantiate(rocket, firePos.transform.position, transform.rotation);
				rocketClone.velocity = transform.right * rocketSpeed;
				rocketClone = (Rigidbody) Instantiate(rocket, firePos.transform.position, transform.rotation);
				rocketClone.velocity = transform.right * rocketSpeed + transform.up * 1;
			}
			
		}

	}
}
