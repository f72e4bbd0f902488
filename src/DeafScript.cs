/*
 * Player variant whose turn shows the Light camera layer and hides Darkness, and which calls
 * NextLevel on touching the object tagged Player2; other collisions get the base handling.
 * PlaySound does nothing, while PlaySteps plays a random step clip at the waiting player's
 * position.
 */
using UnityEngine;

public class DeafScript : PlayerScript {


	protected override void Start () {
		base.Start();
	}
	
	public override void InitTurn(){
		actions=3;

		Camera mainCamera=GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

		mainCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("Light"));
		mainCamera.cullingMask |=  1 << LayerMask.NameToLayer("Light");
		mainCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("Darkness"));
			
	}
	
	protected override void OnCollisionEnter2D(Collision2D collision){
		if(collision.gameObject.tag=="Player2"){
			World.NextLevel();
		}else{

			base.OnCollisionEnter2D(collision);
		}
	}

	public override void PlaySound(){
		//If the player is not in this turn he dont play sounds
	}

	public void PlaySteps(){
		
		int i=Random.Range(0,sounds.Length);
		AudioSource.PlayClipAtPoint(sounds[i],World.playerWaiting.transform.position);
		
	}
}
