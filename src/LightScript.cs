/*
 * Holds empty Unity callbacks and a static setLight whose body is empty.
 */
using UnityEngine;

public class LightScript : MonoBehaviour {

	
	void Start () {
	}
	

	void Update () {
	
	}

	public static void setLight(bool l){
	}

}
