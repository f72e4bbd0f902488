/*
 * Sound probe: Enable arms it at a point, Update keeps it pinned there while armed, and the first
 * collision while armed plays a clip chosen by the other object's tag (wall, player, anything else
 * as ground) and then disarms it, so each Enable yields at most one sound.
 */
using UnityEngine;

public class CheckScript : MonoBehaviour {

	private bool playSound=false;
	private Vector3 positionPlay;
	public AudioClip groundNoise,playerNoise,wallNoise;	


	public void Enable(Vector3 position){
		Debug.Log("InitCheckObject");
		playSound=true;
		this.transform.position=positionPlay=position;
		
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(!playSound)
			return;
		
		Play();
		

	}

	void Play(){

			Debug.Log("Play");
			this.transform.position=positionPlay;	
	}
	
	protected virtual void OnCollisionEnter2D(Collision2D collision)
	{		
			if(!playSound)
				return;
		
			Debug.Log("EnteredCollision - Tag: "+collision.gameObject.tag);
			
			if(collision.gameObject.tag=="Wall"){
				AudioSource.PlayClipAtPoint(wallNoise,transform.position);
			}else if(collision.gameObject.tag=="Player"){
				AudioSource.PlayClipAtPoint(playerNoise,transform.position);
			}else{
				AudioSource.PlayClipAtPoint(groundNoise,transform.position);
			}
			playSound=false;
	}

}
