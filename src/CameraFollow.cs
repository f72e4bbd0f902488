/*
 * Each physics step closes smooth*deltaTime of the gap (8*0.02 = 16%) between the camera and the
 * turn's player in x and y, keeping the camera's z.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	private Transform player;
	private float smooth=8;


	void FixedUpdate () {

		TrackPlayer();
	}

	void TrackPlayer(){
		
		Transform playerTarget=World.playerTurn.transform;

		float newX=Mathf.Lerp(this.transform.position.x,playerTarget.position.x,smooth*Time.deltaTime);	
		float newY=Mathf.Lerp(this.transform.position.y,playerTarget.position.y,smooth*Time.deltaTime);

		this.transform.position=new Vector3(newX,newY,this.transform.position.z);

	}
}
