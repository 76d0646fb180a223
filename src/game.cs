using UnityEngine;

/// <summary>
/// Per-level controller. Failure (crash, lost cargo, time) or success only raises flags; Update
/// then waits timerDelay seconds before reloading or advancing, so the result screen stays visible.
/// </summary>
public class game : MonoBehaviour {

	private bool restartLevel;
	private bool nextLevel;
	private bool setTimer;
	private float timer;
	public float timerDelay;
	private bool runTimer=true;
	public float timeLeft; // the time left
	private int min; // the time in minutes left
	private int sec; // the time in seconds left
	public GUISkin skin; // the skin used to draw the game's labels
	private bool outOfTime; // the player has ran out of time
	private bool crashed; // the player has crashed their vehicle
	private bool cargoLost; // the player has lost some/all of their cargo
	private GameObject trailerObject; // the trailer object if available in the scene
	private GameObject carObject; // the car objet
	[HideInInspector]
	public bool carParked; // is the car in the parking zone
	[HideInInspector]
	public bool trailerParked; // is the trailer in the parking zone
	private Car carScript;
	private bool isTrailer; // is there a trailer
	[HideInInspector]
	public bool connected; // are the trailer and car connected
	private bool help; // show help screen
	public Texture2D connectedTex;
	public Texture2D disConnectedTex;
	public bool loading;
	public Texture loadingTexture;
	public float size = 70;
	private float rotAngle;
	public float rotSpeed = 300;

	void Awake () {

		// The scene must hold an object tagged "car" that has a Car component.
		carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();//car script for the clear function

	}
	
	// Use this for initialization
	void Start () {
		
		// a level has a trailer when the scene holds an object tagged "trailer"
		trailerObject = GameObject.FindGameObjectWithTag("trailer");
		isTrailer = trailerObject != null;
	}
	
