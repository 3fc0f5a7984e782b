/*
 * Drives a wheel-collider car from on-screen pedals and a gear lever. Each frame, Update casts
 * rays from the camera named "hcamera" through the mouse or the touches, sets apply_gas,
 * apply_brakes and the gear, turns them into motor and brake torque on the four colliders in
 * wheels, and spins the tyre meshes from collider rpm. Start must run first, because it finds the
 * Gas, Break, Gearlevel and Gear_Base objects, the camera and the looping idle AudioSource that
 * Update reads. Nothing is driven until isGameStarted(true) is called, and isPaused or isGameOver
 * stop the per-frame work.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
    //front wheel disks
    public Transform[] frontwheels;
    //back wheels disks
    public Transform[] rearwheels;
    //wheel collider
    public Transform[] wheels;
    //tyre displacement
    public Transform[] frdisks;
    //Tyre
    public Transform[] tyre;
    public Transform[] handle;
    private GameObject car;
    /// <summary>
    /// Update restores this centre of mass at the top of every frame, so Center_of_Mass_Break only
    /// applies on frames where the brake is held.
    /// </summary>
    public Vector3 Center_of_Mass;
    public Vector3 Center_of_Mass_Break;
    //engine power
    public float enginePower = 30f;
    public float maxSteer = 30.0f;
    public float divider = 30.0f;
    //Car power
    public float power;
    //car brake power
    public float brake;
    //car steer angle
    public float steer;
    /// <summary>
    /// True for forward gear; the sign of power follows it, and each tap on Gearlevel flips it.
    /// </summary>
    public bool isForwardGear;
    private string gearstring = "Forward";
    private int keypressed;
    public GameObject gas, breakpad, gear, gear_base;
    private Camera hcamera;
    /// <summary>
    /// apply_gas and apply_brakes persist between frames and exclude each other: every branch that
    /// sets one clears the other.
    /// </summary>
    private bool front, back, apply_gas, apply_brakes, isPaused, animat;
    private CarController carscript;

    private Vector3 v3StartRot;
    private Vector2 v2Axis;
    private float fStartAngle;

    private bool flag=false;
    Vector2 lastMousePosition;
    public float totalRotation;
    private bool reachedMaxRotation;
    private bool isMouseUp;
    /// <summary>
    /// Application.platform is stored as an int in Start, so Update can pick between the editor
    /// mouse path and the touch path.
    /// </summary>
    int platform;
    RaycastHit hitt;
    public int i=0;

    public GameObject lights,light1,light2;

    /// <summary>
    /// After 0.5 s of level time has passed since timeToCollide, Update turns this back on.
    /// </summary>
    private bool isCollisionEnable=true;
    string previousCollider=string.Empty;

    #region Unity Methods

    void Start()
    {
        // The collision timer starts at the time of level load.
        timeToCollide = Time.timeSinceLevelLoad;
        isCollisionEnable = true;
        rigidbody.centerOfMass = Center_of_Mass;
        isForwardGear=true;
        apply_gas = false;
        apply_brakes = false;
        platform = (int)Application.platform;
        carscript = (CarController)transform.GetComponent("CarController");
        flag = false;
        isGameStart = false;
        gas = GameObject.Find("Gas");
        breakpad = GameObject.Find("Break");
        gear = GameObject.Find("Gearlevel");
        gear_base = GameObject.Find("Gear_Base");
        breakpad.transform.localScale = new Vector3(7.500f, 7.500f, 7f);
        gas.transform.localScale = new Vector3(4f, 4f, 4f);

        // If several cameras share the name, the last one found wins.
        foreach (Camera c in Camera.allCameras) {
			if (c.name == "hcamera") {
				hcamera = c;
			}
		}

		// These override whatever values the inspector gave divider and enginePower.
		divider = 18.0f;
		enginePower = 65.0f;
        // Four-wheel drive is on only when the stored preference equals 1; a missing key reads as
        // 0.
        isFourWheelDrive = PlayerPrefs.GetInt("fourwheeldrive") == 1 ? true : false;
		sound_carIdle = (AudioClip)Resources.Load("Sounds/Car Idle", typeof(AudioClip));
        handleTexture = (Texture2D)Resources.Load("handle", typeof(Texture2D));

        // A new AudioSource is created here and replaces any inspector value; it loops the idle
        // clip from 2 seconds after Start.
        carIdle_audio = this.transform.gameObject.AddComponent<AudioSource>();
        carIdle_audio.clip = sound_carIdle;
        carIdle_audio.playOnAwake = false;
        carIdle_audio.volume = 1.0f;
        carIdle_audio.loop = true;
        carIdle_audio.PlayDelayed(2.0f);
    }

    /// <summary>
    /// Gates Update and shows or hides the pedals, gear lever and gear base together, so the
    /// controls are visible exactly when driving is enabled.
    /// </summary>
    public void isGameStarted(bool str)
    {
        isGameStart = str;
        gas.SetActive(str);
        breakpad.SetActive(str);
        gear.SetActive(str);
        gear_base.SetActive(str);
    }

    // Update is called once per frame
    void Update()
    {
      

        // Nothing below runs while paused, after game over or before isGameStarted(true).
        if (!isPaused && !isGameOver && isGameStart)
        {
            ray = hcamera.ScreenPointToRay(Input.mousePosition);
            if (Input.touchCount > 0)
            {
                ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);
            }
            rigidbody.centerOfMass = Center_of_Mass;
            // Released pedal rotations are set first; the gas or brake branch further down tilts
            // the held pedal in the same frame.
            gas.transform.localRotation = Quaternion.Euler(90, 180,0);
            breakpad.transform.localRotation = Quaternion.Euler(90, 180,0);

            // power and brake are rebuilt every frame from apply_gas and apply_brakes.
            power = 0.0f;
            brake = 0.0f;

            int i = 0;
            Touch touch;

            int touchCount = Input.touchCount;
            if (touchCount == 0)
            {
                // On a phone with no finger on screen, both pedals are released.
                if (platform == (int)RuntimePlatform.Android || platform == (int)RuntimePlatform.IPhonePlayer)
                {
                    power = 0.0f;
                    brake = 0.0f;
                    this.apply_brakes = false;
                    this.apply_gas = false;
                }
            }

            touchDown = false;
            // Editor path: the mouse stands in for a single touch.
            if (platform == (int)RuntimePlatform.OSXEditor || platform == (int)RuntimePlatform.WindowsEditor)
            {
                ray = hcamera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    // Gas follows the held button while it stays over the pedal, whereas Break and
                    // the gear lever react only to the press itself.
                    if (Input.GetMouseButton(0) && hit.collider.gameObject.name == "Gas")
                    {
                        apply_gas = true;
                        apply_brakes = false;
                    }
                    if (Input.GetMouseButtonDown(0))
                    {
                        if (hit.collider.gameObject.name == "Break")
                        {
                            apply_brakes = true;
                            apply_gas = false;
                        }

                        // Plays the lever animation for the gear being left, then flips the gear.
                        if (hit.collider.gameObject.name == "Gearlevel")
                        {
                            if (isForwardGear)
                            {
                                hit.collider.gameObject.animation.Play("GearDownAnimation");
                            }
                            else
                            {
                                hit.collider.gameObject.animation.Play("GearUpAnimation");
                            }
                            isForwardGear = !isForwardGear;
                        }
                    }
                }
                // Releasing the button clears the pedals wherever the pointer is.
                if (Input.GetMouseButtonUp(0))
                {
                    power = 0.0f;
                    brake = 0.0f;
                    this.apply_brakes = false;
                    this.apply_gas = false;
                }

                if (touchDown)
                {
                    if (carIdle_audio.pitch <= 1.4f)
                    {                       
                        carIdle_audio.pitch += 0.01f;
                    }
                }
                else if (!touchDown)
                {

                    if (carIdle_audio.pitch > 1.0f)
                    {
                        carIdle_audio.pitch -= 0.02f;
                    }
                    else if (carIdle_audio.pitch < 0.0f)
                    {
                        carIdle_audio.pitch = 0.0f;
                    }
                }

            }
            else
            {
                // First pass: only touches that begin or end on a control change state, so a
                // finger resting on a pedal keeps the effect it had when it began.
                for (; i < touchCount && !isGameOver; i++)
                {
                    touch = Input.GetTouch(i);
                    ray = hcamera.ScreenPointToRay(touch.position);
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (touch.phase == TouchPhase.Began)
                        {
                            if (hit.collider.gameObject.name == "Gas")
                            {
                                apply_gas = true;
                                apply_brakes = false;
                            }
                            if (hit.collider.gameObject.name == "Break")
                            {
                                apply_brakes = true;
                                apply_gas = false;
                                // Brake lights come on with a brake touch and go off when a gas or
                                // brake touch ends.
                                lights.SetActive(true);
                            }

                            if (hit.collider.gameObject.name == "Gearlevel")
                            {
                                if (isForwardGear)
                                    hit.collider.gameObject.animation.Play("GearDownAnimation");
                                else
                                    hit.collider.gameObject.animation.Play("GearUpAnimation");
                                isForwardGear = !isForwardGear;
                            }
                        }
                        if (touch.phase == TouchPhase.Ended)
                        {
                            // Lifting a finger off either pedal releases both pedals, even if
                            // another finger rests on the other one.
                            if (hit.collider.gameObject.name == "Gas" || hit.collider.gameObject.name == "Break")
                            {
                                lights.SetActive(false);
                                power = 0.0f;
                                brake = 0.0f;
                                this.apply_brakes = false;
                                this.apply_gas = false;
                            }
                        }
                    }
                }

                touchDown = false;
                i = 0;
                // Second pass: touchDown becomes true if any current touch, in any phase, is over
                // Gas; the loop stops at the first such touch.
                for (; i < touchCount && !isGameOver; i++)
                {
                    touch = Input.GetTouch(i);
                    ray = hcamera.ScreenPointToRay(touch.position);
                    if (Physics.Raycast(ray, out hit))
                    {

                        if (hit.collider.gameObject.name == "Gas")
                        {
                            touchDown = true;
                            break;
                        }
                    }
                }
                // While a finger is on Gas, gas is re-applied and pitch climbs 0.01 per frame, but
                // only while pitch is at most 1.4. Without such a finger, gas is released and
                // pitch drops 0.02 per frame while it is at least 1.0, so going from 1.4 back to
                // 1.0 takes 20 frames.
                if (carIdle_audio.isPlaying && touchDown)
                {
                    if (carIdle_audio.pitch <= 1.4)
                    {
                       
                        carIdle_audio.pitch += 0.01f;
                        apply_gas = true;
                        apply_brakes = false;
                    }
                }
                else if (carIdle_audio.isPlaying && !touchDown)
                {

                    if (carIdle_audio.pitch >= 1.0f)
                    {
                        carIdle_audio.pitch -= 0.02f;
                        power = 0.0f;
                        brake = 0.0f;
                        this.apply_gas = false;

                    }
                }
            }



            // Gas wins if both flags are set; the pressed pedal is tilted to 65 degrees for this
            // frame only.
            if (apply_gas)
            {
                gas.transform.localRotation = Quaternion.Euler(65,180 ,0);

                if (isForwardGear)
                {
                        // After scaling by enginePower, which Start sets to 65, this gives 0.6 ×
                        // 65 = 39 motor torque forward, and -39 in reverse.
                        power = 0.6f;
                    
                }
                else
                {
                    power = -0.6f;
                }

            }
            else if (apply_brakes)
            {
                breakpad.transform.localRotation = Quaternion.Euler(65,180,0);
                // Brake torque per collider is 9% of the rigidbody mass, so a 1000 kg body gives
                // 90.
                rigidbody.centerOfMass = Center_of_Mass_Break;
                brake = rigidbody.mass * (0.09f);
            }

            //Determine Torque
            power = power * enginePower * 1.0f;

            //Steering
            if (PlayerPrefs.GetInt("steering") == 0)
            {
                // With the steering preference at 0 or unset, the steered colliders 0 and 1 take
                // the steer field as is.
                GetCollider(0).steerAngle = steer;
                GetCollider(1).steerAngle = steer;
            }
            else
            {
                // Tilt steering: an acceleration.x of 0.5 gives a 10 degree steer angle.
                GetCollider(0).steerAngle = Input.acceleration.x * 20f;
                GetCollider(1).steerAngle = Input.acceleration.x * 20f;
            }
           
            // While braking, the motor torque of all four wheels is zeroed.
            if (brake > 0.0f)
            {
                // Braking clamps all four wheels and zeroes their motor torque, so gas and brake
                // never act together.
                GetCollider(0).brakeTorque = brake;
                GetCollider(1).brakeTorque = brake;

                GetCollider(2).brakeTorque = brake;
                GetCollider(3).brakeTorque = brake;
                GetCollider(0).motorTorque = 0;
                GetCollider(1).motorTorque = 0;
                GetCollider(2).motorTorque = 0;
                GetCollider(3).motorTorque = 0;
            }
            else
            {
                // WheelCollider keeps its last brakeTorque, so it must be cleared explicitly when
                // the pedal is off.
                GetCollider(0).brakeTorque = 0;
                GetCollider(1).brakeTorque = 0;

                GetCollider(2).brakeTorque = 0;
                GetCollider(3).brakeTorque = 0;
                // Colliders 2 and 3 are always driven; with four-wheel drive, 0 and 1 get the same
                // torque.
                GetCollider(2).motorTorque = power;
                GetCollider(3).motorTorque = power;
                if (isFourWheelDrive)
                {
                    GetCollider(0).motorTorque = power;
                    GetCollider(1).motorTorque = power;
                }


            }
            // The visual disks copy the collider angle, so field and tilt steering both show on
            // the model.
            frdisks[0].localRotation = Quaternion.Euler(0, GetCollider(0).steerAngle, 0);
            frdisks[1].localRotation = Quaternion.Euler(0, GetCollider(1).steerAngle, 0);

            //wheel rotation
            tyre[0].Rotate(GetCollider(0).rpm * 6 * Time.deltaTime, 0, 0);
            // Each tyre turns by rpm × 6 × deltaTime degrees, since 360/60 converts revolutions
            // per minute into degrees per second; for example, 100 rpm over a 0.02 s frame turns a
            // tyre 12 degrees.
            tyre[1].Rotate(GetCollider(1).rpm * 6 * Time.deltaTime, 0, 0);
            tyre[2].Rotate(GetCollider(2).rpm * 6 * Time.deltaTime, 0, 0);
            tyre[3].Rotate(GetCollider(3).rpm * 6 * Time.deltaTime, 0, 0);

            if (Time.timeSinceLevelLoad - timeToCollide > 0.5f && !isCollisionEnable)
            {
                isCollisionEnable = true;
            }        
        }
    }
    #endregion

    /// <summary>
    /// On the touch path, the pitch and held-gas updates in Update check isPlaying, so they stop
    /// after this call.
    /// </summary>
    public void stopAllSounds()
    {
        carIdle_audio.Stop();
    }

    /// <summary>
    /// The component is looked up on every call, so each of the four transforms in wheels must
    /// carry a WheelCollider.
    /// </summary>
    WheelCollider GetCollider(int n)
    {
        return wheels[n].gameObject.GetComponent<WheelCollider>();
    }

    /// <summary>
    /// Releases both pedals and clamps every wheel with 0.9 × mass brake torque, ten times the
    /// pedal brake (900 for 1000 kg). Once driving resumes, Update rewrites all four brakeTorque
    /// values on the next frame.
    /// </summary>
    void Pause(bool val)
    {
        isPaused = val;
        power = 0.0f;
        brake = 0.0f;
        this.apply_brakes = false;
        this.apply_gas = false;
        GetCollider(0).brakeTorque = rigidbody.mass * (0.9f);
        GetCollider(1).brakeTorque = rigidbody.mass * (0.9f);

        GetCollider(2).brakeTorque = rigidbody.mass * (0.9f);
        GetCollider(3).brakeTorque = rigidbody.mass * (0.9f);
        GetCollider(0).motorTorque = 0;
        GetCollider(1).motorTorque = 0;
        GetCollider(2).motorTorque = 0;
        GetCollider(3).motorTorque = 0;

    }

    /// <summary>
    /// While true, Update and both touch loops do nothing.
    /// </summary>
    private void SetGameOverWithCrash(bool val)
    {
        isGameOver = val;
    }

    #region Touch
    RaycastHit hit, hit2;
    Ray ray;

    private bool isGameOver;


    /// <summary>
    /// These helpers look only at the first touch's phase; with no touches they return false.
    /// </summary>
    bool isTouchDown()
    {
        if (Input.touchCount > 0)
            if (Input.GetTouch(0).phase == TouchPhase.Began)
                return true;

        return false;
    }

    bool isTouchMoved()
    {
        if (Input.touchCount > 0)
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
                return true;

        return false;
    }

    bool isTouchEnded()
    {
        if (Input.touchCount > 0)
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
                return true;
        return false;
    }

    #endregion


    WheelHit whit;

    public bool isFourWheelDrive;
    private bool isGameStart;

    public AudioClip sound_carIdle;
    public AudioSource carIdle_audio;
    public AudioClip crashsound;
    private float timeToCollide;
    private Texture2D handleTexture;
    public GameObject tank;
    /// <summary>
    /// Recomputed each frame on the touch path: true while any touch lies over Gas.
    /// </summary>
    private bool touchDown;
}
