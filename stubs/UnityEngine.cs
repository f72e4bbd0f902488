// A stand-in for the Unity engine, which can't be had here: only what the scripts in src/ and the
// start call. Nothing is rendered and there is no audio device, so a sound that plays is one line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine;

public struct Vector3 {
	public float x,y,z;

	public Vector3(float x,float y,float z){
		this.x=x;this.y=y;this.z=z;
	}

	public static Vector3 operator+(Vector3 a,Vector3 b){
		return new Vector3(a.x+b.x,a.y+b.y,a.z+b.z);
	}

	public static Vector3 Lerp(Vector3 a,Vector3 b,float t){
		return new Vector3(Mathf.Lerp(a.x,b.x,t),Mathf.Lerp(a.y,b.y,t),Mathf.Lerp(a.z,b.z,t));
	}

	public override string ToString(){
		return string.Format(CultureInfo.InvariantCulture,"({0:F1}, {1:F1}, {2:F1})",x,y,z);
	}
}

public static class Mathf {
	public static float Lerp(float a,float b,float t){
		return a+(b-a)*Math.Clamp(t,0,1);
	}

	public static int RoundToInt(float f){
		return (int)Math.Round(f);
	}
}

public static class Time {
	public const float deltaTime=0.02f;
	public static float time{get;internal set;}
}

public enum KeyCode {LeftArrow,RightArrow,UpArrow,DownArrow,Space,Escape}

public static class Input {
	internal static KeyCode[] held={};

	// True for the keys the host holds during the current step.
	public static bool GetKey(KeyCode key){
		return Array.IndexOf(held,key)>=0;
	}
}

public static class Debug {
	public static void Log(object message){
		Console.WriteLine(message);
	}
}

public static class Random {
	static System.Random random=new System.Random();

	public static int Range(int min,int max){
		return random.Next(min,max);
	}
}

public static class Screen {
	public static void SetResolution(int width,int height,bool fullscreen){
		//There is no screen here
	}
}

public static class Physics2D {
	static HashSet<(int,int)> ignored=new HashSet<(int,int)>();

	//The pair is kept, but layers are not simulated: every enabled collider meets every other
	public static void IgnoreLayerCollision(int layer1,int layer2){
		ignored.Add((layer1,layer2));
	}

	public static bool GetIgnoreLayerCollision(int layer1,int layer2){
		return ignored.Contains((layer1,layer2))||ignored.Contains((layer2,layer1));
	}
}

public static class LayerMask {
	static List<string> names=new List<string>();

	// User layers are numbered from 8 in the order they are first named.
	public static int NameToLayer(string name){
		if(!names.Contains(name))
			names.Add(name);
		return 8+names.IndexOf(name);
	}
}

public static class Application {
	public static int loadedLevel;

	public static void LoadLevel(int level){
		Engine.next=level;
	}
}

public class RequireComponent : Attribute {
	public RequireComponent(Type type){}
}

public class Transform {
	private Vector3 point;
	internal bool moved;

	public Vector3 position{
		get{return point;}
		set{point=value;moved=true;}
	}
}

public class GameObject {
	public string tag;
	public Transform transform=new Transform();
	internal List<Component> components=new List<Component>();

	public GameObject(){
		Engine.scene.Add(this);
	}

	public Collider2D collider2D{
		get{return GetComponent<Collider2D>();}
	}

	public Component AddComponent(Type type){
		Component component=(Component)Activator.CreateInstance(type);
		component.gameObject=this;
		components.Add(component);
		return component;
	}

	public T GetComponent<T>() where T:Component{
		return components.Find(c=>c is T) as T;
	}

	public static GameObject FindGameObjectWithTag(string tag){
		return Engine.scene.Find(o=>o.tag==tag);
	}

	public static GameObject[] FindGameObjectsWithTag(string tag){
		return Engine.scene.FindAll(o=>o.tag==tag).ToArray();
	}
}

public class Component {
	public GameObject gameObject;

	public Transform transform{
		get{return gameObject.transform;}
	}

	public Renderer renderer{
		get{return GetComponent<Renderer>();}
	}

	public AudioSource audio{
		get{return GetComponent<AudioSource>();}
	}

	public T GetComponent<T>() where T:Component{
		return gameObject.GetComponent<T>();
	}
}

public class MonoBehaviour : Component {
	internal bool started;
}

