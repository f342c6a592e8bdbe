using UnityEngine;

/// <summary>
/// The stickman's root: its flags, and the managers that its Body parts read.
/// </summary>
public class Enemy : MonoBehaviour {
	public bool live=true;
	public bool sleep;
	public bool hang;
	public bool _fallen;
	public bool is_super_hero;
	public bool _newHinge;
	[HideInInspector]
	public EffectManager _eManager;
	[HideInInspector]
	public IGameManager _iManager;
	
	void Awake () {
		_eManager=FindObjectOfType<EffectManager>();
		_iManager=FindObjectOfType<IGameManager>();
		foreach(Body _part in GetComponentsInChildren<Body>())
		{
			_part._enemy=this;
		}
	}
	
	public void WakeUpEnemy(bool _kinematic)
	{
		foreach(Rigidbody2D _body in GetComponentsInChildren<Rigidbody2D>())
		{
			_body.isKinematic=_kinematic;
		}
	}
	
	public void OffRun()
	{
		GetComponent<Animator>().enabled=false;
	}
	
	/// <summary>
	/// Lets go of the vehicle: the joints that hold it go off and it leaves the vehicle's hierarchy.
	/// </summary>
	public void OffHang()
	{
		hang=false;
		foreach(FixedJoint2D _joint in GetComponentsInChildren<FixedJoint2D>())
		{
			_joint.enabled=false;
		}
		transform.parent=null;
	}
}
