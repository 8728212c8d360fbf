/*
 * Runs a color-sequence puzzle: color names arrive through trigger, and every fourth one closes a
 * round whose inputs are compared against a shuffled target order. A matching round after the
 * first actuate sends "actuate" to another behaviour. Any other completed round switches the four
 * bump targets off after a short delay. Calling actuate enables winning, reshuffles the order and
 * launches four balls one after another, textured in that new order, so they show the sequence to
 * enter.
 */
using UnityEngine;
using System.Collections;

public class JugglingColors : MonoBehaviour {
	private enum JuggleColors {blue, orange, red, green}
	public Transform jugglingBallPrefab;
	public MonoBehaviour actuator;
	public BumpTarget reset1;
	public BumpTarget reset2;
	public BumpTarget reset3;
	public BumpTarget reset4;
	public Texture2D blueBall;
	public Texture2D greenBall;
	public Texture2D orangeBall;
	public Texture2D redBall;
	/// <summary>
	/// Target sequence, shuffled in place by randomizeColors; juggleBalls colors ball n from
	/// order[n].
	/// </summary>
	private JuggleColors[] order = {JuggleColors.blue, JuggleColors.orange, JuggleColors.red, JuggleColors.green};
	private JuggleColors[] inputs = new JuggleColors[4];
	/// <summary>
	/// Index of the next free slot in inputs; it returns to 0 after every fourth input.
	/// </summary>
	private int inputCount = 0;
	/// <summary>
	/// Stays false until actuate runs, so before then even a matching sequence only resets the
	/// targets.
	/// </summary>
	private bool initialized = false;
	
	void Start(){
		randomizeColors();
	}

	/// <summary>
	/// Any string other than "orange", "blue" or "green" is treated as red.
	/// </summary>
	public void trigger(string color){
		JuggleColors inputColor;
		if(color.Equals("orange")){
			inputColor = JuggleColors.orange;
		}else if(color.Equals("blue")){
			inputColor = JuggleColors.blue;
		}else if(color.Equals("green")){
			inputColor = JuggleColors.green;
		}else{
			inputColor = JuggleColors.red;
		}
		inputs[inputCount] = inputColor;
		inputCount++;
		// The counter is cleared before judging, so the next round starts fresh whatever the
		// outcome; for example, blue, orange, red, green wins only if order holds exactly that
		// sequence.
		if(inputCount >= 4) {
			inputCount = 0;
			bool win = (inputs[0] == order[0] && inputs[1] == order[1] && inputs[2] == order[2] && inputs[3] == order[3]);
			if(initialized && win){
				actuator.SendMessage("actuate");
			}else{
				// Started by name; the coroutine waits 0.8 seconds before switching the targets
				// off.
				StartCoroutine("resetBumpTargets");
			}
		}
	}

	public IEnumerator resetBumpTargets(){
		yield return new WaitForSeconds(0.8f);
		reset1.switchOff();
		reset2.switchOff();
		reset3.switchOff();
		reset4.switchOff();
	}

	public void actuate(){
		initialized = true;
		// Shuffling before the balls launch makes them display the order the next rounds are
		// judged against.
		randomizeColors();
		StartCoroutine("juggleBalls");
	}

	public IEnumerator juggleBalls(){
		Vector3 offset;

		//ball1
		offset = new Vector3(0,-3,1);
		// Each ball spawns 3 units below this object at a different sideways z offset and gets a
		// slightly different upward push and a random spin; balls are 0.65 seconds apart.
		GameObject ball1 = (Instantiate(jugglingBallPrefab,transform.position + offset, transform.rotation) as Transform).gameObject;
		ball1.GetComponent<Rigidbody>().AddForce(new Vector3(0,500,-20));
		ball1.GetComponent<Rigidbody>().AddTorque(100*Random.insideUnitSphere);
		ball1.GetComponent<MeshRenderer>().material.SetTexture("_MainTex",colorTexture(order[0]));
		
		//ball2
		yield return new WaitForSeconds(0.65f);
		offset = new Vector3(0,-3,-1);
		GameObject ball2 = (Instantiate(jugglingBallPrefab,transform.position + offset, transform.rotation) as Transform).gameObject;
		ball2.GetComponent<Rigidbody>().AddForce(new Vector3(0,510,50));
		ball2.GetComponent<Rigidbody>().AddTorque(100*Random.insideUnitSphere);
		ball2.GetComponent<MeshRenderer>().material.SetTexture("_MainTex",colorTexture(order[1]));
		
		//ball3
		yield return new WaitForSeconds(0.65f);
		offset = new Vector3(0,-3,2);
		GameObject ball3 = (Instantiate(jugglingBallPrefab,transform.position + offset, transform.rotation) as Transform).gameObject;
		ball3.GetComponent<Rigidbody>().AddForce(new Vector3(0,520,-60));
		ball3.GetComponent<Rigidbody>().AddTorque(100*Random.insideUnitSphere);
		ball3.GetComponent<MeshRenderer>().material.SetTexture("_MainTex",colorTexture(order[2]));
		
		//ball4
		yield return new WaitForSeconds(0.65f);
		offset = new Vector3(0,-3,-2);
		GameObject ball4 = (Instantiate(jugglingBallPrefab,transform.position + offset, transform.rotation) as Transform).gameObject;
		ball4.GetComponent<Rigidbody>().AddForce(new Vector3(0,525,50));
		ball4.GetComponent<Rigidbody>().AddTorque(100*Random.insideUnitSphere);
		ball4.GetComponent<MeshRenderer>().material.SetTexture("_MainTex",colorTexture(order[3]));
	}

	/// <summary>
	/// Any value other than blue, green or red yields the orange texture.
	/// </summary>
	private Texture2D colorTexture(JuggleColors color){
		if(color == JuggleColors.blue) {
			return blueBall;
		}else if(color == JuggleColors.green){
			return greenBall;
		}else if(color == JuggleColors.red){
			return redBall;
		}else {
			return orangeBall;
		}
	}

	private void randomizeColors(){
		// Random.value lies in [0,1], so count is 10 to 20; Random.Range(0,4) gives indices 0 to
		// 3, and a swap of an index with itself changes nothing, so order always stays a
		// permutation of the four colors.
		int count = 10 + (int)(10 * Random.value);
		for(int i = 0; i < count; i++){
			int index1 = Random.Range(0,4);
			int index2 = Random.Range(0,4);
			swap (index1,index2);
		}
		Debug.Log("randomized colors: " + order[0] + ", " + order[1] + ", " + order[2] + ", " + order[3]);
	}

	private void swap(int m, int n){
		JuggleColors temp = order[m];
		order[m] = order[n];
		order[n] = temp;
	}
}
