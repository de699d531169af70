/*
 * Lives three seconds and resolves trigger hits in order: rockets ignored, targets destroyed,
 * player rockets killing enemies score 100 and may finish the level, enemy rockets damaging the
 * player, anything else just exploding.
 */
using UnityEngine;

public class rocketScript : MonoBehaviour {
	public GameObject explosion;
	void Start () {
		Destroy(gameObject, 3);
	}
	
	void OnTriggerEnter (Collider other)
	{
		//ignore other rockets
		if(other.gameObject.tag=="rocket")
		{
		return;
		}
		if(other.gameObject.tag=="target")
		{
			Destroy (other.gameObject);

			Destroy( Instantiate( explosion, transform.position, Quaternion.identity ), 1 );
		
			Destroy(gameObject);
			return;
		}
		if(gameObject.tag=="myRocket" && other.gameObject.tag=="enemy")
		{
			Destroy (other.gameObject);
			Destroy( Instantiate( explosion, transform.position, Quaternion.identity ), 1 );
			Destroy(gameObject);
		
			setupscene.tanksToKill--;
			setupscene.score+=100;
			setupscene.scoreText.text="Score "+setupscene.score;
			// The gameState check keeps state 2 from overriding any state other than play.
			if(setupscene.tanksToKill==0 && setupscene.gameState == 1)
				{
				setupscene.gameState=2;
			}
			return;
		}

		//destroy and add damage to player
		if(other.gameObject.name=="player tank" && gameObject.tag!="myRocket")
		{
			// Each hit adds 0.6 in total, so a second hit pushes damage to 1 and ends the game.
			playercontroller.damage+=0.5f;
			playercontroller.addDamage+=0.1f; 
			Destroy( Instantiate( explosion, transform.position, Quaternion.identity ), 1 );
			Destroy(gameObject);
			return;
		}

		// Anything else the rocket touches removes it with an explosion.
		Destroy (gameObject);
		Destroy( Instantiate( explosion, transform.position, Quaternion.identity ), 1 );
	}

}
