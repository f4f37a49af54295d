/*
 * Drives a four-wheel car through Unity WheelColliders, either by following the next waypoint of a
 * racer component (AI) or from keyboard axes, device tilt and touch buttons set through the
 * event_button methods. Update sets steering and rear-wheel motor torque, then syncs engine audio,
 * tyre meshes and skid particles. It also scales torque by pitch and caps wheel RPM. Start sets
 * global gravity and frame rate, disables the collider for two seconds and keeps reading options
 * from PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class m:MonoBehaviour{
	public bool AI;
	public bool disabled;
	
	public WheelCollider wheelfr;
	public WheelCollider wheelfl;
	public WheelCollider wheelrr;
	public WheelCollider wheelrl;
	public Transform tyrefr;
	public Transform tyrefl;
	public Transform tyrerr;
	public Transform tyrerl;
	public float torque = 300;
	public float maxRPM = 150;
	public float braking = 20;
	public float turning = 20;
	public Vector3 centerOfMass;
	public AudioSource audioEngine;
	public AudioSource audioCrash;
	public float audioTransRPM = 50;
	public float audioRamStart = 5.5f;
	public float audioRamEnd = 13;
	public float audioMoveStart = 0.9f;
	public float audioMoveEnd = 4;
	
	private float tyrefrRotation = 0.0f;
	private float tyreflRotation = 0.0f;
	private float tyrerrRotation = 0.0f;
	private float tyrerlRotation = 0.0f; 
	private GameObject player;
	private float touchSteer = 0.0f;
	private bool touchBool;
	private float hand = 1f;
	private float steer = 0;
	private float tiltEnable = 0;
	private bool chase;
	/// <summary>
	/// Base torque saved in Start; torque is recomputed from it each frame according to pitch.
	/// </summary>
	private float _torque = 0;
	
	private bool isAccelerate = false;
	private bool isBrake = false;
	private bool isTurnRight = false;
	private bool isTurnLeft = false;
	
	private int waiting;
	
	public virtual IEnumerator Start(){
		// Global setting: it changes gravity for every rigidbody in the scene, not only this car.
		Physics.gravity = new Vector3(0,-30,0);
		Application.targetFrameRate = 60;
		
		_torque = torque;
		
		tiltEnable = PlayerPrefs.GetFloat("option_tilt");
		
		player = GameObject.FindWithTag("Player");
		
		((BoxCollider)GetComponent(typeof(BoxCollider))).center =  new Vector3(0,0.3f,0);
		((BoxCollider)GetComponent(typeof(BoxCollider))).size =  new Vector3(1f,0.7f,1.5f);
		
		collider.enabled = false;
		
		yield return new WaitForSeconds(2);
		
		collider.enabled = true;
		
		while(true){
			hand = PlayerPrefs.GetFloat("option_hand");
			
			yield return new WaitForSeconds(1);
		}
	}
	
	/// <summary>
	/// Held-state setters for on-screen buttons; each flag stays set until called again with false.
	/// </summary>
	public void event_button_accelerator(bool val){ isAccelerate = val; }
	public void event_button_brake(bool val){ isBrake = val; }
	public void event_button_turn_right(bool val){ isTurnRight = val; }
	public void event_button_turn_left(bool val){ isTurnLeft = val; }
	
	public virtual void Update(){
		if(Time.timeScale == 0)
			audio.volume = 0;
		else
			audio.volume = 0.5f;
			
		rigidbody.centerOfMass = centerOfMass;
		
		Vector3 relativePoint;
		float tempX;
		float distance;
		float relativeX;
		if(!disabled){
			if(AI){
				// AI
				relativePoint = new Vector3();
				
				// The target is flattened to the car's own height, so only the horizontal
				// direction counts. relativeX is the lateral share of that direction, in [-1, 1].
				// For example, 3 right and 4 ahead give distance 5 and relativeX 0.6, so the front
				// wheels steer 12° with turning 20 and the rear wheels steer -6°.
				if(((racer)transform.GetComponent(typeof(racer))).next)
					relativePoint = transform.InverseTransformPoint(new Vector3(((racer)transform.GetComponent(typeof(racer))).next.transform.position.x,transform.position.y,((racer)transform.GetComponent(typeof(racer))).next.transform.position.z));
					
				distance = relativePoint.magnitude;
				if(distance == 0)
					distance = 0.01f;
				
				relativeX = relativePoint.x/distance;
				
				// steering
				wheelfr.steerAngle = relativeX*turning;
				wheelfl.steerAngle = relativeX*turning;
				wheelrr.steerAngle = relativeX/2*-turning;
				wheelrl.steerAngle = relativeX/2*-turning;
				
				wheelrr.motorTorque = torque;
				wheelrl.motorTorque = torque;
				
				// Counts Update calls spent below 0.5 speed; after more than 60 of them (about one
				// second at 60 fps) the car is moved to the previous waypoint.
				if(rigidbody.velocity.magnitude < 0.5f){
					waiting++;
					if(((racer)GetComponent(typeof(racer))).previous && waiting > 60){
						transform.position = ((racer)GetComponent(typeof(racer))).previous.transform.position;
						waiting = 0;
					}
				}else{
					waiting = 0;
				}
			}else{
				// Player
				
				wheelrr.motorTorque = Input.GetAxis("Vertical") * torque;
				wheelrl.motorTorque = Input.GetAxis("Vertical") * torque;
					
				wheelfr.steerAngle = Input.GetAxis("Horizontal")*turning;
				wheelfl.steerAngle = Input.GetAxis("Horizontal")*turning;
				wheelrr.steerAngle = Input.GetAxis("Horizontal")/2*-turning;
				wheelrl.steerAngle = Input.GetAxis("Horizontal")/2*-turning;
				
				// Tilt replaces key steering only when option_tilt is 2 and no horizontal key is
				// held.
				if(tiltEnable == 2 && Input.GetAxis("Horizontal") == 0){
					tempX = -Input.acceleration.x;
					wheelfr.steerAngle = tempX*2*-turning;
					wheelfl.steerAngle = tempX*2*-turning;
					wheelrr.steerAngle = tempX*2*turning/2;
					wheelrl.steerAngle = tempX*2*turning/2;
				}
						
				// Touch buttons are applied after the axes and override them. Brake wins over
				// accelerate, and left wins over right when both are held. touchSteer climbs 0.05
				// per frame to about 1 and falls back once no turn button is held.
				touchBool = false;
				if(isAccelerate){
					wheelrr.motorTorque = torque;
					wheelrl.motorTorque = torque;
				}
				if(isBrake){
					wheelrr.motorTorque = -torque;
					wheelrl.motorTorque = -torque;
				}
				if(isTurnRight){
					wheelfr.steerAngle = touchSteer*turning;
					wheelfl.steerAngle = touchSteer*turning;
					wheelrr.steerAngle = touchSteer*-turning/2;
					wheelrl.steerAngle = touchSteer*-turning/2;
					
					if(touchSteer < 1)
						touchSteer += 0.05f;
						
					touchBool = true;
				}
				if(isTurnLeft){
					wheelfr.steerAngle = touchSteer*-turning;
					wheelfl.steerAngle = touchSteer*-turning;
					wheelrr.steerAngle = touchSteer*turning/2;
					wheelrl.steerAngle = touchSteer*turning/2;
					
					if(touchSteer < 1)
						touchSteer += 0.05f;
					
					touchBool = true;
				}
				if(!touchBool && touchSteer > 0)
					touchSteer -= 0.05f;
			}
		}
		
		wheelrr.brakeTorque = 0;
		wheelrl.brakeTorque = 0;
		
		// Above audioTransRPM the clip loops between audioRamStart and audioRamEnd with pitch
		// rpm/250 + 0.1 (150 rpm gives 0.7). Below it, the clip loops between audioMoveStart and
		// audioMoveEnd at a fixed pitch of 0.7.
		if(wheelfr.rpm > audioTransRPM){
			if(audioEngine.time < audioRamStart)
				audioEngine.time = audioRamStart;
				
			if(audioEngine.time > audioRamEnd)
				audioEngine.time = audioRamStart;
				
			audioEngine.pitch = (wheelfr.rpm / 250) + 0.1f;
		}else{
			if(audioEngine.time > audioMoveEnd)
				audioEngine.time = 0;
				
			if(audioEngine.time < audioMoveStart)
				audioEngine.time = audioMoveStart;
				
			audioEngine.pitch = 0.7f;
		}
		
		// rpm × 360 / 60 gives degrees per second, and deltaTime turns that into degrees this
		// frame. The 0.6 factor slows the visible spin.
		tyrefrRotation += Time.deltaTime * wheelfr.rpm*360/60;
		tyrefr.localRotation = Quaternion.Euler(tyrefrRotation*0.6f, wheelfr.steerAngle, 0);
		
		tyreflRotation += Time.deltaTime * wheelfl.rpm*360/60;
		tyrefl.localRotation = Quaternion.Euler(tyreflRotation*0.6f, wheelfl.steerAngle, 0);
		
		tyrerrRotation += Time.deltaTime * wheelrr.rpm*360/60;
		tyrerr.localRotation = Quaternion.Euler(tyrerrRotation*0.6f, wheelrr.steerAngle, 0);
		
		tyrerlRotation += Time.deltaTime * wheelrl.rpm*360/60;
		tyrerl.localRotation = Quaternion.Euler(tyrerlRotation*0.6f, wheelrl.steerAngle, 0);
		
		UpdateWheelHeight(tyrefr,wheelfr);
		UpdateWheelHeight(tyrefl,wheelfl);
		UpdateWheelHeight(tyrerr,wheelrr);
		UpdateWheelHeight(tyrerl,wheelrl);
		
		// Emission is switched on only if the rear-right wheel touches ground. While airborne with
		// a sharp turn, the particles keep their last state.
		if(wheelrr.rpm > 100 && (wheelfr.steerAngle > 10 || wheelfr.steerAngle < -10)){
				WheelHit skidHit = new WheelHit();
				if(wheelrr.GetGroundHit(out skidHit)){
					((transform.FindChild("TyreRearLeft").particleSystem)).enableEmission = true;
					((transform.FindChild("TyreRearRight").particleSystem)).enableEmission = true;
				}
		}else{
			((transform.FindChild("TyreRearLeft").particleSystem)).enableEmission = false;
			((transform.FindChild("TyreRearRight").particleSystem)).enableEmission = false;
		}
		
		// Pitch is read as an angle from level (350° counts as 10°), and torque drops linearly:
		// 30° halves it and 60° removes it. The result takes effect on the next frame's torque
		// assignment.
		if(transform.localEulerAngles.x > 180)
			torque = _torque - (360 - transform.localEulerAngles.x)/60*_torque;
		else
			torque = _torque - transform.localEulerAngles.x/60*_torque;
		
		WheelHit hit = new WheelHit();
		if(wheelrr.GetGroundHit(out hit))
			rigidbody.drag = 1;
		else
			rigidbody.drag = 0;
		
		// Cuts drive when forward wheel speed exceeds maxRPM, or when reverse speed goes past -100
		// rpm while torque still pushes backward.
		if(wheelrr.rpm > maxRPM || wheelrl.rpm > maxRPM)
			if(wheelrr.motorTorque > 0){
				wheelrr.motorTorque = 0;
				wheelrl.motorTorque = 0;
			}
			
		if(wheelrr.rpm < -100 || wheelrl.rpm < -100)
			if(wheelrr.motorTorque < 0){
				wheelrr.motorTorque = 0;
				wheelrl.motorTorque = 0;
			}
	}
	
	public virtual void OnCollisionEnter(Collision collision)
	{
    	if(collision.relativeVelocity.magnitude > 15)
			if(audioCrash)
				audioCrash.Play();
	}
	
	/// <summary>
	/// When grounded, the mesh eases in world space toward 1.3 above the contact point. When
	/// airborne, it eases in local space toward a small drop based on suspensionDistance, at a
	/// third of the speed.
	/// </summary>
	public virtual void UpdateWheelHeight(Transform wheelTransform, WheelCollider collider){
		Vector3 tempPos = new Vector3();
		
		WheelHit hit;
        if (collider.GetGroundHit(out hit))
        {
			tempPos.x = collider.transform.position.x;
			tempPos.z = collider.transform.position.z;
			tempPos.y = hit.point.y + 1.3f;
			wheelTransform.position = Vector3.Lerp(wheelTransform.position, tempPos, Time.deltaTime * 30f);
		}else{
			tempPos.x = collider.transform.localPosition.x;
			tempPos.z = collider.transform.localPosition.z;
			tempPos.y = (-collider.suspensionDistance)/20;
			wheelTransform.localPosition = Vector3.Lerp(wheelTransform.localPosition, tempPos, Time.deltaTime * 10f);
		}
	}
	
	/// <summary>
	/// True only when pos lies strictly inside the rectangle. pos is in bottom-origin screen
	/// coordinates and the rectangle in top-origin coordinates, hence Screen.height - pos.y.
	/// </summary>
	public virtual bool Button(Vector2 pos, float x, float y, float width, float height){
		return !(pos.x <= x || pos.x >= x + width || (Screen.height - pos.y) <= y || (Screen.height - pos.y) >= y + height) ;
	}
}
