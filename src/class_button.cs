/*
 * Draws an invisible GUI button over the screen area covered by this object's scaled quad, and on
 * a click shows or hides tweens, plays a sound, writes PlayerPrefs keys and opens links. A click
 * sets a flag that the Listener coroutine polls every 0.1 s to load a scene and pay a cost from a
 * PlayerPrefs balance. Start pins the object to screen edges once, then re-checks PlayerPrefs
 * every second to choose its texture. OnGUI and Reposition need the main camera, which Start looks
 * up first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class class_button:MonoBehaviour{
	// TAG
	public string[] textureTag;
	public Texture[] textureImage;
	public float[] textureId;
	public string onClickTag;
	public float onClickTagId;
	public string onClickTag1;
	public float onClickTagId1;
	public string onClickTag2;
	public float onClickTagId2;
	public string onClickTag3;
	public float onClickTagId3;
	public string onClickTag4;
	public float onClickTagId4;
	public string onClickTagStr;
	public string onClickTagStrId;
	
	public string onClickLoad;
	public string onClickLoadTag;
	public string onClickFB;
	public string onClickURL;
	
	/// <summary>
	/// PlayerPrefs key holding a balance; onClickPassingValue is the cost. An empty key makes every
	/// click allowed.
	/// </summary>
	public string onClickPassingTag;
	public float onClickPassingValue;
	public TextMesh onClickPassingText;
	
	public class_tween[] objectTweenEnable;
	public class_tween[] objectTweenDisable;
	
	// CONTROL
	public GUIStyle myStyle;
	
	public Vector2 offset;
	public bool positionLeft = false;
	public bool positionRight = false;
	public bool positionBottom = false;
	public bool positionTop = false;
	
	public bool onetime = false;
	
	public bool debugDeleteSave = false;
	
	// PRIVATE
	bool clicked;
	
	private Vector3 p1;  
 	private Vector3 p2;  
 	private Vector3 screenPosP1;  
 	private Vector3 screenPosP2;
	
	private GameObject gc;
	
	public GameObject fortumo;
	
	/// <summary>
	/// Each flag moves the object to that screen edge, then back by half its scale so its edge
	/// lines up with the screen edge. For example, a left edge at world x -5 and a scale of 2 give
	/// x = -4. Horizontal edges and offset.x use localPosition, but offset.y is added in world
	/// space.
	/// </summary>
	public virtual void Reposition(){
		if(positionLeft){
			float posX = gc.camera.ScreenToWorldPoint(Vector3.zero).x;
			Vector3 tempPos = transform.localPosition;
			tempPos.x = posX;
			transform.localPosition = tempPos;
			
			posX = transform.localPosition.x+transform.localScale.x/2;
			tempPos = transform.localPosition;
			tempPos.x = posX;
			transform.localPosition = tempPos;
		}
		
		if(positionRight){
			float posX = gc.camera.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x;
			Vector3 tempPos = transform.localPosition;
			tempPos.x = posX;
			transform.localPosition = tempPos;
			
			posX = transform.localPosition.x-transform.localScale.x/2;
			tempPos = transform.localPosition;
			tempPos.x = posX;
			transform.localPosition = tempPos;
		}
		
		if(positionBottom){
			float posY = gc.camera.ScreenToWorldPoint(Vector3.zero).y;
			Vector3 tempPos = transform.localPosition;
			tempPos.y = posY;
			transform.localPosition = tempPos;
			
			posY = transform.localPosition.y+transform.localScale.y/2;
			tempPos = transform.localPosition;
			tempPos.y = posY;
			transform.localPosition = tempPos;
		}
		
		if(positionTop){
			float posY = gc.camera.ScreenToWorldPoint(new Vector3(0,Screen.height,0)).y;
			Vector3 tempPos = transform.localPosition;
			tempPos.y = posY;
			transform.localPosition = tempPos;
			
			posY = transform.localPosition.y-transform.localScale.y/2;
			tempPos = transform.localPosition;
			tempPos.y = posY;
			transform.localPosition = tempPos;
		}
		
		if(offset.x != 0){
			float tempX = transform.localPosition.x+offset.x;
			Vector3 tempPos = transform.localPosition;
			tempPos.x = tempX;
			transform.localPosition = tempPos;
		}
		
		if(offset.y != 0){
			float tempY = transform.position.y+offset.y;
			Vector3 tempPos = transform.position;
			tempPos.y = tempY;
			transform.position = tempPos;
		}
	}
	
	public virtual IEnumerator Start(){
		gc = GameObject.FindWithTag("MainCamera");
		
		// Repositioning runs only after the first frame has ended.
		yield return new WaitForEndOfFrame();
		Reposition();
		
		StartCoroutine(Listener());
		
		while(true){
			// Entries are checked in order, so when several match, the last one sets the texture.
			if(textureTag.Length != 0)
				for (int i = 0; i < textureTag.Length; i++)
					if(PlayerPrefs.GetFloat(textureTag[i]) == textureId[i])
						renderer.material.mainTexture = textureImage[i];
				
			yield return new WaitForSeconds(1f);
		}
	}
	
	/// <summary>
	/// With an AudioSource present, the scene load waits until the click sound stops. The cost is
	/// paid here, not in OnGUI. For example, a cost of 50 against a stored 120 leaves 70, and the
	/// key object name + "badge" is set to 1.
	/// </summary>
	public virtual IEnumerator Listener(){
		while (true){
			if(clicked)
				if(!string.IsNullOrEmpty(onClickLoad) || !string.IsNullOrEmpty(onClickLoadTag))
					if(gameObject.GetComponent("AudioSource") as AudioSource){
						if(!audio.isPlaying)
							if(onClickPassingValue <= PlayerPrefs.GetFloat(onClickPassingTag) || string.IsNullOrEmpty(onClickPassingTag)){
								if(!string.IsNullOrEmpty(onClickLoad))
									Application.LoadLevel(onClickLoad);
								if(!string.IsNullOrEmpty(onClickLoadTag))
									Application.LoadLevel(PlayerPrefs.GetString(onClickLoadTag));
								if(!string.IsNullOrEmpty(onClickPassingTag)){
									PlayerPrefs.SetFloat(onClickPassingTag, PlayerPrefs.GetFloat(onClickPassingTag) - onClickPassingValue);
									PlayerPrefs.SetFloat(gameObject.name+"badge",1f);
								}
							}
					}else{
						if(onClickPassingValue <= PlayerPrefs.GetFloat(onClickPassingTag) || string.IsNullOrEmpty(onClickPassingTag)){
							if(!string.IsNullOrEmpty(onClickLoad))
								Application.LoadLevel(onClickLoad);
							if(!string.IsNullOrEmpty(onClickLoadTag))
								Application.LoadLevel(PlayerPrefs.GetString(onClickLoadTag));
							if(!string.IsNullOrEmpty(onClickPassingTag)){
								PlayerPrefs.SetFloat(onClickPassingTag, PlayerPrefs.GetFloat(onClickPassingTag) - onClickPassingValue);
								PlayerPrefs.SetFloat(gameObject.name+"badge",1f);
							}
						}
					}
					
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	public virtual void OnGUI(){
		// The corners come from position ± half of lossyScale, so the hit area matches a unit quad
		// scaled by the transform.
		p1.x = transform.position.x - transform.lossyScale.x/2;
		p1.y = transform.position.y - transform.lossyScale.y/2;
		p1.z = transform.position.z;
		p2.x = transform.position.x + transform.lossyScale.x/2;
		p2.y = transform.position.y + transform.lossyScale.y/2;
		p2.z = transform.position.z;
		
		screenPosP1 = gc.camera.WorldToScreenPoint(p1);
		screenPosP2 = gc.camera.WorldToScreenPoint(p2);
		
		// GUI space has its origin at the top left, so y is Screen.height minus the upper corner's
		// screen y. A lossyScale.x of zero or less draws no button.
		if(transform.lossyScale.x > 0)
			if(GUI.Button(new Rect(screenPosP1.x, Screen.height - screenPosP2.y,screenPosP2.x-screenPosP1.x,screenPosP2.y-screenPosP1.y), string.Empty, myStyle)){
				// SHOW AND HIDE OBJECTS
				for (int i = 0; i < objectTweenEnable.Length; i++)
					objectTweenEnable[i].Show();
				for (int i = 0; i < objectTweenDisable.Length; i++)
					objectTweenDisable[i].Hide();
					
				// AUDIO
				if(gameObject.GetComponent("AudioSource") as AudioSource)
					audio.Play();
						
				clicked = true;
				
				// TAG
				if(onClickPassingValue <= PlayerPrefs.GetFloat(onClickPassingTag) || string.IsNullOrEmpty(onClickPassingTag)){
					if(debugDeleteSave){
						PlayerPrefs.DeleteAll();
						Application.LoadLevel("menu");
					}
					if(!string.IsNullOrEmpty(onClickTag))
						PlayerPrefs.SetFloat(onClickTag, onClickTagId);
					if(!string.IsNullOrEmpty(onClickTag1))
						PlayerPrefs.SetFloat(onClickTag1, onClickTagId1);
					if(!string.IsNullOrEmpty(onClickTag2))
						PlayerPrefs.SetFloat(onClickTag2, onClickTagId2);
					if(!string.IsNullOrEmpty(onClickTag3))
						PlayerPrefs.SetFloat(onClickTag3, onClickTagId3);
					if(!string.IsNullOrEmpty(onClickTag4))
						PlayerPrefs.SetFloat(onClickTag4, onClickTagId4);
						
					if(!string.IsNullOrEmpty(onClickTagStr))
						PlayerPrefs.SetString(onClickTagStr, onClickTagStrId);
				}else{
					((Animator)this.fortumo.GetComponent(typeof(Animator))).SetTrigger("buy");
				}
				
				if(!string.IsNullOrEmpty(onClickURL))
					Application.OpenURL("http://"+onClickURL);
					
				if(!string.IsNullOrEmpty(onClickFB))
					Application.OpenURL("fb://"+onClickFB);
				
				// Setting life to 0 on this object's own tween.
				if(gameObject.GetComponent("class_tween"))
					((class_tween)gameObject.GetComponent("class_tween")).life = 0;
			}
	}
}
