/*
 * Lets each part of a vehicle break off on a hard hit. A collision with anything not tagged
 * Concrete is scored as the velocity along the contact normal times the mass. Above 1, it makes
 * riding Enemies let go, detaches every Chassis under the same parent, and stops this part
 * colliding with that object again.
 */
using UnityEngine;

public class Chassis : MonoBehaviour
{
    public bool _chassis;
    public bool _detach;
    private Rigidbody2D _body;

    private void Start()
    {
        _body = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {

    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag!= "Concrete")
        {
            float _power = (Mathf.Abs(Vector3.Dot(coll.contacts[0].normal, _body.velocity) * _body.mass));

            if (_power > 1)
            {
            }

            if (_power > 1f && !_detach)
            {
                // Contacts on layers 13 and 14 neither release the Enemies nor get ignored.
                if (coll.gameObject.layer != 14 && coll.gameObject.layer != 13)
                {
                    // Searches the whole hierarchy from the root, so every Enemy on the vehicle
                    // lets go.
                    Transform[] _tr = transform.root.gameObject.GetComponentsInChildren<Transform>();
                    foreach (Transform t in _tr)
                    {
                        if (t.gameObject.GetComponent<Enemy>() != null)
                        {
                            t.gameObject.GetComponent<Enemy>().OffHang();
                        }
                    }
                }
                if (_power > 1)
                {
                    DestroyVehicle(_power);
                    if (coll.gameObject.layer != 14 && coll.gameObject.layer != 13)
                    {
                        Physics2D.IgnoreCollision(GetComponent<Collider2D>(), coll.collider);
                    }

                }

            }
            if (_power > 1)
            {
                if (coll.gameObject.layer != 14 && coll.gameObject.layer != 13)
                {
                    Physics2D.IgnoreCollision(GetComponent<Collider2D>(), coll.collider);
                }
            }
        }
    }

    public void DetachChassis(float _force)
    {
        // The _detach flag turns repeat calls from other parts into no-ops, and it also stops this
        // part from starting DestroyVehicle again.
        if (_detach)
        {
            return;
        }

        if (gameObject.GetComponent<FixedJoint2D>() != null)
        {
            gameObject.GetComponent<FixedJoint2D>().enabled = false;
        }
        if (gameObject.GetComponent<WheelJoint2D>() != null)
        {
            gameObject.GetComponent<WheelJoint2D>().enabled = false;
        }

        _body.AddForce(Vector3.up * 500);
        GameObject _go = Instantiate(FindObjectOfType<EffectManager>()._smoke);
        _go.transform.position = transform.position;
        // The smoke scales with the impact, so power 3 gives a 3 × 3 cloud.
        _go.transform.localScale = new Vector3(_force, _force, 1);
        Destroy(_go.gameObject, 5);

        if (!_chassis)
        {
        }
        _detach = true;
    }

    void DestroyVehicle(float _force)
    {
        // Walks the parent's children and detaches every Chassis, this one included.
        Rigidbody2D[] _body = gameObject.transform.parent.GetComponentsInChildren<Rigidbody2D>();
        for (int i = 0; i < _body.Length; i++)
        {
            if (_body[i].gameObject.GetComponent<Chassis>() != null)
            {
                _body[i].gameObject.GetComponent<Chassis>().DetachChassis(_force);
            }
        }
    }
}