public class Camera : Component {
	public int cullingMask=-1;
}

public class Animator : Component {
	private Dictionary<string,bool> bools=new Dictionary<string,bool>();

	public void SetBool(string name,bool value){
		bools[name]=value;
	}

	public bool GetBool(string name){
		return bools.GetValueOrDefault(name);
	}
}

public class Collider2D : Component {
	public bool enabled=true;
}

public class Collision2D {
	public GameObject gameObject;
	public Collider2D collider;
}

public class AudioClip {
	public string name;

	public AudioClip(string name){
		this.name=name;
	}
}

public class AudioSource : Component {
	public AudioClip clip;

	public void Play(){
		Console.WriteLine("Sound "+clip.name);
	}

	public void Stop(){}

	public static void PlayClipAtPoint(AudioClip clip,Vector3 position){
		Console.WriteLine("Sound "+clip.name+" at "+position);
	}
}

public class Texture {}

public class MovieTexture : Texture {
	public AudioClip audioClip;
	public float duration;
	private float end=-1;

	public bool isPlaying{
		get{return Time.time<end;}
	}

	public void Play(){
		end=Time.time+duration;
	}

	public void Stop(){
		end=-1;
	}
}

public class Material {
	public Texture mainTexture;
}

public class Renderer : Component {
	public Material material=new Material();
}

/// <summary>
/// The host's side of the stand-in, not Unity's API: the loaded scene and one step of the loop.
/// </summary>
public static class Engine {
	public static List<GameObject> scene=new List<GameObject>();
	public static Action<int> loader;
	internal static int next=-1;

	public static void Load(int level){
		scene.Clear();
		next=-1;
		Application.loadedLevel=level;
		loader(level);
	}

	/// <summary>
	/// Start on the scripts not yet started, FixedUpdate, collisions, Update, then time advances.
	/// A level asked for loads after the step.
	/// </summary>
	public static void Step(params KeyCode[] keys){
		Input.held=keys;
		List<MonoBehaviour> scripts=Scripts();
		foreach(MonoBehaviour script in scripts)
			if(!script.started){
				script.started=true;
				Send(script,"Start");
			}
		foreach(MonoBehaviour script in scripts)
			Send(script,"FixedUpdate");
		Collide();
		foreach(MonoBehaviour script in scripts)
			Send(script,"Update");
		Time.time+=Time.deltaTime;
		if(next>=0)
			Load(next);
	}

	static List<MonoBehaviour> Scripts(){
		List<MonoBehaviour> scripts=new List<MonoBehaviour>();
		foreach(GameObject o in scene)
			foreach(Component component in o.components)
				if(component is MonoBehaviour script)
					scripts.Add(script);
		return scripts;
	}

	// As Unity finds a message: the most derived declaration wins, private ones included.
	static void Send(MonoBehaviour script,string message,params object[] args){
		for(Type type=script.GetType();type!=typeof(MonoBehaviour);type=type.BaseType){
			MethodInfo method=type.GetMethod(message,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.DeclaredOnly);
			if(method!=null){
				method.Invoke(script,args);
				return;
			}
		}
	}

	/// <summary>
	/// Every enabled collider is a 1x1 box centred on its object. Each pair that overlaps, where
	/// either object was placed since the last step, is told of the other on both sides.
	/// </summary>
	static void Collide(){
		List<Collider2D> colliders=new List<Collider2D>();
		foreach(GameObject o in scene)
			colliders.Add(o.collider2D);
		colliders.RemoveAll(c=>c==null);
		for(int i=0;i<colliders.Count;i++)
			for(int j=i+1;j<colliders.Count;j++){
				Collider2D a=colliders[i],b=colliders[j];
				Vector3 p=a.transform.position,q=b.transform.position;
				if(a.enabled&&b.enabled&&(a.transform.moved||b.transform.moved)&&Math.Abs(p.x-q.x)<1&&Math.Abs(p.y-q.y)<1){
					Hit(a,b);
					Hit(b,a);
				}
			}
		foreach(GameObject o in scene)
			o.transform.moved=false;
	}

	static void Hit(Collider2D self,Collider2D other){
		foreach(Component component in self.gameObject.components)
			if(component is MonoBehaviour script)
				Send(script,"OnCollisionEnter2D",new Collision2D{gameObject=other.gameObject,collider=other});
	}
}
