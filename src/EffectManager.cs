/*
 * Holds effect prefabs that Body, Bullet and Chassis instantiate and then destroy after a delay.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    public GameObject _blood;
    public GameObject _dust;
    public GameObject _smoke;
    public GameObject _stickFire;
    public GameObject _vechicleFair;
    public GameObject _hitFire;
    public GameObject _explosion;
    public GameObject _bullet;

	void Start()
    {
		
	}
	
	void Update()
    {
		
	}
}
