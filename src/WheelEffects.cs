/*
 * Spawns the pref particle effect and drives it from this object's Rigidbody2D. Simulation speed
 * follows the squared velocity, and while touching layer 11 the effect moves to the contact point.
 * The effect is destroyed along with this object.
 */
using UnityEngine;

public class WheelEffects : MonoBehaviour {
	public GameObject pref;
	ParticleSystem _p_system;
	public float speed;
	Rigidbody2D _body;
	GameObject go;
	float _simulationSpeed;
	float _min_speed;
	// Use this for initialization
	void Start () 
	{
		go=Instantiate(pref);
		
		_body=GetComponent<Rigidbody2D>();
		_p_system=go.GetComponent<ParticleSystem>();
	}
	// Update is called once per frame
	void Update () 
	{
	 speed=_body.velocity.sqrMagnitude;
	  // sqrMagnitude grows with the square of speed: a velocity of 10 gives 100, so the simulation
	  // runs at 5x.
	  _simulationSpeed=speed*0.05f;
	  
	 _min_speed=7f-speed*0.001f;
	  

	 ParticleSystem.MainModule main=_p_system.main;
	  main.simulationSpeed=_simulationSpeed;
		
	}
	
	
	
	void OnCollisionEnter2D(Collision2D _coll)
	{
	
		if(_coll.gameObject.layer==11)
		{
		   
		}
	}
	
	void OnCollisionStay2D(Collision2D _coll)
	{
	 
		if(_coll.gameObject.layer==11&&_coll.contacts.Length>0)
		{
		   for(int i=0;i<_coll.contacts.Length;i++)
		   {
			   // After the loop, only the last contact's point remains.
			   go.transform.position=_coll.contacts[i].point;
		   }
		}
	}
	
	void OnDestroy()
	{
		Destroy(go);
	}
	
	void OnCollisionExit2D(Collision2D _coll)
	{
		if(_coll.gameObject.layer==11)
		{
		   
		}
	}
}
