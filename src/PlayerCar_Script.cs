using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using System;
/// <summary>
/// Runs the selected player car and the endless-road loop: pedals and tilt, gearing, traffic
/// pooling, coin and nitro placement, track recycling, scoring and crash counting.
/// </summary>
[Serializable]
public class PlayerCar_Script : MonoBehaviour {
	public WheelCollider FrontRightWheel;
	public WheelCollider FrontLeftWheel;
	public WheelCollider BackLeftWheel;
	public WheelCollider BackRightWheel;

	public float[] GearRatio;
	public int CurrentGear;
	public float EngineTorque = 1000;
	public float MaxEngineRPM = 6000f;
	public float MinEngineRPM = 3000f;
	float EngineRPM;

	private Transform _transform;
	public Transform carBody;
	[System.NonSerialized]
	public static int CurrentSpeed;
	int PrevSpeed;
	
	
	/// <summary>
	/// Speed cap used when no pedal is held; touching the race pedal raises it to the car's own
	/// limit.
	/// </summary>
	public int topSpeed=60;
	/// <summary>
	/// Fraction of the wheel torque that is applied.
	/// </summary>
	public float input=0.6f;
	float sideWaysensorlength = 7;
	public GameObject canvasScore;
	
	//Audio clips for the motor and the crash
	public AudioClip au_bikeSound,au_crashSound;

	//GUItextures to track invisible Touch Zones location
	public GUITexture RacePedal;
	public GUITexture BrakePedal;
	public GUITexture HitCarText;
	
	//Different Highway Tracks to place them according to need
	private GameObject HighwayTrack1,HighwayTrack2,HighwayTrack3;
	
	//Booleans to track if the highway track has been successfully placed
	bool Track1Placed,Track2Placed,Track3Placed;

	//Objects of Cars related to player 
	public Transform Car1Model,Car2Model,TruckModel;
	Transform[] Car1Instances,Car2Instances,TruckInstances;

	//Scripts on them to trigger to move infront of the player
	Car1AIScript[] Car1InstanceScripts;
	Car2AIScript[] Car2InstanceScripts;
	TruckAIScript[] TruckInstanceScripts;
	
	//Num option with sequential output to move to the start of the array
	int numOfObjects = 10;
	/// <summary>
	/// Next pool slot for each vehicle type; each one wraps back to 0 once it reaches numOfObjects.
	/// </summary>
	int car1Count,car2Count,truckCount;
	
	//Player's position on the start of the game which is the start poe to place the cars
	int startPosition;
	//Player's position on the start of the game which is the start poe to place the coins
	int startPosForCoins;
	int startPosForNOS;
	int disForCars;
	int disForSideCars;
	
	//Gap between the player and the car added when they move to a new position
	int GapBetweenCars=100;
	//Gap that is added when they have to slow the game down
	float IncreaseInGap;
	
	//Set of pragmetrs for Ai for different levels
	float TruckPosRight= -43.2185f,TruckPosLeft= -72.46499f,TruckPosCenter= -58.78091f;
	float CarPosRight= -72.94198f,CarPosLeft= -32.33994f,CarPosCenter= -58.72127f;
	float TruckPosY,CarPosY;
	//Vehicle type
	public PlayerCars PlayerCar;
	
	
	//For coins 
	public Transform CoinsPyramid;
	float coinsYPos= 0.2726088f;
	
	//To Spot the edge of the bridge
	float bridgePos;

	//For Nitro Boost
	Transform NitroBoostTm,NosBoostTm;
	float NosCollectionTime;
	bool NosTimeNoted;

	//To avoid repeative adds on score
	bool Gased;
	
	public bool HitCar = true;
	public GameObject hitCar2;
	bool SaveGameOverPref = true;
	
	float CenterOfMassValue;
	float steerSensitivity = 5;

	float AccelerometerUpdateInterval = 1.0f / 60.0f;
	float LowPassKernelWidthInSeconds = 5.0f;
	/// <summary>
	/// Equals AccelerometerUpdateInterval / LowPassKernelWidthInSeconds = 1/300, so each Lerp moves
	/// only 1/300 of the way toward the new reading.
	/// </summary>
	float LowPassFilterFactor = (1.0f / 60.0f) / 5.0f;

	private Vector3 lowPassValue;
	public AudioSource car111;
	public AudioSource car122;
	public AudioSource car133;
	public float lowPassFactor = 0.8f;
	public bool init = true;
	int deathCounter;
	bool canCountHit;

	public void Awake(){
		//if find any object with GameController Method,we need to make it act as a singleton object
		if (gameObject.name != GameControl.PlayerCar) {
				gameObject.SetActive (false);
		}
		if (GameControl.GetInstance ().VolumeOn) {
			AudioListener.pause = false;
		} else {
			AudioListener.pause = true;
		}
		_transform = transform;
	}
	
