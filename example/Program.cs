// The host's part: builds the scenes that Unity would load and plays keys through the engine
// stand-in's loop. Scene files are not written; every level gets the one small level below.
using System;
using UnityEngine;

public static class Program {

	public static void Main(string[] args){
		Boot();
		foreach(string key in args){
			Play(Enum.Parse<KeyCode>(key));
			Report();
		}
	}

	public static void Boot(){
		Engine.loader=Scene;
		Engine.Load(0);
	}

	/// <summary>
	/// Holds the keys for one step, then runs the game for 5 s.
	/// </summary>
	public static void Play(params KeyCode[] keys){
		Engine.Step(keys);
		for(int i=0;i<250;i++)
			Engine.Step();
	}

	/// <summary>
	/// Scene 0 is the intro; the others are one level on the 2.4 grid, where the deaf player has a
	/// Wall above and a Button on its left, and the blind player can probe the Wall, the deaf player
	/// and the Ground from the cells it reaches going down.
	/// </summary>
	static void Scene(int level){
		if(level==0){
			Put("Untagged",0,0,typeof(Renderer),typeof(AudioSource),typeof(Video)).GetComponent<Video>().movie=new MovieTexture{duration=3,audioClip=new AudioClip("intro")};
			return;
		}
		Put("MainCamera",0,0,typeof(Camera),typeof(CameraFollow)).transform.position=new Vector3(0,0,-10);
		Put("Player",0,0,typeof(DeafScript),typeof(Collider2D));
		Put("Player2",1,1,typeof(BlindScript),typeof(Collider2D)).GetComponent<BlindScript>().sounds=new[]{new AudioClip("step1"),new AudioClip("step2")};
		CheckScript probe=Put("SoundChecker",-3,-3,typeof(CheckScript),typeof(Collider2D)).GetComponent<CheckScript>();
		probe.wallNoise=new AudioClip("wall");
		probe.playerNoise=new AudioClip("player");
		probe.groundNoise=new AudioClip("ground");
		Put("Wall",0,1,typeof(Collider2D));
		Put("Button",-1,0,typeof(Collider2D));
		Put("Ground",0,-1,typeof(Collider2D));
		Put("NormalColliders",3,-3,typeof(Collider2D));
		Put("ModifiedColliders",4,-3,typeof(Collider2D));
		Put("Untagged",0,0,typeof(Animator),typeof(World));
	}

	static GameObject Put(string tag,float x,float y,params Type[] components){
		GameObject o=new GameObject{tag=tag};
		o.transform.position=new Vector3(x*2.4f,y*2.4f,0);
		foreach(Type component in components)
			o.AddComponent(component);
		return o;
	}

	static void Report(){
		GameObject deaf=GameObject.FindGameObjectWithTag("Player"),camera=GameObject.FindGameObjectWithTag("MainCamera");
		if(deaf==null){
			Console.WriteLine("scene 0, intro");
			return;
		}
		Console.WriteLine("turn "+World.playerTurn.gameObject.tag+", actions "+World.playerTurn.getActions()+", deaf "+deaf.transform.position
			+", blind "+GameObject.FindGameObjectWithTag("Player2").transform.position+", camera "+camera.transform.position
			+" mask "+camera.GetComponent<Camera>().cullingMask.ToString("x")+", level "+World.level+", modified "+World.isModified);
	}
}
