/*
 * Moves a projectile along its own facing each frame. It replaces itself with an explosion effect
 * when it hits anything outside layer 9 or enters a trigger tagged Character.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float speed;
    Rigidbody2D _body;
    Quaternion _startRot;
    Vector3 _startVRot;
    Vector3 _napr;

    private void Start()
    {
        _body = GetComponent<Rigidbody2D>();
        _startRot = transform.rotation;
        _startVRot = Vector3.ClampMagnitude(_startRot.eulerAngles, 1);
    }

    private void Update()
    {
         
        // The direction is the unit x axis turned by the z rotation. The step is a fixed 500 units
        // per second, scaled by deltaTime.
        Vector3 dir = Quaternion.AngleAxis(transform.rotation.eulerAngles.z, Vector3.forward) * Vector3.right;
        _body.MovePosition(transform.position + dir * 500 * Time.deltaTime);
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.layer != 9)
        {
            GameObject _go = Instantiate(FindObjectOfType<EffectManager>()._explosion);
            _go.transform.position = transform.position;
            // The explosion copy is removed after 1.5 seconds.
            Destroy(_go.gameObject, 1.5f);
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Character")
        {
            GameObject _go = Instantiate(FindObjectOfType<EffectManager>()._explosion);
            _go.transform.position = transform.position;
            Destroy(_go.gameObject, 1.5f);
            Destroy(gameObject);
        }
    }
}