	// Use this for initialization
	public void Start () {
		canCountHit = true;
		deathCounter = 0;
		//initialisation;
		canvasScore = GameObject.Find("Canvas/CrossingScore");
		// These clear the near-miss label every 4 s and hide hitCar2 every 6 s, whenever those
		// were last shown.
		InvokeRepeating ("EmptyText", 1, 4);
		InvokeRepeating ("HitEmptyText", 2, 6);
		// With zero transform position and scale, pixelInset alone sets each GUITexture's screen
		// rectangle.
		RacePedal.transform.position = Vector3.zero;
		RacePedal.transform.localScale = Vector3.zero;

		BrakePedal.transform.position = Vector3.zero;
		BrakePedal.transform.localScale = Vector3.zero;

		HitCarText.transform.position = Vector3.zero;
		HitCarText.transform.localScale = Vector3.zero;
		
		NosBoostTm = this.transform.Find ("NosBoost");
		NosBoostTm.active = false;
		
		// The name must match exactly. Otherwise no speed limits are set, PlayerCar keeps its
		// default and no engine sound starts.
		if (GameControl.PlayerCar == "FerrariEnzo") {
			//limits are for NOS
			GameControl.GetInstance ().SetSpeedLimits (120, 260);
			PlayerCar = PlayerCars.FERRARIENZO;// Defines which car's behaviour is chosen
			CenterOfMassValue = 0;
			steerSensitivity = 1.3f;
			car111.Play();
			
		} else if (GameControl.PlayerCar == "Murcilago") {
			GameControl.GetInstance().SetSpeedLimits(150,280);
			PlayerCar=PlayerCars.MURCILAGO;
			CenterOfMassValue=0;
			steerSensitivity=1.7f;
			car122.Play();
				
		} else 	if (GameControl.PlayerCar == "RoadStream") {
			GameControl.GetInstance().SetSpeedLimits(160,300);
			PlayerCar=PlayerCars.ROADSTREAM;
			CenterOfMassValue=0;
			steerSensitivity=2f;
			car133.Play();
				
		}
		
		rigidbody.centerOfMass = new Vector3(0.2f,CenterOfMassValue,0);
		
		//Initiating tracks
		HighwayTrack1 = GameObject.Find ("TrackDesert");
		HighwayTrack2 = GameObject.Find ("TrackSnow");
		HighwayTrack3 = GameObject.Find ("TrackGrass");
		
		//Player's position on the start of the game which is the start poe to place the cars
		startPosition =(int)transform.position.z;
		//Player's position on the start of the game which is the start poe to place the coins
		startPosForCoins =(int)transform.position.z;
		// The traffic, coin and nitro spawns each measure distance from their own anchor, and all
		// three start at the player's z.
		startPosForNOS = (int)transform.position.z;

		GameObject temp =GameObject.Find("TrackDesert");
		// Throws if TrackDesert has no Colliders/RoadCollider child.
		bridgePos = temp.transform.FindChild("Colliders/RoadCollider").transform.position.x;
	
		//Implies player didn't crash
		GameControl.GetInstance().isCrashed=false;
	
		//Initial value of LowPassFilter
		lowPassValue=Input.acceleration;
		
		//Set of pragmetrs for Ai for different levels
		TruckPosRight=GameControl.TruckPosRight;
		TruckPosLeft=GameControl.TruckPosLeft;
		TruckPosCenter=GameControl.TruckPosCenter;
		
		CarPosRight=GameControl.CarPosRight;
		CarPosLeft=GameControl.CarPosLeft;
		CarPosCenter=GameControl.CarPosCenter;
		TruckPosY=GameControl.TruckPosY;
		CarPosY=GameControl.CarPosY;
		//Cars initializing
		Car1Instances = new Transform[numOfObjects];
		Car2Instances = new Transform[numOfObjects];
		TruckInstances = new Transform[numOfObjects];
		
		//All scripts
		Car1InstanceScripts = new Car1AIScript[numOfObjects];
		Car2InstanceScripts = new Car2AIScript[numOfObjects];
		TruckInstanceScripts = new TruckAIScript[numOfObjects];
		//Car instantiating through cloning
		for (int i = 0; i < numOfObjects; i++)
		{
			Car1Instances[i] = Instantiate(Car1Model, Vector3.zero, Quaternion.identity) as Transform;
			Car2Instances[i] = Instantiate(Car2Model, Vector3.zero, Quaternion.identity) as Transform;
			TruckInstances[i] = Instantiate(TruckModel,new Vector3 (TruckPosRight,TruckPosY,0),Quaternion.identity) as Transform;

			//Getting scripts on the cloned copies to get the control
			Car1InstanceScripts[i] = Car1Instances[i].GetComponent("Car1AIScript") as Car1AIScript;
			Car2InstanceScripts[i] = Car2Instances[i].GetComponent("Car2AIScript") as Car2AIScript;
			TruckInstanceScripts[i] = TruckInstances[i].GetComponent("TruckAIScript") as TruckAIScript;
			
			//Deactivating cars as its just started
			Car1Instances[i].gameObject.SetActive(false);
			Car2Instances[i].gameObject.SetActive(false);
			TruckInstances[i].gameObject.SetActive(false);
		}

		CoinsPyramid =GameObject.Find ("CoinPyramid").transform;

		NitroBoostTm = GameObject.Find ("Nitro").transform;


	}
	
	
	
	
	
	 
	/// <summary>
	/// Exponential smoothing. After n frames of a steady tilt, about 1-(299/300)^n of the change
	/// has been reached.
	/// </summary>
	public Vector3 LowPassFilterAccelerometer()
	{
		// Perform the LowPass Filtering on the Accelerometer values.
		lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, LowPassFilterFactor);
		
