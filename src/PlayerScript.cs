/*
 * Grid-stepping player moved by arrow keys during its turn. FixedUpdate reads a key only once the
 * move delay has run out, the last step has finished and actions remain; it records the start
 * cell, aims one movementSize away and locks input for delayMove. Update then lerps to the target,
 * snapping and spending one action on arrival. A wall hit sends the step back to the start cell,
 * still costing an action; a button hit flips World's collider set and disables the button's
 * collider until the following step completes.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {
	
	public AudioClip [] sounds;
	/// <summary>
	/// One grid step. BlindScript offsets the probe by the same step.
	/// </summary>
	protected float movementSize = 2.4f;
	protected bool canMove=true;
	protected float delayMove=1;
	protected float timeToMove;
	protected bool movementComplete=true;
	protected float walkSmooth=3;
	protected Vector3 nextPoint;
	protected bool collision;
	protected Vector3 initialPos;
	protected int actions;
	protected Collision2D collisionAux;
	protected bool hasButtonCollider;
	protected bool freeToReturn;

	protected virtual void Start () {

		//Ignore colllisions between layers
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Game"),LayerMask.NameToLayer("Background"));
	

	}
	
	public virtual void InitTurn(){
		actions=3;
	}
	
	void Update () {	
		if(!IsMovementComplete()&&actions>0)
			UpdateMove();
	}

	protected virtual void OnCollisionEnter2D(Collision2D collision)
	{		
		Debug.Log(collision.gameObject.tag);

			if(collision.gameObject.tag=="Button"){
				collision.collider.enabled=false; 
				hasButtonCollider=true;
				freeToReturn=false;
				collisionAux=collision;
				World.InvertModified();
		
			}else if(collision.gameObject.tag=="Wall"){
				this.collision=true;
			}else if(collision.gameObject.tag=="Ground"){
					
			}		
	}

	protected virtual void FixedUpdate(){
		if(CanMove()&&IsMovementComplete()&&actions>0){
			freeToReturn=true;
			initialPos=this.gameObject.transform.position;
			if(Input.GetKey(KeyCode.LeftArrow)){
				SetNextMove(new Vector3 (-movementSize,0,0));
				MovePressed();
				
			}
			else if(Input.GetKey(KeyCode.RightArrow)){
				SetNextMove(new Vector3 (movementSize,0,0));
				MovePressed();
				
			}
			else if(Input.GetKey(KeyCode.UpArrow)){
				SetNextMove(new Vector3 (0,movementSize,0));
				MovePressed();
				
			}
			else if(Input.GetKey(KeyCode.DownArrow)){
				SetNextMove(new Vector3 (0,-movementSize,0));
				MovePressed();
				
			}	
		}
	}

	private void UpdateMove(){

		if(collision){
			nextPoint=initialPos;
			collision=false;
		}
		
		transform.position=Vector3.Lerp(transform.position,nextPoint,Time.deltaTime*walkSmooth);
		
		// Lerp alone never lands exactly, so x and y are compared in tenths: 2.43*10 and 2.4*10
		// both round to 24, and the step snaps to 2.4.
		if(Mathf.RoundToInt(transform.position.x*10)==Mathf.RoundToInt(nextPoint.x*10))
			if(Mathf.RoundToInt(transform.position.y*10)==Mathf.RoundToInt(nextPoint.y*10)){
				ResetMovement();	
			}	
	}

	private void SetNextMove(Vector3 vector){
		nextPoint=this.gameObject.transform.position +vector;
	}

	protected virtual bool CanMove(){
		
		// Once blocked, the countdown set by MovePressed drops by deltaTime each call and reopens
		// input at zero, so delayMove 1 gives one second between key reads.
		if(canMove)
			return canMove;
		
		
		timeToMove-=Time.deltaTime;
		
		if(timeToMove<=0){
			canMove=true;
			timeToMove=0;
		}
		
		return canMove;
	}

	private bool IsMovementComplete(){
		return movementComplete;
	}

	private void ResetMovement(){
		transform.position=nextPoint;
		movementComplete=true;

		if(hasButtonCollider&&freeToReturn){
			hasButtonCollider=false;
			freeToReturn=false;
			collisionAux.collider.enabled=true; 
				
		}
		actions--;
	}

	private void MovePressed(){
		timeToMove=delayMove;
		canMove=false;
		movementComplete=false;

		PlaySound();
	}

	public int getActions(){
		return actions;
	}


	public virtual void PlaySound(){
		
	}
}
