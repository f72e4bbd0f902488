/*
 * Plays the assigned movie and its soundtrack on this object's material from the start, then loads
 * scene 1 once the movie stops or while Escape is held.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))] 
public class Video : MonoBehaviour {

	public MovieTexture movie; 

	void Start () {
		renderer.material.mainTexture = movie; 
		audio.clip = movie.audioClip;
		movie.Stop(); 
		audio.Stop(); 
		movie.Play(); 
		audio.Play (); 
	
	}
	
	void Update () {
		if(movieStop()){
			Application.LoadLevel(1);

		}
		if(Input.GetKey(KeyCode.Escape)){
			Application.LoadLevel(1);
		}
	}

	public bool movieStop(){

		if(!movie.isPlaying ){
			return true;
		}
		return false;
	}
}