		return lowPassValue;
	}
	
	/// <summary>
	/// When init is true the buffer is replaced by targetValue, so the result equals targetValue.
	/// factor 0.8 weights the new value 80% and the buffer 20%.
	/// </summary>
	public Vector3 lowPassFilter (Vector3 targetValue, Vector3 intermediateValueBuf, float factor, bool init) {
		Vector3 newVec = new Vector3();
		if(init){
			intermediateValueBuf = targetValue;
		}
		newVec.x = targetValue.x * factor + intermediateValueBuf.x * (1.0f - factor);
		newVec.y = targetValue.y * factor + intermediateValueBuf.y * (1.0f - factor);
		newVec.z = targetValue.z * factor + intermediateValueBuf.z * (1.0f - factor);
		intermediateValueBuf = newVec;
		return newVec;
	}
	// Update is called once per frame
	public void Update ()
	{
		Sensors ();
		
		// Once crashed, drive torque is cut and the rear brakes are clamped at 8000.
		if (GameControl.GetInstance().isCrashed) {
			FrontRightWheel.motorTorque = 0f;
			FrontLeftWheel.motorTorque = 0f;
			BackRightWheel.brakeTorque = 8000f;
			BackLeftWheel.brakeTorque = 8000f;
		}
		
		//Average RPM of the wheels multiplied by the gear is the current RPM
		EngineRPM = ((FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2) * GearRatio [CurrentGear];
		//Gear shifting
		ShiftGears ();
		//Based on the acceleration changing the pitch of the sound
		audio.pitch = Mathf.Abs (EngineRPM / MaxEngineRPM) + 1;
		// The pitch is 1 at zero RPM and is capped at 2.
		if (audio.pitch > 2)
			audio.pitch = 2;
		
		CurrentSpeed = (int)rigidbody.velocity.magnitude;
		
		// The pedal size uses Screen.width for both sides so the touch zones stay square.
		BrakePedal.pixelInset = new Rect (Screen.width * 0.68f, Screen.height * 0.01f , Screen.width * 0.1f, Screen.width * 0.1f);

		RacePedal.pixelInset = new Rect (Screen.width * 0.22f, Screen.height * 0.01f , Screen.width * 0.1f, Screen.width * 0.1f);
	
		if(HitCar) {
			HitCarText.pixelInset = new Rect (Screen.width * 0.35f, Screen.height * 0.5f , Screen.width * 0.4f, Screen.width * 0.2f);
		}
		//Desktop testing
		if(Input.GetKey(KeyCode.W))
		{input=Mathf.Lerp(input,1,Time.deltaTime*15);
			topSpeed = 260;
			carBody.rotation=Quaternion.Euler(-3,0,0);
		} else
			input=Mathf.Lerp(input,0.6f,Time.deltaTime*15);
		
		// Input has already eased toward 0.6 above, so with no pedal held the car still gets 60%
		// torque up to topSpeed. deltaTime*15 is a 0.25 step per frame at 60 fps.
		for (int i = 0; i < Input.touchCount; i++) {
			//If the touch scilent on the race pedal
			if (Input.GetTouch (i).phase != TouchPhase.Ended && Input.GetTouch (i).phase != TouchPhase.Canceled) {
				if (RacePedal.HitTest (Input.GetTouch (i).position)) {
					//Assigning input value to use as the torque value
					input = Mathf.Lerp(input,1,Time.deltaTime*15);
					
					//Just addded value to count mileage
					Gased=true;

					//Top speed for each level
					if(GameControl.PlayerCar=="FerrariEnzo")
						topSpeed=260;
					else if(GameControl.PlayerCar=="Murcilago")
						topSpeed=280;
					else if(GameControl.PlayerCar=="RoadStream")
						topSpeed=300;
					EngineTorque=800;
				}
			} else {
				// Any touch ending or cancelling lets go of the pedal, since the finger may have slid
				// off it first; a finger still on it takes it again. Only the frame where the touch
				// ends takes one step toward 0. Later frames ease input back to 0.6.
					//Assigning input value to use as the torque value
					input = Mathf.Lerp(input,0,Time.deltaTime*15);
					//Just to avoid continouus addition to mileage until the touch is in place
					Gased=false;

					topSpeed=60;
			}
			if (Input.GetTouch (i).phase != TouchPhase.Ended && Input.GetTouch (i).phase != TouchPhase.Canceled) {
				if (BrakePedal.HitTest (Input.GetTouch (i).position)) {
					//Assigning torque to the wheel to induce the force
					BackRightWheel.brakeTorque = 1000;
					BackLeftWheel.brakeTorque = 1000;
				}
			} else {
					//Making the brakes above back to zero, as the race pedal does
					BackRightWheel.brakeTorque = 0;
					BackLeftWheel.brakeTorque = 0;
			}
		}
		
		//For the PC code
		if (Input.GetKey (KeyCode.Space)) {
			BackRightWheel.brakeTorque = 4000;
			BackLeftWheel.brakeTorque = 4000;
		}
		if (Input.GetKeyUp (KeyCode.Space)) {
			BackRightWheel.brakeTorque = 0;
			BackLeftWheel.brakeTorque = 0;
		}
		// At exactly topSpeed neither branch runs, and the torque keeps its last value; once crashed
		// it stays cut. Example: 800 torque, gear ratio 4, input 1 gives 200 before SteerCar scales it.
		if (CurrentSpeed < topSpeed && !GameControl.GetInstance().isCrashed) {
			FrontRightWheel.motorTorque = ((EngineTorque / GearRatio [CurrentGear]) * input);
			FrontLeftWheel.motorTorque = ((EngineTorque / GearRatio [CurrentGear]) * input);
		}
		//To stop the car after it crossed the topspeed
		else if (CurrentSpeed > topSpeed) {
			FrontRightWheel.motorTorque = 0;
			FrontLeftWheel.motorTorque = 0;
		}
	

		// While boosted and below GameControl's Speed, torque is restored to 1000 after the pedal
		// set it to 800.
		if(input > 0 &&  CurrentSpeed<GameControl.GetInstance().Speed&&GameControl.isBoosted)
			EngineTorque=1000;

		//Carcontrols
		SteerCar ();
		
		//Track Placement
		SetTracks();
		
		// Distance travelled since the last traffic spawn.
		disForCars=(int)(transform.position.z-startPosition);
		
		float max;
		
		float min;
		
		float perDiff=0.20833333f;
		
		max = 250;
		
		// The threshold is 250 - (CurrentSpeed-80)*50/240. At speed 80 it is 250, at 200 it is
		// 225, at 320 it is 200, so faster driving spawns traffic more often.
		if (disForCars > max-((240-(320-CurrentSpeed))*perDiff)) {
			//Resetting it back
			disForCars=0;
			
			//Max speed gap of objects to match the max speed of player and
			//relate this method of increse in distance for slower speed because the
			//speeds are less distance is larger.That adds to the drifting around the corners
			min=800;
			
			// The gap becomes 350 + (CurrentSpeed-80)*800/240. At speed 200 that is 350+400 = 750
			// ahead; at 80 it is 350. Below 80 it shrinks, down to about 83 at speed 0.
			IncreaseInGap=min/240;
			//Creating gap between cars and player
			GapBetweenCars=350;
			
			//Changmd it into an expression fro robustness
			GapBetweenCars=(int)(GapBetweenCars+(240-(320-CurrentSpeed))*IncreaseInGap);
			
			//Calling the function to place the cars
			StartCoroutine(placeVehicles());
			
			//New initialisatio to the principal reference method to count start of race
			startPosition=(int)transform.position.z;
		}
		PrevSpeed=CurrentSpeed;
		
		
		//Place Coins
		int tempDis=UnityEngine.Random.Range(500 ,650);
		// The limit is rerolled every frame within 500 to 649, so a spawn may happen anywhere past
		// 500 and always happens past 649.
		if (transform.position.z - startPosForCoins > tempDis) {
			//Resetting it back
			startPosForCoins = (int)transform.position.z;
			
			//Resetting the position
			placeCoins(transform.position);
		} 
		//Place NOS
		int tempDisNOS=UnityEngine.Random.Range (650, 700);
		
		if (transform.position.z - startPosForNOS > tempDisNOS) {
			//Resetting it back
			startPosForNOS = (int)transform.position.z;
			
			//Resetting the position
			placeNOS(transform.position);
		}
		
		//Score counting
		if (CurrentSpeed > 1 && !GameControl.isBoosted&&!GameControl.GetInstance().isCrashed) {
			// Points are per frame: 1 normally and 21 while boosted. The nitro effect is shown
			// only while boosted.
			GameControl.GetInstance().AddScore(1);
			NosBoostTm.active = false;
			
		} else if(CurrentSpeed > 1 && GameControl.isBoosted&&!GameControl.GetInstance().isCrashed)
		{
			GameControl.GetInstance().AddScore(21);
			NosBoostTm.active = true;
		}
		
		//Turning 2x for amount of time after converting score to some multiple plus
		// The boost lasts 2 seconds, counted from the first frame NosCollected is seen. Both flags
		// are cleared when it expires.
		if (GameControl.NosCollected) {
			if (!NosTimeNoted) {
				NosCollectionTime = Time.time;
				NosTimeNoted = true;
			}
			
			//Second value is what decides the time for power up
			if (Time.time - NosCollectionTime < 2) {
				GameControl.isBoosted=true;
			} else {
				NosTimeNoted = false;
				
				//Action once a certain amount of time has passed 
				GameControl.NosCollected = false;
				GameControl.isBoosted = false;
			}
			
		}

	}

	public void OnCollisionEnter(Collision collision)
	{
		// Every contact is checked, but canCountHit lets one collision add at most one hit. Any
		// collision exit re-arms it.
		foreach(ContactPoint contact in collision.contacts)
		{
			if(contact.otherCollider.name.Equals("Collider1") || contact.otherCollider.name.Equals("Collider2") )
			{
				if(canCountHit)
				{
				deathCounter++;
					canCountHit =false;
				}
				Debug.Log (deathCounter);
				// The third counted hit crashes the car. Later qualifying contacts play the crash
				// sound again.
				if(deathCounter>2)
				{
					crashCar();
					
					GameControl.GetInstance().isCrashed=true;
					
					//Game Over
					if(SaveGameOverPref){
						// SaveGameOverPref makes sure the game-over flag is written only once.
						PlayerPrefs.SetInt ("GameOver", 1);
						SaveGameOverPref = false;
					}
				}
			}
		}
		
	}

	public void OnCollisionExit(Collision collision)
	{
		
		canCountHit= true;
	}
	
	public void crashCar () {
		//To start the crash sound
		audio.clip=au_crashSound;
		// The crash sound plays over whatever the source is already playing.
		audio.PlayOneShot(au_crashSound);
	}
	
	//Function to place the cars along moving the view
	public IEnumerator placeVehicles()  {
		
		//Fixed gap between player angd the next vehicles
		long TrafficVehiclePos= (long)(_transform.position.z+ GapBetweenCars);
		
		//Randomly acessinf the place of car
		int RndCar=UnityEngine.Random.Range(1,4);
		int RndTrack;
		if(RndCar==1)
		{
			//Looping it to place at the start of the array
			if(car1Count==numOfObjects)
				car1Count=0;
			
			// There are seven lane/direction combinations. The center lane may go in any
			// direction, the left lane only Normal or Right, and the right lane only Normal or
			// Left. Range's upper bound is exclusive, so the values are 1..7; vehicle type is
			// 1..3.
			RndTrack=UnityEngine.Random.Range(1,8);
			
			switch(RndTrack)
			{
			case 1: Car1Instances[car1Count].transform.position= new Vector3(CarPosCenter ,CarPosY,TrafficVehiclePos);
				Car1InstanceScripts[car1Count].setPosition(CarDirection.Normal,CarPosition.Center);
				break;
			case 2:Car1Instances[car1Count].transform.position= new Vector3(CarPosCenter ,CarPosY,TrafficVehiclePos);
				Car1InstanceScripts[car1Count].setPosition(CarDirection.Right,CarPosition.Center);
				break;
				
			case 3: Car1Instances[car1Count].transform.position= new Vector3(CarPosCenter ,CarPosY,TrafficVehiclePos);
				Car1InstanceScripts[car1Count].setPosition(CarDirection.Left,CarPosition.Center);
				break;
			case 4: Car1Instances[car1Count].transform.position= new Vector3(CarPosLeft ,CarPosY,TrafficVehiclePos);
				
				Car1InstanceScripts[car1Count].setPosition(CarDirection.Right,CarPosition.Left);
				
				break;
			case 5: Car1Instances[car1Count].transform.position= new Vector3(CarPosLeft ,CarPosY,TrafficVehiclePos);
				
				Car1InstanceScripts[car1Count].setPosition(CarDirection.Normal,CarPosition.Left);
				break;
			case 6: Car1Instances[car1Count].transform.position= new Vector3(CarPosRight ,CarPosY,TrafficVehiclePos);
				Car1InstanceScripts[car1Count].setPosition(CarDirection.Left,CarPosition.Right);
				
				break;
			case 7: Car1Instances[car1Count].transform.position= new Vector3(CarPosRight ,CarPosY,TrafficVehiclePos);
				Car1InstanceScripts[car1Count].setPosition(CarDirection.Normal,CarPosition.Right);
				
				break;
				
			}
			//Incrementing index
			car1Count++;
		} else 	if(RndCar==2)
		{
			//Looping it to place at the start of the array
			if(truckCount==numOfObjects)
				truckCount=0;
			
			RndTrack=UnityEngine.Random.Range(1,8);
			
			switch(RndTrack)
			{
			case 1: 
				TruckInstances[truckCount].transform.position= new Vector3(TruckPosCenter,TruckPosY,TrafficVehiclePos);
				//Placing it in the specified x,y ,z co-ordinates 
				
				TruckInstanceScripts[truckCount].setPosition(CarDirection.Normal,CarPosition.Center);
				break;
			case 2: TruckInstances[truckCount].transform.position= new Vector3(TruckPosCenter,TruckPosY,TrafficVehiclePos);
				TruckInstanceScripts[truckCount].setPosition(CarDirection.Right,CarPosition.Center);
				break;
				
			case 3: TruckInstances[truckCount].transform.position= new Vector3(TruckPosCenter ,TruckPosY,TrafficVehiclePos);
				TruckInstanceScripts[truckCount].setPosition(CarDirection.Left,CarPosition.Center);
				break;
				
			case 4: TruckInstances[truckCount].transform.position= new Vector3(TruckPosLeft ,TruckPosY,TrafficVehiclePos);
				
				TruckInstanceScripts[truckCount].setPosition(CarDirection.Right,CarPosition.Left);
				
				break;
			case 5: TruckInstances[truckCount].transform.position= new Vector3(TruckPosLeft ,TruckPosY,TrafficVehiclePos);
				
				TruckInstanceScripts[truckCount].setPosition(CarDirection.Normal,CarPosition.Left);
				break;
			case 6: TruckInstances[truckCount].transform.position= new Vector3(TruckPosRight,TruckPosY,TrafficVehiclePos);
				TruckInstanceScripts[truckCount].setPosition(CarDirection.Left,CarPosition.Right);
				break;
			case 7: TruckInstances[truckCount].transform.position= new Vector3(TruckPosRight,TruckPosY,TrafficVehiclePos);
				
				TruckInstanceScripts[truckCount].setPosition(CarDirection.Normal,CarPosition.Right);
				break;
			
			}
			//Incrementing index
			truckCount++;
		}else 	if(RndCar==3)
		{
			//Looping it to place at the start of the array
			if(car2Count==numOfObjects)
				car2Count=0;
			
			RndTrack=UnityEngine.Random.Range(1,8);
			
			switch(RndTrack)
			{
			case 1: Car2Instances[car2Count].transform.position= new Vector3(CarPosCenter ,CarPosY,TrafficVehiclePos);
				Car2InstanceScripts[car2Count].setPosition(CarDirection.Normal,CarPosition.Center);
				break;
			case 2:Car2Instances[car2Count].transform.position= new Vector3(CarPosCenter ,CarPosY,TrafficVehiclePos);
				Car2InstanceScripts[car2Count].setPosition(CarDirection.Right,CarPosition.Center);
				break;
				
			case 3: Car2Instances[car2Count].transform.position= new Vector3(CarPosCenter ,CarPosY,TrafficVehiclePos);
				Car2InstanceScripts[car2Count].setPosition(CarDirection.Left,CarPosition.Center);
				break;
			case 4: Car2Instances[car2Count].transform.position= new Vector3(CarPosLeft ,CarPosY,TrafficVehiclePos);
				
				Car2InstanceScripts[car2Count].setPosition(CarDirection.Right,CarPosition.Left);
				
				break;
			case 5: Car2Instances[car2Count].transform.position= new Vector3(CarPosLeft ,CarPosY,TrafficVehiclePos);
				
				Car2InstanceScripts[car2Count].setPosition(CarDirection.Normal,CarPosition.Left);
				break;
			case 6: Car2Instances[car2Count].transform.position= new Vector3(CarPosRight ,CarPosY,TrafficVehiclePos);
				Car2InstanceScripts[car2Count].setPosition(CarDirection.Left,CarPosition.Right);
				
				break;
			case 7: Car2Instances[car2Count].transform.position= new Vector3(CarPosRight ,CarPosY,TrafficVehiclePos);
				Car2InstanceScripts[car2Count].setPosition(CarDirection.Normal,CarPosition.Right);
				
				break;
				
			}
			//Incrementing index
			car2Count++;
		}
		
		// All placement happens before this single yield, so one call does its work in the frame
		// it is started.
		yield return null;
	}
	//Methos to track closest highwaytrack
	public void SetTracks()
	{
		//Converting float value of position to long int because its high rather than int value
		//which is necessary for placing highwayTrack accordingly
		long Pos=(long)(transform.position.z);
		//Converting float value of current position to long int because its high rather than int value
		long HighwayTrackPos1=(long)((HighwayTrack1.transform.position.z));
		long HighwayTrackPos2=	(long)((HighwayTrack2.transform.position.z));
		long HighwayTrackPos3=	(long)((HighwayTrack3.transform.position.z));
		
		
		// Each track triggers once, when the player is 100 to 150 units past its z. The next track
		// in the cycle 1→3→2→1 is then moved to that z plus 2556. Example: Track1 at z 0 and the
		// player at 120 puts Track3 at 2556. The flags stop the same track re-triggering inside
		// its window.
		if (!Track1Placed && (Pos >= HighwayTrackPos1+100 && Pos <= HighwayTrackPos1+150)) {
			
			//Making the bool true that the placement has been made
			Track1Placed = true;
			Track2Placed = false;
			Track3Placed = false;
			
			// Copying the whole position keeps x and y aligned before only z is shifted.
			HighwayTrack3.transform.position=HighwayTrack1.transform.position;		
			
			Vector3 temp=HighwayTrack3.transform.position;
			temp.z+=2556;
			HighwayTrack3.transform.position=temp;
		}else	if (!Track2Placed && (Pos >= HighwayTrackPos2+100 && Pos <= HighwayTrackPos2+150)) {
			//Making the bool true that the placement has been made
			Track1Placed = false;
			Track2Placed = true;
			Track3Placed = false;
			
			HighwayTrack1.transform.position=HighwayTrack2.transform.position;
			
			Vector3 temp=HighwayTrack1.transform.position;
			temp.z+=2556;
			HighwayTrack1.transform.position=temp;
		}else	if (!Track3Placed && (Pos >= HighwayTrackPos3+100 && Pos <= HighwayTrackPos3+150)) {
			Track1Placed = false;
			Track2Placed = false;
			
			Track3Placed = true;
			
			HighwayTrack2.transform.position=HighwayTrack3.transform.position;
			
			//It will be placed in this position
			Vector3 temp=HighwayTrack2.transform.position;
			temp.z+=2556;
			HighwayTrack2.transform.position=temp;
		}
	}
	//Function to pl ace the coins
	public void placeCoins (Vector3 Position) {
		// The pyramid goes 300 to 399 units ahead in one of three lane x values.
		int TrafficCoinZ=UnityEngine.Random.Range(300 ,400);
		
		int TrafficCoinChoice=UnityEngine.Random.Range(1 ,4);
		
		//PositioningCoinPyramid
		switch(TrafficCoinChoice)
		{
		case 1:CoinsPyramid.position= new Vector3(GameControl.CarPosRight,coinsYPos,Position.z +TrafficCoinZ);
			break;
		case 2:CoinsPyramid.position= new Vector3(GameControl.CarPosCenter,coinsYPos,Position.z +TrafficCoinZ);
			break;
		case 3:CoinsPyramid.position= new Vector3(GameControl.CarPosLeft,coinsYPos,Position.z +TrafficCoinZ);
			break;
		}
		// The "Pyramid" object is moved to match, and the coin state is reset afterwards.
		GameObject.Find("Pyramid").transform.position=CoinsPyramid.position;
		
		CoinCollisionDetection.Reset();
	}

	//Function to place the nitro boost
	public void placeNOS (Vector3 Position) {
		// Nitro goes 400 to 449 units ahead, in the same three lane x values as the coins.
		int TrafficCoinZ=UnityEngine.Random.Range(400 ,450);
		
		int TrafficCoinChoice=UnityEngine.Random.Range(1 ,4);
		
		switch(TrafficCoinChoice)
		{
		case 1:		NitroBoostTm.position= new Vector3(GameControl.CarPosRight,coinsYPos,Position.z +TrafficCoinZ);
			break;
		case 2:		NitroBoostTm.position= new Vector3(GameControl.CarPosCenter,coinsYPos,Position.z +TrafficCoinZ);
			break;
		case 3:		NitroBoostTm.position= new Vector3(GameControl.CarPosLeft,coinsYPos,Position.z +TrafficCoinZ);
			break;
		}
		
		NitroBoost.Reset();
	}

	public void SteerCar()
	{
		// Steering moves the transform directly. The wheel steer angle is only ever set to zero,
		// in the else branch.
		if(Input.GetAxis("Horizontal") < 0 ||
		   Input.GetAxis("Horizontal") > 0 ||
		   Input.acceleration.x < 0 ||
		   Input.acceleration.x > 0
		   )
		
		{
			// Tilt moves the car 150 units per second for each unit of acceleration.x.
			Vector3 TempVector=transform.position;
			TempVector.x+=Input.acceleration.x*Time.deltaTime*150;
			transform.position=TempVector;
			
			// Keyboard steering moves 50 units per second, and only while the car is inside the
			// road limits.
			if(gameObject.transform.position.x>=-79.0f)
				if(gameObject.transform.position.x<=-38.0f)
			{
				Vector3 TempVector1=transform.position;
				TempVector1.x+=Input.GetAxis("Horizontal")*Time.deltaTime*50;
				transform.position=TempVector1;
			}
			
			//Condition to keep me from crossing boundary
			if(gameObject.transform.position.x<-79.0f)
			{
				Vector3 TempVector2=transform.position;
				TempVector2.x=-79.0f;
				transform.position=TempVector2;
			}
			
			if(gameObject.transform.position.x>-38.0f)
			{
				Vector3 TempVector3=transform.position;
				TempVector3.x=-38.0f;
				transform.position=TempVector3;
			}
		}
		else
		{FrontRightWheel.steerAngle = 0f;
			FrontLeftWheel.steerAngle = 0f;
		}
		// This scales the torque set earlier in this frame to 30%. At exactly topSpeed the torque
		// is not reset, so it decays by 0.3 every frame.
		FrontRightWheel.motorTorque*=.3f;
		FrontLeftWheel.motorTorque*=.3f;
		
	}
	
	/// <summary>
	/// Gear changes happen only when EngineRPM leaves the range between MinEngineRPM and
	/// MaxEngineRPM. If no gear fits, the current gear is kept.
	/// </summary>
	public void ShiftGears() {
		int AppropriateGear;
		
		//Upshifting gear by gear
		if (EngineRPM >= MaxEngineRPM) {
			//current gear for some redudancy check
			AppropriateGear=CurrentGear;
			
			//looping through gears upshifting all the way up
			//GearRatio.Length is used to accomodate changes in future with gearratio array may be changed in length
			for (int i = 0; i < GearRatio.Length; i++) {
				// Picks the lowest index whose RPM falls below the maximum. It checks only the
				// front-left wheel, while EngineRPM averages both front wheels.
				if (FrontLeftWheel.rpm * GearRatio [i] < MaxEngineRPM) {
					AppropriateGear = i;
					//stops when gets to appropriate gear,doesn't wait the total length
					break;
				}
			}
			CurrentGear = AppropriateGear;
		}
		
		if (EngineRPM <= MinEngineRPM) {
			AppropriateGear=CurrentGear;
			//downshifts gear by gear
			for (int j = GearRatio.Length - 1;j>=0; j--) {
				// Picks the highest index whose RPM stays above the minimum.
				if (FrontLeftWheel.rpm * GearRatio [j] > MinEngineRPM) {
					AppropriateGear = j;
					break;
				}
			}
			CurrentGear = AppropriateGear;
		}
	}

	/// <summary>
	/// Near-miss check: rays of 7 units are cast to each side from 3 units above the car. Any hit
	/// other than the excluded names scores, on every frame and for each side.
	/// </summary>
	public void Sensors () {
		
		
		Vector3 sensorPos = transform.position;
		sensorPos.y +=3;//Raising sensorposition 3 units from player position
		RaycastHit hit;
		
		if (Physics.Raycast (sensorPos, transform.right, out hit, sideWaysensorlength)) {
			if (hit.transform.name != "SideCollider1" && hit.transform.name != "SideCollider2" && hit.transform.name !="Model_Cars_Passied 1(Clone)") {
				(canvasScore.GetComponent (typeof(Text)) as Text).text = "+Score 300";
				AddScore();
					
				Debug.DrawLine (sensorPos, hit.point, Color.red);
				Debug.Log (hit.transform.name);
			}
		}
		
		
		
		
		if (Physics.Raycast (sensorPos, -transform.right, out hit, sideWaysensorlength)) {
			if (hit.transform.name != "SideCollider1" && hit.transform.name != "SideCollider2" && hit.transform.name !="Model_Cars_Passied 1(Clone)")
			{
				(canvasScore.GetComponent (typeof(Text)) as Text).text = "+Score 300";
				AddScore();
				
				Debug.DrawLine (sensorPos, hit.point, Color.red);
				Debug.Log (hit.transform.name);
			}}
		
	}
	
	/// <summary>
	/// Adds 10 per call, whatever the "+Score 300" label shows.
	/// </summary>
	public void AddScore()
	{GameControl.score += 10;}
	public void EmptyText(){(canvasScore.GetComponent(typeof(Text)) as Text).text=string.Empty; }
	public void HitEmptyText() { hitCar2.SetActive(false);}
}
