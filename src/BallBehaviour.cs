/*
 * Rolls a ball with device tilt or arrow keys, keeps a chase camera on it, and draws the pause and
 * pivot icons plus a pause popup. Update only reads taps and defers a pivot request to
 * FixedUpdate. FixedUpdate refreshes the ball's XZ position and its flattened offset to the
 * camera, then runs the camera in follow or timed auto-correct mode. It then pushes the ball
 * through moveBall, toggles speed particles and steers a WalkingClown sprite. Input and pausing
 * stay off until enableInput is called, and pauseUnpause freezes the rigidbody and later restores
 * its saved velocities.
 */
using UnityEngine;
using System.Collections;

public class BallBehaviour : MonoBehaviour {
	public AudioClip buttonClick;
	public GUISkin guiSkin;
	public Texture2D pauseButton;
	public Texture2D pivotButton;
	public Texture2D pivotButtonHilight;
	public Texture2D gray;
	public Texture2D blankPopup;
	
	/// <summary>
	/// Alpha starts at zero so the highlight overlay stays invisible until pulsePivotButton fades
	/// it down from 1.
	/// </summary>
	private Color pivotButtonHighlightColor = new Color(1f, 1f, 1f, 0f);
	private float iconButtonHeight;
	private float iconButtonWidth;
	private bool paused = false;
	public bool allowPause;
	
	private Rigidbody rb;
	private bool inputEnabled;
	private ControlType controlType;
	private Vector3 prePauseVelocity = Vector3.zero;
	private Vector3 prePauseAngVelocity = Vector3.zero;
	/// <summary>
	/// Number of consecutive physics steps with the camera closer than 6 units after which the view
	/// pivots or the pivot icon pulses.
	/// </summary>
	private const int AUTO_CORRECT_LIMIT = 50;
	/// <summary>
	/// Seconds the auto-correct swing lasts; Start also uses this value as the width of the
	/// calibrated tilt band.
	/// </summary>
	private const float AUTO_CORRECT_DURATION = 0.45f;
	
	// side to side
	private const float SIDE_TILT_LIMIT = 0.3f;
	
	// forward/backward
	private float FORWARD_TILT_LIMIT = 2.9f;
	/// <summary>
	/// The defaults give a 0.45-radian band between back and forward tilt, and Start may replace
	/// both from the device's resting angle.
	/// </summary>
	private float BACK_TILT_LIMIT = 2.45f;
	
	private Transform camTransform;
	private bool tableTiltMode;
	
	public enum ControlType {
		touchscreen,
		tilt,
		keys
	}
	
	private CameraFollowType camFollowType;
	public enum CameraFollowType { follow, autoCorrect, none }
	
	private Transform speedParticlesTransf;
	private ParticleEmitter speedParticleEmitter;
	
	private int consecutiveBackwardFrames;
	private float autoCorrectStartAngle;
	private float autoCorrectFinalAngle;
	private float autoCorrectStartTime;
	private float autoCorrectFinalTime;
	/// <summary>
	/// Bearing the camera swings toward, taken as the previous XZ position minus the current one.
	/// </summary>
	private Vector2 autoCorrectDirection;
	
	/// <summary>
	/// XZ positions stored as Vector2, with world z kept in the y component.
	/// </summary>
	private Vector2 position2D = new Vector2(0f, 0f);
	private Vector2 lastPosition = new Vector2(0f, 0f);
	private Vector2 lastClownFramePosition = new Vector2(0f, 0f);
	
	private bool autoPivotEnabled;
	private bool pivotOnNextUpdate;
	
	private bool captureBallDirectionFlag;
	private Vector3 prevBallPosition;
	private WalkingClown walkingClown;
	
	private Vector3 ballToCam;
	public AudioClip[] bumpClips;
	