	// Update is called once per frame
	void Update () {
	
		// TIME CODE
		int currentLevel;
		
		currentLevel = Application.loadedLevel;
		
		//***********LEVEL COMPLETE - SCORES NEXT LEVEL - SHOW COMPLETE TEXT UNTIL TIMER RUNS OUT - LOAD NEXT LEVEL ******************
		
		// LOAD THE NEXT SCENE
		
		// return the minutes
		min= (int)(timeLeft/60); // convert seconds to minutes
		// Example: timeLeft 125.7 gives min 2 and sec 5. These use the value from before this
		// frame's countdown, so the display is one frame behind.
		sec = (int)(timeLeft%60);// convert seconds to seconds
		
		// count down the timer (time limit for completing the level)
		if(runTimer) {
		
			if(timeLeft>0){
				// Counts down by real frame time; once it reaches 0 it is clamped and OutOfTime
				// runs.
				timeLeft-=1*Time.deltaTime;
			} else {
				timeLeft=0;
				OutOfTime ();
			}
		}
		
		// set the delay and restart the game
		if (setTimer){
			// make sure the scene doesn't reload too quickly
			if (timer < timerDelay){
				timer += 1*Time.deltaTime;
			} else {
				// Reset so the delay starts from zero if setTimer stays on.
				timer = 0;
				// Restart is checked first, so if a failure and a completion are both flagged, the
				// level reloads instead of advancing.
				if(restartLevel){
					RestartLevel();
				}else if (nextLevel){
					LoadNewLevel();
		        }
			}
		} //************************************************************
		
		// NEXT LEVEL
		// if the car is being towed
		
		if(isTrailer){
			if(carParked && trailerParked){ // when the car and the trailer are both parked									
				//*****************UPDATE SAVED SCORES********************
				if(currentLevel==1){
					// Each completed level stores its own index under its own key; only scene
					// indices 1 to 24 are saved.
					PlayerPrefs.SetInt ("SavedLevel1",1);
				} else if(currentLevel==2){
					PlayerPrefs.SetInt ("SavedLevel2",2);
				} else if(currentLevel==3){
					PlayerPrefs.SetInt ("SavedLevel3",3);
				} else if(currentLevel==4){
					PlayerPrefs.SetInt ("SavedLevel4",4);
				} else if(currentLevel==5){
					PlayerPrefs.SetInt ("SavedLevel5",5);
				} else if(currentLevel==6){
					PlayerPrefs.SetInt ("SavedLevel6",6);
				} else if(currentLevel==7){
					PlayerPrefs.SetInt ("SavedLevel7",7);
				} else if(currentLevel==8){
					PlayerPrefs.SetInt ("SavedLevel8",8);
				} else if(currentLevel==9){
					PlayerPrefs.SetInt ("SavedLevel9",9);
				} else if(currentLevel==10){
					PlayerPrefs.SetInt ("SavedLevel10",10);
				} else if(currentLevel==11){
					PlayerPrefs.SetInt ("SavedLevel11",11);
				} else if(currentLevel==12){
					PlayerPrefs.SetInt ("SavedLevel12",12);
				} else if(currentLevel==13){
					PlayerPrefs.SetInt ("SavedLevel13",13);
				} else if(currentLevel==14){
					PlayerPrefs.SetInt ("SavedLevel14",14);
				} else if(currentLevel==15){
					PlayerPrefs.SetInt ("SavedLevel15",15);
				} else if(currentLevel==16){
					PlayerPrefs.SetInt ("SavedLevel16",16);
				} else if(currentLevel==17){
					PlayerPrefs.SetInt ("SavedLevel17",17);
				} else if(currentLevel==18){
					PlayerPrefs.SetInt ("SavedLevel18",18);
				} else if(currentLevel==19){
					PlayerPrefs.SetInt ("SavedLevel19",19);
				} else if(currentLevel==20){
					PlayerPrefs.SetInt ("SavedLevel20",20);
				} else if(currentLevel==21){
					PlayerPrefs.SetInt ("SavedLevel21",21);
				} else if(currentLevel==22){
					PlayerPrefs.SetInt ("SavedLevel22",22);
				} else if(currentLevel==23){
					PlayerPrefs.SetInt ("SavedLevel23",23);
				} else if(currentLevel==24){
					PlayerPrefs.SetInt ("SavedLevel24",24);
				}
				//**************************************************
				NextLevel();
			}
		} else if (carParked){ // else if its only a car
			//*****************UPDATE SAVED SCORES********************
			if(currentLevel==1){
				PlayerPrefs.SetInt ("SavedLevel1",1);
			} else if(currentLevel==2){
				PlayerPrefs.SetInt ("SavedLevel2",2);
			} else if(currentLevel==3){
				PlayerPrefs.SetInt ("SavedLevel3",3);
			} else if(currentLevel==4){
				PlayerPrefs.SetInt ("SavedLevel4",4);
			} else if(currentLevel==5){
				PlayerPrefs.SetInt ("SavedLevel5",5);
			} else if(currentLevel==6){
				PlayerPrefs.SetInt ("SavedLevel6",6);
			} else if(currentLevel==7){
				PlayerPrefs.SetInt ("SavedLevel7",7);
			} else if(currentLevel==8){
				PlayerPrefs.SetInt ("SavedLevel8",8);
			} else if(currentLevel==9){
				PlayerPrefs.SetInt ("SavedLevel9",9);
			} else if(currentLevel==10){
				PlayerPrefs.SetInt ("SavedLevel10",10);
			} else if(currentLevel==11){
				PlayerPrefs.SetInt ("SavedLevel11",11);
			} else if(currentLevel==12){
				PlayerPrefs.SetInt ("SavedLevel12",12);
			} else if(currentLevel==13){
				PlayerPrefs.SetInt ("SavedLevel13",13);
			} else if(currentLevel==14){
				PlayerPrefs.SetInt ("SavedLevel14",14);
			} else if(currentLevel==15){
				PlayerPrefs.SetInt ("SavedLevel15",15);
			} else if(currentLevel==16){
				PlayerPrefs.SetInt ("SavedLevel16",16);
			} else if(currentLevel==17){
				PlayerPrefs.SetInt ("SavedLevel17",17);
			} else if(currentLevel==18){
				PlayerPrefs.SetInt ("SavedLevel18",18);
			} else if(currentLevel==19){
				PlayerPrefs.SetInt ("SavedLevel19",19);
			} else if(currentLevel==20){
				PlayerPrefs.SetInt ("SavedLevel20",20);
			} else if(currentLevel==21){
				PlayerPrefs.SetInt ("SavedLevel21",21);
			} else if(currentLevel==22){
				PlayerPrefs.SetInt ("SavedLevel22",22);
			} else if(currentLevel==23){
				PlayerPrefs.SetInt ("SavedLevel23",23);
			} else if(currentLevel==24){
				PlayerPrefs.SetInt ("SavedLevel24",24);
			}
			//**************************************************
			NextLevel();
		}//********************************************************		
		
		
		//CONTROLS
			
		// RESTART THE SCENE
		if(Input.GetKeyDown(KeyCode.R)){
			// Reloads at once, skipping the result delay.
			RestartLevel();
		}
						
	    // SHOW HELP
		if(Input.GetKeyUp(KeyCode.Escape)){
			// Toggles on key release, so holding Escape flips it only once.
			if(help){
				help = false;
			} else {
				help = true;
			}
		}
		
		
	}
	
	//the player invoked the time limit end game
	
	public virtual void OutOfTime (){
		outOfTime = true;
		setTimer = true;	
		restartLevel = true;
		// Stopping the countdown keeps OutOfTime from firing again on later frames.
		runTimer=false; //end timer
		
		// GIVE THE USER A FEW SECONDS TO REVERSE
		carScript.OutOfTime();
	}
	
	// the player lost all their cargo
	public virtual void CargoLost (){
		cargoLost = true;
		setTimer = true;	
		restartLevel = true;
		runTimer=false; //end timer	
	}
	
	//the player crashed the car
	public virtual void Crashed (){
		crashed = true;
		setTimer = true;	
		restartLevel = true;
		runTimer=false; //end timer
	}
	
