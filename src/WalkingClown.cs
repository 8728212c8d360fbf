/*
 * Shows a camera-facing clown that hovers above the ball and animates by stepping through cells of
 * a sprite sheet. setDirection picks one of four textures and one half of its frames, advanceFrame
 * steps and wraps within that half, and updateFrame moves the UV offset onto the cell. duck hides
 * the clown and shows a flattened copy that rides on the ball; unDuck reverses this. Each plays a
 * whistle at the camera.
 */
using UnityEngine;

public class WalkingClown : MonoBehaviour {
	public enum Direction {
		angle0, angle1, angle2, angle3, angle4, angle5, angle6, angle7
	}
	public Texture2D clownWalkA;
	public Texture2D clownWalkB;
	public Texture2D clownWalkC;
	public Texture2D clownWalkD;
	public AudioClip slideWhistleDown;
	public AudioClip slideWhistleUp;
	public Transform flattenedClownPrefab;
	private Transform flattenedClownTransform;
	private Renderer flattenedClownRenderer;
	private Transform ballTransform;
	private int frame = 0;
	private int frameRangeStart = 0;
	private int frameRangeStop = 31;
	private Direction direction;
	private Vector3 offsetVector = new Vector3(0,1.5f,0);
	
	void Start(){
		// Requires a BallBehaviour in the scene; the clown and its flattened copy both follow that
		// ball.
		ballTransform = ((MonoBehaviour) FindObjectOfType(typeof(BallBehaviour))).gameObject.transform;
		setDirection(Direction.angle0);
		advanceFrame();
		// Created once and parented to the ball so it moves with it, then kept hidden until duck.
		flattenedClownTransform = Instantiate(flattenedClownPrefab, ballTransform.position, ballTransform.rotation) as Transform;
		flattenedClownTransform.parent = ballTransform;
		flattenedClownRenderer = flattenedClownTransform.renderer;
		flattenedClownRenderer.enabled = false;
	}

	public void duck(){
		renderer.enabled = false;
		flattenedClownRenderer.enabled = true;
		flattenedClownTransform.eulerAngles = new Vector3(-90,-90,0);
		AudioSource.PlayClipAtPoint(slideWhistleDown,Camera.main.transform.position);
	}

	public void unDuck(){
		renderer.enabled = true;
		flattenedClownRenderer.enabled = false;
		AudioSource.PlayClipAtPoint(slideWhistleUp,Camera.main.transform.position);
	}

	void FixedUpdate(){
		transform.position = ballTransform.position + offsetVector;
		// Vector3.down is passed as the up hint, so the quad faces the camera with that
		// orientation.
		transform.LookAt(Camera.main.transform.position, Vector3.down);
	}
	
	/// <summary>
	/// Eight directions map onto four textures, each split into frames 0–31 and 32–63. The current
	/// frame is kept, so the next advanceFrame pulls it into range: frame 10 under angle1 becomes
	/// 11, below 32, and jumps to 63.
	/// </summary>
	public void setDirection(Direction d){
		direction = d;
		if(direction == Direction.angle0){
			renderer.material.SetTexture("_MainTex",clownWalkA);
			frameRangeStart = 0;
			frameRangeStop = 31;
		}else if(direction == Direction.angle1){
			renderer.material.SetTexture("_MainTex",clownWalkA);
			frameRangeStart = 32;
			frameRangeStop = 63;
		}else if(direction == Direction.angle2){
			renderer.material.SetTexture("_MainTex",clownWalkB);
			frameRangeStart = 0;
			frameRangeStop = 31;
		}else if(direction == Direction.angle3){
			renderer.material.SetTexture("_MainTex",clownWalkB);
			frameRangeStart = 32;
			frameRangeStop = 63;
		}else if(direction == Direction.angle4){
			renderer.material.SetTexture("_MainTex",clownWalkC);
			frameRangeStart = 0;
			frameRangeStop = 31;
		}else if(direction == Direction.angle5){
			renderer.material.SetTexture("_MainTex",clownWalkC);
			frameRangeStart = 32;
			frameRangeStop = 63;
		}else if(direction == Direction.angle6){
			renderer.material.SetTexture("_MainTex",clownWalkD);
			frameRangeStart = 0;
			frameRangeStop = 31;
		}else if(direction == Direction.angle7){
			renderer.material.SetTexture("_MainTex",clownWalkD);
			frameRangeStart = 32;
			frameRangeStop = 63;
		}
	}
	
	public void advanceFrame(){
		// With range 0–31, frame 31 advances to 32 and wraps back to 0.
		frame++;
		if(frame > frameRangeStop){
			frame = frameRangeStart;
		}else if(frame < frameRangeStart){
			frame = frameRangeStop;
		}
		updateFrame();
	}
	
	private void updateFrame(){
		// Frames index an 8×8 grid of cells each one eighth wide, rows counted from the top: frame
		// 10 gives x 0.25 and y 1−(1+1)×0.125 = 0.75; frame 63 gives y 0.
		float xPosOfUVOffset = (frame % 8)*0.125f;
		float yPosOfUVOffset = 1-((1+(frame/8))*0.125f);
		renderer.material.SetTextureOffset("_MainTex", new Vector2(xPosOfUVOffset, yPosOfUVOffset));
	}
}
