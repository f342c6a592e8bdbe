/*
 * Drives a car's wheel motors with no input, raising curSpeed by stepSpeed for each driven axle
 * every frame until it reaches speedF. Each accepted step adds the running curSpeed to the motor
 * speed, with the opposite sign to the player car. Once the cap is reached, the motors keep their
 * last values. Nitro triggers push it right, and a Finish trigger only stops camera follow.
 */
using UnityEngine;
using UnityStandardAssets._2D;

public class carControllerAi : MonoBehaviour {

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

    public bool TractionFront = true;
    public bool TractionBack = true;


    void Start() {
    }

    void OnEnable(){
    }

    void Update() {
        if (TractionFront && (curSpeed < speedF) ) {
            curSpeed += stepSpeed;
            motorFront.motorSpeed += curSpeed;
            motorFront.maxMotorTorque = torqueF;
            frontwheel.motor = motorFront;
        }
        if (TractionBack && (curSpeed < speedF) ) {
            curSpeed += stepSpeed;
            motorBack.motorSpeed += curSpeed;
            motorBack.maxMotorTorque = torqueF;
            backwheel.motor = motorBack;
        }
    } // Update()


    void OnTriggerStay2D(Collider2D coll) {
        if (coll.tag == "Nitro") {
            // Unlike the player car, the force here is not scaled by mass, so heavier bodies
            // accelerate less.
            GetComponent<Rigidbody2D>().AddForce(Vector2.right * coll.GetComponent<Nitro>().speed);
        }
    }

    void OnTriggerEnter2D(Collider2D coll) {
        if (coll.tag == "Finish") {
            FindObjectOfType<Camera2DFollow>().enabled = false;
        }
    }
}