	private void Start() {
		allowPause = false;
		
		// to compensate for widescreen display
		float widescreenFactor = (4f/3f) / ((float) Screen.width / Screen.height);
		iconButtonHeight = 128f;
		// Example for a 16:9 screen: the factor is (4/3)/(16/9)=0.75, so the 128-unit icon is 96
		// virtual units wide and looks square once GUI.matrix stretches 1024x768 to the screen.
		iconButtonWidth = iconButtonHeight * widescreenFactor;
		
		rb = gameObject.GetComponent<Rigidbody>();
		inputEnabled = false;
		
		lastPosition.x = transform.position.x;
		lastPosition.y = transform.position.z;
		
		lastClownFramePosition.x = transform.position.x;
		lastClownFramePosition.y = transform.position.z;
		
		camFollowType = CameraFollowType.follow;
		
		controlType = ControlType.tilt;
		
		// Forward angle of the device at start; when positive it becomes the top of the tilt band
		// and the bottom sits 0.45 below it, e.g. 2.5 gives a band from 2.05 to 2.5.
		float calibratedTilt = -Mathf.Atan2(Input.acceleration.x, Input.acceleration.z);
		if (calibratedTilt > 0f) {
			FORWARD_TILT_LIMIT = calibratedTilt;
			BACK_TILT_LIMIT = FORWARD_TILT_LIMIT - AUTO_CORRECT_DURATION;
		}
		
		camTransform = Camera.main.transform;
		
		speedParticleEmitter = GameObject.Find("MaxSpeedParticles").GetComponent<ParticleEmitter>();
		speedParticlesTransf = GameObject.Find("MaxSpeedParticles").transform;
		speedParticleEmitter.emit = false;
		
		autoPivotEnabled = DataAdapter.getAutoPivot();
		
		walkingClown = (WalkingClown) FindObjectOfType(typeof(WalkingClown));
	}
	
	public void disableInput() {
		inputEnabled = false;
		allowPause = false;
	}
	
	public void enableInput() {
		inputEnabled = true;
		allowPause = true;
	}
	
	public void setFollowType(CameraFollowType type) {
		camFollowType = type;
	}
	
	private void OnGUI() {
		GUI.skin = guiSkin;
		
		// Scales a fixed 1024x768 layout to the real screen, so every rect below is in virtual
		// coordinates.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 1024f, Screen.height / 768f, 1));
		GUI.DrawTexture(new Rect(1024f - iconButtonWidth, 768f - iconButtonHeight, iconButtonWidth, iconButtonHeight), pivotButton);
		
		// The highlight is drawn over the pivot icon with the pulsing alpha; the color is reset to
		// white afterward so later draws are untinted.
		GUI.color = pivotButtonHighlightColor;
		GUI.DrawTexture(new Rect(1024f - iconButtonWidth, 768f - iconButtonHeight, iconButtonWidth, iconButtonHeight), pivotButtonHilight);
		
		GUI.color = Color.white;
		
		if (paused) {
			GUI.DrawTexture(new Rect(0f, 0f, 1024f, 768f), gray);
			GUI.DrawTexture(new Rect(300f, 250f, 478f, 334f), blankPopup);
			if (GUI.Button(new Rect(390f, 290f, 300f, 125f), "Resume")) {
				AudioSource.PlayClipAtPoint(buttonClick, Camera.main.transform.position);
				pauseUnpause();
			}
			if (GUI.Button(new Rect(390f, 430f, 300f, 120f), "Quit")) {
				AudioSource.PlayClipAtPoint(buttonClick, Camera.main.transform.position);
				Application.LoadLevel("MainMenu");
			}
		}
		
		// Drawn last so the pause icon stays above the gray overlay while paused.
		GUI.DrawTexture(new Rect(0f, 768f - iconButtonHeight, iconButtonWidth, iconButtonHeight), pauseButton);
	}
	
	/// <summary>
	/// Fades alpha from 1 to 0 in sixteen steps of 1/16, one step every 1/16 second, about one
	/// second in all; callers stop it by name first so a new pulse replaces a running one.
	/// </summary>
	private IEnumerator pulsePivotButton() {
		pivotButtonHighlightColor.a = 0f;
		pivotButtonHighlightColor.a = 1f;
		for (int i = 0; i < 16; i++) {
			pivotButtonHighlightColor.a -= 0.0625f;
			yield return new WaitForSeconds(0.0625f);
		}
		pivotButtonHighlightColor.a = 0f;
	}
	
