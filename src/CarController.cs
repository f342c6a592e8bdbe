/*
 * Drives a two-wheeled 2D car from virtual input buttons by rewriting the front and back
 * wheel-joint motors each frame. It shares state with the game manager: pressing gas or brake sets
 * its play flag, and the finish flag stops airtime counting, mutes the audio and blocks a second
 * score update. While play is false the motors are zeroed and X movement is frozen. Ground contact
 * of the body and of the first two chassis parts decides when the car counts as flying. The engine
 * pitch follows speed, and entering a Finish trigger adds the run's score to the saved total.
 */
using UnityEngine;
using UnityStandardAssets._2D;

public class carController : MonoBehaviour {

    public WheelJoint2D frontwheel;
    public WheelJoint2D backwheel;
    JointMotor2D motorFront;
    JointMotor2D motorBack;

    public float speedF;
    public float speedB;
    public float torqueF;
    public float torqueB;
    public float stepSpeed;
    public float curSpeed;
    public float carRotationSpeed;
    GameObject _fire;
    Rigidbody2D _body;
    Quaternion _turn;
    bool _turnCar = false;
    Quaternion _newTurn;
    float _timerTurn = 0f;

    public bool TractionFront = true;
    public bool TractionBack = true;


    AudioSource _audio;
    IGameManager _iManager;

    public bool isFire;
    public bool isNitro;
    public bool isFly;
    public ChassisConnect[] _chassis;
    bool _onGround = false;
    bool touchGround = false;

    float _pitch = 0f;

    float tempScore;

    void Start() {
        // Update reads _chassis[0] and _chassis[1], so the parent must hold at least two
        // ChassisConnect components.
        _chassis = gameObject.transform.parent.gameObject.GetComponentsInChildren<ChassisConnect>();
        _body = GetComponent<Rigidbody2D>();
        _turn = transform.rotation;
        _audio = GetComponent<AudioSource>();
        if (_audio != null) _audio.volume = 0.5f;
        _iManager = FindObjectOfType<IGameManager>();
    }

    void OnEnable(){
        FindObjectOfType<Camera2DFollow>().target = gameObject.transform;
    }

    void OnCollisionEnter2D(Collision2D coll) {
        if (coll.gameObject.layer == 11){
            _onGround = true;
        }
    }

    void OnCollisionExit2D(Collision2D coll) {
        if(coll.gameObject.layer == 11){
            _onGround = false;
        }
    }

