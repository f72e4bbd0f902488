/*
 * Player variant whose turn hides the Light camera layer and shows Darkness, and which turns a
 * held Space into a run of three probes sent through the SoundChecker object one grid step to its
 * left. While probing, CanMove refuses movement and FixedUpdate calls Check every physics step
 * until PlayCheck clears the state.
 */
using UnityEngine;

public class BlindScript : PlayerScript {

	protected bool isChecking=false;
	private int checkStatus=0;
	private float checkDelay=2;//Delay ao realizar um check
	private float timeLeftToSound=0;


	protected override void Start(){
		base.Start();
	}

	public override void InitTurn(){
		actions=3;

	 	Camera mainCamera=GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		mainCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("Light"));
		mainCamera.cullingMask |=  1 << LayerMask.NameToLayer("Darkness");
	}

	protected override void FixedUpdate(){
		
		if(!isChecking&&canMove&&actions>0&&Input.GetKey(KeyCode.Space)){	
			Debug.Log("CheckInit");
			Check();
		}
		
		if(isChecking){
			Check();
		}
		
		base.FixedUpdate();
		
	}



	public override void PlaySound(){

		PlaySteps();

	}

	public void PlaySteps(){
		
		int i=Random.Range(0,sounds.Length);
		AudioSource.PlayClipAtPoint(sounds[i],transform.position);
		
	}

	protected override bool CanMove(){
			
			if(isChecking){
				return false;
			}
			return base.CanMove();
	}

	protected void Check(){
		isChecking=true;
		// timeLeftToSound starts at 0, so the first call fires a probe at once and the others
		// follow checkDelay apart: with a delay of 2, probes go out at about 0, 2 and 4 seconds.
		timeLeftToSound-=Time.deltaTime;
			
		if(timeLeftToSound>=0)
			return;
			
		Debug.Log("PlayCheck");
		timeLeftToSound=checkDelay;
		PlayCheck();		
	}

	protected void PlayCheck(){
		CheckScript checker=GameObject.FindGameObjectWithTag("SoundChecker").GetComponent<CheckScript>();
		
		checker.Enable(new Vector3(this.transform.position.x-movementSize,this.transform.position.y,this.transform.position.z));
		checkStatus++;
		Debug.Log("CheckStatus: "+checkStatus);
		if(checkStatus==3){
			isChecking=false;
			checkStatus=0;
			timeLeftToSound=0;
		}
	}

}