	/// <summary>
	/// Starts a swing only when input is on and no swing is running. The target bearing puts the
	/// camera back along the ball's last step, and the start bearing uses the same atan2(x, z)
	/// convention on ballToCam, so LerpAngle turns the short way.
	/// </summary>
	private void pivotView() {
		if (inputEnabled) {
			if (camFollowType != CameraFollowType.autoCorrect) {
				camFollowType = CameraFollowType.autoCorrect;
				autoCorrectDirection = lastPosition - position2D;
				
				autoCorrectStartTime = Time.time;
				autoCorrectFinalTime = Time.time + AUTO_CORRECT_DURATION;
				
				autoCorrectStartAngle = Mathf.Rad2Deg * Mathf.Atan2(ballToCam.x, ballToCam.z);
				autoCorrectFinalAngle = Mathf.Rad2Deg * Mathf.Atan2(autoCorrectDirection.x, autoCorrectDirection.y);
			}
		}
	}
	
	private void Update() {
		// Mouse y counts from the bottom, so both regions are bottom corners: x below 0.125 and y
		// below 1/6 match a 128-unit square on the 1024x768 layout.
		if (Input.GetMouseButtonDown(0)) { // tap
			float xRatio = Input.mousePosition.x / Screen.width;
			float yRatio = Input.mousePosition.y / Screen.height;
			// pause
			if (xRatio < 0.125f && yRatio < 0.125f * (4f / 3f)) {
				AudioSource.PlayClipAtPoint(buttonClick, Camera.main.transform.position);
				pauseUnpause();
			}
			// pivot
			else if (xRatio > 0.875f && yRatio < 0.125f * (4f / 3f)) {
				AudioSource.PlayClipAtPoint(buttonClick, Camera.main.transform.position);
				// Deferred so pivotView runs in FixedUpdate after position2D and ballToCam have
				// been refreshed.
				pivotOnNextUpdate = true;
			}
		}
	}
	