	//the player has successfully completed the scene
	public virtual void NextLevel (){ 	
		// restartLevel is left untouched, so an earlier failure still wins in Update.
		nextLevel = true;
		setTimer = true;
		runTimer=false; //end timer
		carScript.Clear();
	}
	
	//reload the current level
	public virtual void RestartLevel (){
		// Alternate calls act differently: the first sets loading and reloads, the next only
		// clears the flag without loading.
		if(loading){
			loading = false;
		} else {
			loading = true;
			Application.LoadLevel(Application.loadedLevel);
		}
	}
	//called when the level is complete - load next level
	public virtual void LoadNewLevel (){
		int totalLevels;
		int currentLevel;
		
		totalLevels = Application.levelCount;
		currentLevel = Application.loadedLevel;
		
		// Example: levelCount 10 gives indices 0..9 and totalLevels 9; level 8 loads 9, and level
		// 9, the last, wraps back to scene 0.
		totalLevels = totalLevels-1; //minus the home level - starts at 0
		if(currentLevel<totalLevels){
			if(loading){
				loading = false;
			} else {
				loading = true;
				Application.LoadLevel(currentLevel+1);
			}
		} else { //start back at the beginning
			// The wrap to scene 0 loads whether or not loading is set and leaves the flag
			// unchanged.
			Application.LoadLevel(0);		
		}
	}
			
	void OnGUI () {
		
        // Labels below use named styles ("time", "crashed" and others) looked up in this skin.
        GUI.skin = skin;
				
		// DISPLAY THE COUNTDOWN TIMER
		string timeString = FormatTime(); // convert the time to string format
		GUI.Label (new Rect(-300,0, 200, 30 ), timeString, "time" ); // show the time	
		
		// SHOW PARKING GRAPHICS
		if(!carParked){
			GUI.Label (new Rect(10,420, 118.666664F, 38.666668F ), string.Empty, "nexchange" );
		} else {
			GUI.Label (new Rect(10,420, 118.666664F, 38.666668F ), string.Empty, "xchange" );	
		}
		
		// if trailer, display the status of the connection
		if(isTrailer){
			if(connected){
				if(!trailerParked){
					GUI.Label (new Rect(10,475, 50, 50 ), string.Empty, "curved1" );	
				} else {
					GUI.Label (new Rect(10,475, 50, 50 ), string.Empty, "curved2" );
				}
			} else {
				if(!trailerParked){
					GUI.Label (new Rect(10,475, 50, 50 ), string.Empty, "curved3" );		
				} else {
					GUI.Label (new Rect(10,475, 50, 50 ), string.Empty, "curved4" );		
				}
			}
		}
		
		// switch and connect buttons
		if(connected){
			// Looked up by name on every GUI event; the scene needs a "Connect Pad" object with a
			// GUITexture.
			GameObject.Find("Connect Pad").GetComponent<GUITexture>().texture = connectedTex;
		} else {
			GameObject.Find("Connect Pad").GetComponent<GUITexture>().texture = disConnectedTex;
		}
				
		// SHOW FAIL SCREENS
		if (crashed ){ // YOUR CAR HAS CRASHED	
			// Integer centring, e.g. a 1024-wide screen gives x = (1024-438)/2 = 293. Only one
			// failure screen shows: crashed, then out of time, then cargo lost.
			GUI.Label (new Rect((Screen.width-438)/2,(Screen.height-65)/2, 438 , 65 ), string.Empty, "crashed" );	
		}else if(outOfTime){ // YOUR ARE OUT OF TIME
			GUI.Label (new Rect((Screen.width-624)/2,(Screen.height-65)/2, 624 , 65 ), string.Empty, "outoftime" );	
		}else if(cargoLost){ // YOU HAVE LOST YOUR CARGO
			GUI.Label (new Rect((Screen.width-576)/2,(Screen.height-65)/2, 576 , 65 ), string.Empty, "cargolost" );	
		}
		
		// SHOW PASS SCREEN
		if (nextLevel ){ // YOU HAVE COMPLETED THIS LEVEL		
			// Drawn whenever the level is complete, even on top of a failure screen.
			GUI.Label (new Rect((Screen.width-454)/2,(Screen.height-94)/2, 454 , 94 ), string.Empty, "clear" );
		}
		
		// show help screen
		if(help){
			GUI.Label (new Rect(0,0, Screen.width, Screen.height ), string.Empty, "help" );
		}
		
		// show loading screen
		if(loading){
			// Square of side size, centred on screen.
			GUI.DrawTexture(new Rect((Screen.width-size)/2,(Screen.height-size)/2,size,size),loadingTexture);
		}
		
	}
	
	 //format the timeleft into a string
	public virtual string FormatTime (){
		string t = null;
		// Pads to two digits, e.g. 65 seconds gives "01:05"; 100 minutes or more prints three
		// minute digits.
		if (min < 10){
			t = "0" + min.ToString() + ":";
		} else {
			t = min.ToString() + ":";
		}
		if(sec < 10){
			t = t + "0" + sec.ToString();
		} else {
			t = t + sec.ToString();
		}
		return t;
	}
}
