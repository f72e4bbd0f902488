/*
 * Static turn and level state shared across scripts. Start finds the players tagged Player and
 * Player2, begins the first one's turn and applies the collider set; Update swaps them when the
 * active player's actions reach zero. InvertModified flips isModified, tells the animator, enables
 * colliders tagged for the new state and disables the other tag's.
 */
using UnityEngine;

public class World : MonoBehaviour {

	public static PlayerScript playerTurn;
	public static PlayerScript playerWaiting;
	public static int level=0;
	public static int levelMax=5;
	public static Animator animator;
	/// <summary>
	/// Start inverts this value, and NextLevel sets it true first, so every level starts with
	/// NormalColliders on.
	/// </summary>
	public static bool isModified=true;
	
	// Use this for initialization
	void Start () {

		Screen.SetResolution(1280,720,true);
		playerTurn=GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>();
		playerWaiting=GameObject.FindGameObjectWithTag("Player2").GetComponent<PlayerScript>();
		playerTurn.InitTurn();

		if(level==0)
			level=1;

		animator=GetComponent<Animator>();
		
		InvertModified();
		

	}
	
	void Update () {
	
		if(playerTurn.getActions()==0)
			ChangeTurn();
		
	}

	void ChangeTurn(){

		PlayerScript aux=playerTurn;
		playerTurn=playerWaiting;
		playerWaiting=aux;
		playerTurn.InitTurn();
	}

	public static void NextLevel(){

		level++;
		isModified=true;
		// Start turns level 0 into 1, so NextLevel loads scenes 2 to 5; from 5 the increment gives
		// 6, above levelMax, so level resets to 0 and scene 0 loads.
		if(level<=levelMax){
			Application.LoadLevel(level);
		}else{
			level=0;
			Application.LoadLevel(0);
		}
	}

	public static void InvertModified(){

		isModified=!isModified;
		animator.SetBool("modified",isModified);

		string activeCollider=isModified ? "ModifiedColliders" : "NormalColliders";
		string disableCollider=isModified ? "NormalColliders" :  "ModifiedColliders";

		GameObject[] colliders=GameObject.FindGameObjectsWithTag(activeCollider);
		
		foreach(GameObject collider in colliders){

			collider.collider2D.enabled=true;
		}

		colliders=GameObject.FindGameObjectsWithTag(disableCollider);
		
		foreach(GameObject collider in colliders){
			
			collider.collider2D.enabled=false;
		}
	}
}