	private void FixedUpdate() {
		position2D.x = transform.position.x;
		position2D.y = transform.position.z;
		
		// Flattened to the horizontal plane so distance and bearing ignore the camera's height.
		ballToCam = camTransform.position - transform.position;
		ballToCam.y = 0;
		
		if (pivotOnNextUpdate) {
			pivotOnNextUpdate = false;
			pivotView();
		}
	
		// Follow mode keeps the camera 6 units from the ball horizontally and 5 above it; at
		// exactly 6 neither branch runs and the counter is left unchanged.
		if (camFollowType == CameraFollowType.follow) {
			float ballToCamMag = ballToCam.magnitude;
			if (ballToCamMag > 6) {
				Vector3 newOffset = transform.position + ballToCam.normalized * 6;
				newOffset.y = transform.position.y + 5;
				camTransform.position = newOffset;
				consecutiveBackwardFrames = 0;
			}
			else if (ballToCamMag < 6) {
				Vector3 newOffset = transform.position + ballToCam.normalized * 6;
				newOffset.y = transform.position.y + 5;
				camTransform.position = newOffset;

				// Counts steps in which the ball has closed on the camera; after 51 in a row it
				// pivots automatically if auto-pivot is set, otherwise it pulses the pivot icon.
				consecutiveBackwardFrames++;
				if (consecutiveBackwardFrames > AUTO_CORRECT_LIMIT) {
					consecutiveBackwardFrames = 0;
					
					if (autoPivotEnabled) {
						pivotView();
					} else {
						StopCoroutine("pulsePivotButton");
						StartCoroutine("pulsePivotButton");
					}
				}
			}
			camTransform.LookAt(transform);
			Camera.main.transform.LookAt(transform);
			speedParticlesTransf.position = transform.position - new Vector3(0, SIDE_TILT_LIMIT, 0);
		} else if (camFollowType == CameraFollowType.autoCorrect) {
			if (Time.time < autoCorrectFinalTime) {
				// The bearing follows the elapsed fraction of 0.45 s, e.g. halfway from 0° to 90°
				// puts the camera at 45°, 6 units out; once time is up control returns to follow
				// mode with the counter cleared.
				float angle = Mathf.Deg2Rad * Mathf.LerpAngle(autoCorrectStartAngle, autoCorrectFinalAngle, (Time.time - autoCorrectStartTime) / AUTO_CORRECT_DURATION);
				Vector3 newOffset = transform.position + new Vector3(6 * Mathf.Sin(angle), 0, 6 * Mathf.Cos(angle));
				newOffset.y = transform.position.y + 5;
				camTransform.position = newOffset;
			} else {
				camFollowType = CameraFollowType.follow;
				consecutiveBackwardFrames = 0;
			}
			camTransform.LookAt(transform);
			Camera.main.transform.LookAt(transform);
		}
		
		if (inputEnabled) {
			if (controlType == ControlType.tilt) {
				// Side tilt is clamped to ±0.3 and then scaled to ±0.75.
				float sideTilt = Input.acceleration.y;
				if (sideTilt < -SIDE_TILT_LIMIT) sideTilt = -SIDE_TILT_LIMIT;
				else if (sideTilt > SIDE_TILT_LIMIT) sideTilt = SIDE_TILT_LIMIT;
				sideTilt *= 2.5f;
				
				float forwardTilt = -Mathf.Atan2(Input.acceleration.x, Input.acceleration.z);
				// Readings below -1.6 count as full forward tilt, as do readings above the band.
				if (forwardTilt > FORWARD_TILT_LIMIT || forwardTilt < -1.6f)
					forwardTilt = FORWARD_TILT_LIMIT;
				else if (forwardTilt < BACK_TILT_LIMIT)
					forwardTilt = BACK_TILT_LIMIT;
				// Maps the clamped band linearly onto -1..1 and then onto -1.2..1.2; with the
				// defaults, 2.45 gives -1.2, 2.675 gives 0 and 2.9 gives 1.2.
				forwardTilt = 2 * ((forwardTilt - BACK_TILT_LIMIT) / (FORWARD_TILT_LIMIT - BACK_TILT_LIMIT)) - 1;
				forwardTilt *= 1.2f;

				// Strength grows with combined tilt, up to about 0.8 × 1.41 ≈ 1.13.
				float velocity = new Vector2(forwardTilt, sideTilt).magnitude;
				
				moveBall(0.8f * velocity, forwardTilt, sideTilt);
			}
			
			// Arrow keys add fixed-strength pushes on top of any tilt force, and several keys can
			// apply in the same step.
			if (Input.GetKey(KeyCode.LeftArrow)) {
				moveBall(1, 0, 1);
			}
			if (Input.GetKey(KeyCode.RightArrow)) {
				moveBall(1, 0, -1);
			}
			if (Input.GetKey(KeyCode.UpArrow)) {
				moveBall(1, 1, 0);
			}
			if (Input.GetKey(KeyCode.DownArrow)) {
				moveBall(1, -1, 0);
			}
		}
		
		// Particles emit when the ball moved more than about 0.14 units (0.02 squared) since the
		// previous step; lastPosition is updated only after this, so pivotView above still saw the
		// previous step.
		if ((lastPosition - position2D).sqrMagnitude > 0.02f) {
			speedParticleEmitter.emit = true;
		} else {
			speedParticleEmitter.emit = false;
		}
		lastPosition.x = transform.position.x;
		lastPosition.y = transform.position.z;
		
		// Reversed displacement since the clown last advanced; the clown advances only after 0.045
		// units, so slow motion accumulates across steps.
		Vector2 clownFrameVelocity = lastClownFramePosition - new Vector2(transform.position.x, transform.position.z);
		
		if (clownFrameVelocity.magnitude > .045f) {
			float ballToCamAngle = Mathf.Atan2(ballToCam.x, ballToCam.z);
			float ballVelocityAngle = Mathf.Atan2(clownFrameVelocity.x, clownFrameVelocity.y);
			
			// Difference between the camera bearing and the reversed motion, in degrees, wrapped
			// into 0..360 and split into eight 45° sectors; e.g. rolling straight away from the
			// camera gives 0 and angle0, and 90 gives angle6.
			float differenceInAngles = ballToCamAngle - ballVelocityAngle;
			differenceInAngles *= Mathf.Rad2Deg;
			
			while (differenceInAngles < 0) {
				differenceInAngles += 360;
			}
			
			while (differenceInAngles > 360) {
				differenceInAngles -= 360;
			}
			
			if (differenceInAngles > 22.5f && differenceInAngles <= 67.5f) {
				walkingClown.setDirection(WalkingClown.Direction.angle7);
			}
			else if (differenceInAngles > 67.5f && differenceInAngles <= 112.5f) {
				walkingClown.setDirection(WalkingClown.Direction.angle6);
			}
			else if (differenceInAngles > 112.5f && differenceInAngles <= 157.5f) {
				walkingClown.setDirection(WalkingClown.Direction.angle5);
			}
			else if (differenceInAngles > 157.5f && differenceInAngles <= 202.5f) {
				walkingClown.setDirection(WalkingClown.Direction.angle4);
			}
			else if (differenceInAngles > 202.5f && differenceInAngles <= 247.5f) {
				walkingClown.setDirection(WalkingClown.Direction.angle3);
			}
			else if (differenceInAngles > 247.5f && differenceInAngles <= 292.5f) {
				walkingClown.setDirection(WalkingClown.Direction.angle2);
			}
			else if (differenceInAngles > 292.5f && differenceInAngles <= 337.5f) {
				walkingClown.setDirection(WalkingClown.Direction.angle1);
			}
			else {
				walkingClown.setDirection(WalkingClown.Direction.angle0);
			}
			
			walkingClown.advanceFrame();
			
			lastClownFramePosition.x = transform.position.x;
			lastClownFramePosition.y = transform.position.z;
		}
	}
	