    float tmpTimer = 0f;
    void Update() {
        if (_iManager != null) {
            // touchGround is never cleared here, so after the first landing with both chassis
            // parts down, airtime can accumulate on every later jump.
            if ((!_onGround) && _chassis[0]._onGround && _chassis[1]._onGround) {
                touchGround = true;
            }
            if (_iManager.play && !_iManager.finish) {
                if ((!_onGround) && (!_chassis[0]._onGround) && (!_chassis[1]._onGround)) {
                    isFly = true;
                    if (touchGround) tmpTimer += 1 * Time.deltaTime;
                } else {
                    isFly = false;
                    tmpTimer = 0f;
                }
                // Flight must last over half a second before flyTime grows, so small bumps add
                // nothing.
                if ((isFly) && (tmpTimer > 0.5f)) {
                    _iManager.flyTime += 1 * Time.deltaTime;
                }
            }
            if (_iManager.finish && _audio != null) {
                _audio.mute = true;
            }
        }
        if (_audio != null) {
            // Pitch rises with squared speed: at speed 10 (sqrMagnitude 100) it is 1.01; at speed
            // 100 (sqrMagnitude 10000) it reaches 2.0, the clamp ceiling. Multiplying by timeScale
            // lowers the pitch in slow motion.
            _pitch = (1f + _body.velocity.sqrMagnitude * 0.0001f) * Time.timeScale;
            _pitch = Mathf.Clamp(_pitch, 0.1f, 2f);
            _audio.pitch = _pitch;
        }
        // Only allowed on the ground. The current car is then placed 5 units above this car.
        if (CnControls.CnInputManager.GetButtonDown("Turn") && (!isFly)) {
            FindObjectOfType<TransportManager>().AddCarPose(PlayerPrefs.GetInt("curPlayer"));
            FindObjectOfType<TransportManager>().curCar.transform.position = transform.position + Vector3.up * 5f;
        }
        if (_turnCar) {
            _newTurn = Quaternion.Lerp(transform.rotation, _turn, Time.time * 0.001f);
            _body.rotation = _newTurn.eulerAngles.z;
            _timerTurn += 1 * Time.deltaTime;
            if (_timerTurn >= 1f) {
                _turnCar = false;
                _timerTurn = 0f;
            }
        }
        // Without both wheels, the driving code and the play-state freeze below are skipped.
        if ((frontwheel == null) || (backwheel == null)) return;
        if ((CnControls.CnInputManager.GetButtonDown("Boom")) && (isNitro)) {
            // Rotates the world right axis by the car's Z angle, so the push follows the car's
            // heading.
            Vector2 dir = Quaternion.AngleAxis(transform.rotation.eulerAngles.z, Vector3.forward) * Vector3.right;
            _body.AddForce(dir * 1000f);
        }

        if  (CnControls.CnInputManager.GetButton("Jump")) {
            _iManager.play = true;
            // curSpeed grows by stepSpeed for each driven axle, and the motor speed falls by the
            // running total. With stepSpeed 10 and both axles driven, the front motor drops by 10
            // and the back by 20 in the first frame. Motor speeds carry over between frames until
            // play is false.
            if ((TractionFront) && (curSpeed < speedF) ) {
                curSpeed += stepSpeed;
                motorFront.motorSpeed -= curSpeed;
                motorFront.maxMotorTorque = torqueF;
                frontwheel.motor = motorFront;
            }
            if ((TractionBack) && (curSpeed < speedF) ) {
                curSpeed += stepSpeed;
                motorBack.motorSpeed -= curSpeed;
                motorBack.maxMotorTorque = torqueF;
                backwheel.motor = motorBack;
            }
        } else if  (CnControls.CnInputManager.GetButton("Brake")) {
            _iManager.play = true;
            if (TractionFront) {
                // Braking sets a fixed reverse-signed speed with brake torque instead of
                // accumulating.
                motorFront.motorSpeed = speedB * -1;
                motorFront.maxMotorTorque = torqueB;
                frontwheel.motor = motorFront;
            }
            if (TractionBack) {
                motorBack.motorSpeed = speedB * -1;
                motorBack.maxMotorTorque = torqueB;
                backwheel.motor = motorBack;
            }
        } else if  (CnControls.CnInputManager.GetButton("Boom")) {
            if (isNitro) {
                // The nitro cap is 1000 above speedF, and each driven axle adds 500 per frame.
                if ((TractionFront) && (curSpeed < speedF + 1000f) ) {
                    curSpeed += 500f;
                    motorFront.motorSpeed -= curSpeed;
                    motorFront.maxMotorTorque = torqueF;
                    frontwheel.motor = motorFront;
                }
                if ((TractionBack) && (curSpeed < speedF + 1000f) ) {
                    curSpeed += 500f;
                    motorBack.motorSpeed -= curSpeed;
                    motorBack.maxMotorTorque = torqueF;
                    backwheel.motor = motorBack;
                }
            }
        }else{
            // Releasing all buttons disables the motors, but the stored motor speeds remain for
            // the next press.
            curSpeed = 0;
            backwheel.useMotor = false;
            frontwheel.useMotor = false;
        }

        if (_iManager.play == false) {
            curSpeed = 0;
            motorBack.motorSpeed = 0;
            motorBack.maxMotorTorque = 0;
            backwheel.motor = motorBack;
            motorFront.motorSpeed = 0;
            motorFront.maxMotorTorque = 0;
            frontwheel.motor = motorFront;
            backwheel.useMotor = false;
            frontwheel.useMotor = false;
            // Freezing X keeps the car in place until play begins.
            _body.constraints = RigidbodyConstraints2D.FreezePositionX;
          } else {
                if (isFire) {
                    _iManager._btnFire.SetActive(true);
                }
                _body.constraints = RigidbodyConstraints2D.None;
            }
    } // Update()

    void OnTriggerStay2D(Collider2D coll) {
        if (coll.tag == "Nitro") {
            // Scaling by mass gives the same acceleration for any car weight, applied to world
            // right each physics step while overlapping.
            GetComponent<Rigidbody2D>().AddForce(Vector2.right * coll.GetComponent<Nitro>().speed * GetComponent<Rigidbody2D>().mass);
        }
    }

    void OnTriggerEnter2D(Collider2D coll) {
        if (coll.tag == "Finish") {
            Finish();
        }
    }

    public void Finish() {
        // Guard makes Finish run once, so the score is not added twice.
        if (_iManager.finish)
            return;
        GameController gmCtrl = FindObjectOfType<GameController>();
        FindObjectOfType<Camera2DFollow>().enabled = false;
        _iManager._scoreTable.SetActive(true);
        gmCtrl.totalScore += _iManager.currentScore;
        // Persists the new total under "totalScore".
        PlayerPrefs.SetInt("totalScore", gmCtrl.totalScore);
        _iManager.finish = true;
    }
}
