/*
 * Destroys its own game object about two seconds after the component starts.
 */
using UnityEngine;

public class JuggledBall : MonoBehaviour {
	private float endTime;
	
	void Start(){
		endTime = Time.time+2.0f;
	}
	
	void Update () {
		if(Time.time > endTime){
			Destroy(gameObject);
		}
	}
}