	/// <summary>
	/// Unpausing is always allowed, pausing only while allowPause is set; velocities are saved
	/// before the body goes kinematic and written back after it is released.
	/// </summary>
	public void pauseUnpause() {
		if (paused) {
			paused = false;
			Camera.main.GetComponent<GameController>().setTimerRunning(true);
			enableInput();
			rb.isKinematic = false;
			rb.velocity = prePauseVelocity;
			rb.angularVelocity = prePauseAngVelocity;
		}
		else {
			if (allowPause) {
				paused = true;
				Camera.main.GetComponent<GameController>().setTimerRunning(false);
				disableInput();
				prePauseVelocity = rb.velocity;
				prePauseAngVelocity = rb.angularVelocity;
				rb.isKinematic = true;
			}
		}
	}
	
	/// <summary>
	/// u and v are relative to the camera: (1, 0) pushes straight away from it, and the push turns
	/// by atan2(v, u), so (0, 1) is 90° from that; the force magnitude is 112 × strength.
	/// </summary>
	private void moveBall(float strength, float u, float v) {
        // makes the ball perpendicular to the camera angle
        // this is the angle that the vector (u, v) should travel in order for it to be
        // perpendicular to the vector from the camera to the ball
		float cameraBallAngle = Mathf.Atan2(v, u);
		
		// angle the ball - camera vector is facing
		Vector3 ballToCam = camTransform.position - transform.position;
		ballToCam.y = 0;
		float cameraAngle = Mathf.Atan2(-ballToCam.z, -ballToCam.x);
		
		// add both of those angles to find the angle of the force applied to the ball
		cameraBallAngle += cameraAngle;
		
		// take the angle, find a point on the unit circle. that point is used in determining the scalar for the final vector
		float ux = strength * 112f * Mathf.Cos(cameraBallAngle);
		float uy = strength * 112f * Mathf.Sin(cameraBallAngle);
		
		rb.AddForce(new Vector3(ux, 0, uy));
	}
	
	private void OnCollisionEnter(Collision collision) {
		// Bump sounds play at most once per 1.5 s and need a horizontal impact speed above 3 with
		// a vertical relative speed below 3; since lastBoingSound starts at 0, none play in the
		// first 1.5 s of Time.time.
		if (Time.time < lastBoingSound + 1.5f) {
			return;
		}
		
		float velocity = Mathf.Sqrt(collision.relativeVelocity.x * collision.relativeVelocity.x + collision.relativeVelocity.z * collision.relativeVelocity.z);
		if (velocity > 3f && collision.relativeVelocity.y < 3f) {
			// The int overload of Random.Range excludes its upper bound, so choice indexes within
			// bumpClips.
			int choice = Random.Range(0, bumpClips.Length);
			AudioSource.PlayClipAtPoint(bumpClips[choice], Camera.main.transform.position, MusicPlayer.volume);
			lastBoingSound = Time.time;
		}
	}
	
	float lastBoingSound = 0f;
}
