/*
 * Drives one limb of a ragdoll character. On start it takes managers and level data from its
 * Enemy, reads the current skin from PlayerSettings, and tints or dresses the sprite according to
 * the skin and the GameObject's name. Each collision is turned into an impact value: the velocity
 * along the contact normal times the mass. Rising thresholds of that value wake the Enemy, spawn
 * blood and dust, release a hang, break the limb off and start RedAlert. RedAlert adds score, may
 * trigger slow motion, and flashes the limb red while fading the bone sprite in and out; the
 * attack flag keeps it to one flash at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Body : MonoBehaviour
{
    [SerializeField]
    private GameObject _bone;
    private Rigidbody2D _body;
    private SpriteRenderer _sprite;

    private bool attack;
    private GameObject _fire;
    private float silaUdara;
    [HideInInspector]
    public bool onFire;
    private EffectManager _eManager;
    private GameController _game_controller;
    [HideInInspector]
    public Enemy _enemy;
    private IGameManager _iManager;
    private HingeJoint2D _joint;
    private float startRotZ, curRotZ;
    /// <summary>
    /// Holds the hinge's original limits as x = min and y = max, so UpdateJoint shifts them from
    /// the starting values instead of stacking earlier shifts.
    /// </summary>
    private Vector2 hingeRot;
    private bool _newHinge;
    public int curLevel;
    public int curTransport;
    private int _skin;
    [SerializeField]
    private bool _leftBody;
    private bool _sceleton;
    private PlayerSettings _pSet;
    private Color _tmpColor;
    private Color tempColor;
    /// <summary>
    /// Start overwrites this with 5, so the collision thresholds become 0.75 for the flash, 2.5 for
    /// dust and 5 for blood, and RedAlert's break check compares squared speed against 100.
    /// </summary>
    public float _forceBounce=1;
    Color colorVsePersonazi = new Color(0.6f, 0f, 0f, 1f); //0.6f, 0f, 0f, 1f
    Color colorDeadPool = Color.red;

    private Fatman _fatman;

    void Start()
    {
        _bone.GetComponent<SpriteRenderer>().color = new Color32(1, 1, 1, 0);
        _body = GetComponent<Rigidbody2D>();
        _sprite = GetComponent<SpriteRenderer>();
        // Deactivates the bone overlay; it comes back only through HideBones(true) in RedAlert's
        // break branch.
        HideBones(false);
        _forceBounce=5;
        _joint = GetComponent<HingeJoint2D>();
        if (_joint != null)
        {
            startRotZ = transform.rotation.eulerAngles.z;
            hingeRot.x = _joint.limits.min;
            hingeRot.y = _joint.limits.max;
        }
        _eManager = _enemy._eManager;
        _iManager = _enemy._iManager;
        // Level and transport feed RedAlert's score multipliers; curTransport is read again on
        // every collision, but curLevel is read only here.
        curLevel = _iManager.curLevel;
        curTransport = _iManager.curTransport;
        _game_controller = _enemy._iManager._gController;

        // Gives the torso of an Enemy that is already fallen an upward push as it appears.
        if (_enemy._fallen && gameObject.name == "spine1")
        {
            _body.AddForce(Vector2.up * 500);
        }

         _pSet = _game_controller.gameObject.GetComponent<PlayerSettings>();
        if (_pSet != null)
        {
            _skin = _pSet._skin;
        }

        if (_skin < 5)
        {
            tempColor = colorVsePersonazi;
        } else
        {
            tempColor = colorDeadPool;
        }

        if (gameObject.name == "Hand_r" || gameObject.name == "Hand_r2")
        {
            _sprite.sortingOrder = 2;
        }

        // Only super hero bodies are recoloured. Each skin branch sets a base colour, a second
        // colour for parts flagged _leftBody, and a third for parts picked by name, and hands the
        // Head to the matching PlayerSettings skin method.
        if (!_enemy.is_super_hero)
        {
        }
        else
        {
            if (_skin == 0)
            {
                _sprite.color = _pSet._maleColor;
            }
            else if (_skin == 1) //Hulk
            {
                _fatman = _pSet._fatman;
                _fatman.ChangeSprite(_sprite);
                _sprite.color = _pSet._hulkColor;
                if (_leftBody)
                {
                    _sprite.color = _pSet._hulkColor2;
                }
                if (gameObject.name == "foot_r" || gameObject.name == "foot_l" || gameObject.name == "spine2")
                {
                    _sprite.color = _pSet._hulkPans;
                }
                if (gameObject.name == "Head")
                {
                    _pSet.HulkSkin(gameObject);
                }                
            }
            else if (_skin == 2)//Spider
            {
                _sprite.color = _pSet._spiderColor;
                if (_leftBody)
                {
                    _sprite.color = _pSet._spiderColor2;
                }
                if (gameObject.name == "foot_r" || gameObject.name == "foot_l" || gameObject.name == "Hand_r" || gameObject.name == "Hand_l")
                {
                    _sprite.color = _pSet._spiderPans;
                }
                if (gameObject.name == "Head")
                {
                    _pSet.SpiderSkin(gameObject);
                    // The negative x scale mirrors the head horizontally.
                    gameObject.transform.localScale = new Vector3(-1, 1, 0);
                }
            }
            else if (_skin == 3)//IronMan
            {
                _sprite.color = _pSet._ironColor;
                if (_leftBody)
                {
                    _sprite.color = _pSet._ironColor2;
                }
                if (gameObject.name == "foot_r" || gameObject.name == "foot_l" || gameObject.name == "Hand_r" || gameObject.name == "Hand_l")
                {
                    _sprite.color = _pSet._ironPans;
                }
                if (gameObject.name == "Head")
                {
                    _pSet.IronSkin(gameObject);
                    gameObject.transform.localScale = new Vector3(-1, 1, 0);
                }
            }
            else if (_skin == 4)//CampAmerica
            {
                _sprite.color = _pSet._capColor;
                if (_leftBody)
                {
                    _sprite.color = _pSet._capColor2;
                }
                if (gameObject.name == "foot_low" || gameObject.name == "foot_low2" || gameObject.name == "Hand_l2" || gameObject.name == "Hand_r2")
                {
                    _sprite.color = _pSet._capPans;
                }
                if (gameObject.name == "spine2a")
                {
                    _sprite.color = new Color(1f, 1f, 1f, 1f);
                }
                if (gameObject.name == "Head")
                {
                    _pSet.CapSkin(gameObject);
                    gameObject.transform.localScale = new Vector3(-1, 1, 0);
                }
            }
            else if (_skin == 5)//DeadPool
            {
                _sprite.color = _pSet._deadColor;
                if (_leftBody)
                {
                    _sprite.color = _pSet._deadColor2;
                }
                if (gameObject.name == "foot_low2" || gameObject.name == "foot_low")
                {
                    _sprite.color = _pSet._deadPans;
                }
                // Each helper checks the GameObject's name itself, so the hand is added only to
                // Hand_r2 or Hand_l2 and the foot only to foot_r or foot_l.
                AddDeadFoot();
                AddDeadHand();
                if (gameObject.name == "Head")
                {
                    _pSet.DeadSkin(gameObject);
                }
            }

            _tmpColor = _sprite.color;
        }
    }


    private bool _deadHandAdded;
    void AddDeadHand()
    {
        // This flag limits each part to at most one added hand, however many times the method is
        // called.
        if(_deadHandAdded)
        {
            return;
        }

        if (gameObject.name == "Hand_r2" || gameObject.name == "Hand_l2")
        {
            GameObject _go = Instantiate(_pSet._deadHand);
            _go.transform.rotation = gameObject.transform.rotation;
            // Parenting the copy and then zeroing its local position and setting unit local scale
            // makes it sit exactly on the limb and follow it.
            _go.transform.parent = gameObject.transform;
            _go.transform.localPosition = new Vector3(0, 0, 0);
            _go.transform.localScale = new Vector3(1, 1, 1);
            _deadHandAdded = true;
        }
    }
    private bool _deadFootAdded;
    void AddDeadFoot()
    {
        if (_deadFootAdded)
        {
            return;
        }

        if (gameObject.name == "foot_r" || gameObject.name == "foot_l")
        {
            GameObject _go = Instantiate(_pSet._deadFoot);
            _go.transform.rotation = gameObject.transform.rotation;
            _go.transform.parent = gameObject.transform;
            _go.transform.localPosition = new Vector3(0, 0, 0);
            _go.transform.localScale = new Vector3(1, 1, 1);
            _deadFootAdded = true;
        }
    }
    private void Update()
    {
        if (_enemy._newHinge && !_newHinge)
        {
            _newHinge = true;
        }
    }

    public void UpdateJoint()
    {
        if (_joint == null)
        {
            return;
        }

        // Re-centres the hinge limits on the current rotation. With original limits -30 to 30 and
        // a z rotation of 90, the joint then allows 60 to 120.
        curRotZ = transform.rotation.eulerAngles.z;
        JointAngleLimits2D _limit = _joint.limits;
        _limit.min = hingeRot.x + curRotZ;
        _limit.max = hingeRot.y + curRotZ;
        _joint.limits = _limit;
        _newHinge = true;
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Oil")
        {
            // These named parts never catch fire.
            if (gameObject.name == "nice" || gameObject.name == "foot_low2" || gameObject.name == "spine2")
            {
                return;
            }
            // Only one fire burns at a time. After the 5-second Destroy removes it, the reference
            // compares equal to null, so a new Oil contact can light the part again.
            if (_fire == null)
            {
                EffectManager _eManager = FindObjectOfType<EffectManager>();
                _fire = Instantiate(_eManager._stickFire);
                _fire.transform.parent = gameObject.transform;
                _fire.transform.localPosition = new Vector3(0, 0, 0);
				Destroy(_fire.gameObject, 5);
            }
        }
    }

    void HideBones(bool off)
    {
        // Clears the tint to fully transparent before toggling, so the bone starts invisible and
        // RedAlert fades its alpha up from there.
        _bone.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        _bone.SetActive(off);
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        curTransport = _iManager.curTransport;

        if (coll.contacts.Length > 0)
        {
            // Example: velocity (3, -4) hitting flat ground with normal (0, 1) at mass 2 gives
            // |-4| × 2 = 8. With no contacts, the previous hit's value is kept.
            silaUdara = (Mathf.Abs(Vector3.Dot(coll.contacts[0].normal, _body.velocity) * _body.mass));
        }


        // Saw hits bleed at the contact point whatever the impact strength.
        if (coll.gameObject.tag=="Saw" && _game_controller.onBlood)
        {
            GameObject _go = Instantiate(_eManager._blood);
            _go.transform.position = coll.contacts[0].point;
            Destroy(_go.gameObject, 1.5f);
        }

        if (coll.gameObject.tag == "Concrete")
        {
            
        }
        // Any non-Concrete contact, while the Enemy's sleep flag is false, wakes it and stops its
        // run. Setting sleep afterwards makes this happen once.
        if (coll.gameObject.tag != "Concrete" && !_enemy.sleep)
        {
            _enemy.WakeUpEnemy(false);
            _enemy.OffRun();
            _enemy.sleep = true;
        }
        
        float _power = silaUdara;

        if (_power > 0.1f)
        {
        }

        // Above 15 the limb breaks off: the hinge is removed, the part counts once toward
        // scoreBodyParts, and the object is destroyed after 5 seconds. With the hinge gone, later
        // hits skip this branch.
        if (_power > 15)
        {
            if (GetComponent<HingeJoint2D>()!= null)
            {
                GetComponent<HingeJoint2D>().enabled=false;

                if(_game_controller.onBlood)
                {
                    // With blood on and no blood prefab, this returns from the whole handler, so
                    // the remaining checks and the flash don't run for this hit.
                    if (_eManager._blood == null)
                    {
                        return;
                    }
                GameObject _go = Instantiate(_eManager._blood);
                _go.transform.position = transform.position;
                Destroy(_go.gameObject, 1.5f);
                }

                _iManager.scoreBodyParts++;
                Destroy(GetComponent<HingeJoint2D>());
                Destroy(gameObject, 5);
            }
        }


        if (_power > 2)
        {
            if (_enemy.hang)
            {
                _enemy.OffHang();
            }
        }

        if (_power > 0.15f*_forceBounce)
        {
            // The attack flag stops blood and dust from spawning while a flash is running.
            if (_power > 1 * _forceBounce && !attack)
            {
                if(_game_controller.onBlood)
                {
                    if (_eManager._blood == null)
                    {
                        return;
                    }
                GameObject _go = Instantiate(_eManager._blood);
                if (coll!= null)
                {
                    _go.transform.position = coll.contacts[0].point;
                }
                Destroy(_go.gameObject, 1.5f);
                }
            }

            if (_power > 0.5f * _forceBounce && !attack)
            {
                GameObject _go = Instantiate(_eManager._dust);
                _go.transform.position = coll.contacts[0].point;
                Destroy(_go.gameObject, 1.5f);
            }

            // Passes squared speed, not the impact value, so RedAlert's thresholds are in squared
            // units.
            StartCoroutine(RedAlert(_body.velocity.sqrMagnitude));
        }
    }


    IEnumerator RedAlert(float velocity)
    {
        // Ignored while a flash is running, so only the first of several rapid hits scores.
        if (!attack)
        {
            attack = true;

            // Example: level 2, transport 3 and squared speed 10000 give a multiplier of 1 + (4 +
            // 9) × 0.15 = 2.95, which adds (int)(2 × 2.95) = 5 to scoreUdary.
            float _mnojitel = 1 + (curLevel * curLevel + curTransport * curTransport) * 0.15f;
            _iManager.scoreUdary += (int)(velocity / 5000 * _mnojitel);

            // Squared speed above 100 counts as a break, which means speed above 10 with the value
            // of 5.
            if (velocity > 20 * _forceBounce)
            {
                // Level 7 uses a fixed 200 in place of the squared level. For other levels, level
                // 2, transport 3 and squared speed 10000 add (int)(2 × 8) = 16.
                if (curLevel == 7)
                {
                    _iManager.scorePerelomy += (int)(velocity / 5000 * (1 + (200 + curTransport)));
                }
                else
                {
                    _iManager.scorePerelomy += (int)(velocity / 5000 * (1 + (curLevel * curLevel + curTransport)));
                }

                HideBones(true);
                // Slow motion plays only on the first break, because live is cleared here.
                if (_enemy.live)
                {
                    FindObjectOfType<IGameManager>().PlaySlowMo();
                    _enemy.live = false;
                }
            }

            Color _tmpColor = _sprite.color;
            // The red channel rises from 0.3 by 0.025 every 0.05 seconds, and the bone alpha rises
            // at three times f. The second loop runs the same steps back down, so the whole flash
            // lasts roughly 1.4 seconds.
            for (float f = 0f; f < 0.35f; f += 0.025f)
            {
                _sprite.color = new Color(0.3f + f, _tmpColor.g, _tmpColor.b, 1);
                yield return new WaitForSeconds(0.05f);
                // The bone alpha is visible only if the break branch has activated the bone.
                if (velocity > 1.5f * _forceBounce)
                {
                    _bone.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, f * 3);
                }
            }

            for (float f = 0f; f < 0.35f; f += 0.025f)
            {
                _sprite.color = new Color(0.6f - f, _tmpColor.g, _tmpColor.b, 1);
                yield return new WaitForSeconds(0.05f);
                if (velocity > 1.5f * _forceBounce)
                {
                    _bone.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1 - f * 3);
                }
            }
            // silaUdara is read after the flash, so it holds the latest collision's value, not the
            // one that started this coroutine.
            if (silaUdara > 1)
            {
                if (GetComponent<FixedJoint2D>() != null)
                {
                    GetComponent<FixedJoint2D>().enabled = false;
                    Destroy(GetComponent<FixedJoint2D>());
                }
            }
            _sprite.color = _tmpColor;
            HideBones(false);
            attack = false;
        }
    }
}
