/*
 * Lets the player drop stickman prefabs into the world by touch while the game is playing, with a
 * shared cooldown. _timer01 drops to 0 on each drop and refills at 0.5 per second, so a new drop
 * is allowed after two seconds. Update disables the selector buttons and draws their fill from
 * this timer while highlighting the selected prefab.
 */
using UnityEngine;
using UnityEngine.UI;


public class CreateStickman : MonoBehaviour
{
    public int curStick;
    public GameObject[] goStick;
    public Button[] _buttons;
    public Image[] _images;
    Camera cam;
    IGameManager _gController;
    public GameObject panel;
    public GameObject handler;
    public GameObject textHelper;
    bool _handler;
    public int open_icon;

    private void Start()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        _gController = FindObjectOfType<IGameManager>();

        if (PlayerPrefs.HasKey("open_icon"))
        {
            open_icon = PlayerPrefs.GetInt("open_icon");
        } else
        {
            open_icon = 0;
        }

        // Only buttons up to index open_icon stay visible. With five buttons and open_icon 1,
        // indices 2 to 4 are hidden.
        for (int i = (_buttons.Length - 1); i > open_icon; i--)
        {
            _buttons[i].gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (_gController.play)
        {
            panel.SetActive(true);
            // The helper objects are shown once, the first time play is on.
            if (!_handler)
            {
                handler.SetActive(true);
                textHelper.SetActive(true);
                _handler = true;
            }

        } else
        {
            panel.SetActive(false);
        }


        if (CnControls.CnInputManager.GetButton("Create"))
        {
            // Uses the newest touch as the drop point.
            AddStick(Input.touches.Length-1);
        }

        if (_timer01 <= 1)
        {
            _timer01 += 0.5f * Time.deltaTime;
        }

        for (int i = 0; i < _buttons.Length; i++)
        {
            if (_timer01 < 1)
            {
                _buttons[i].interactable = false;
            }
            else
            {
                _buttons[i].interactable = true;
            }
            if (i == curStick)
            {
                _buttons[i].image.color = new Color(1, 1, 1, 1);
            }
            else
            {
                _buttons[i].image.color = new Color(1, 1, 1, 0.5f);
            }
            _images[i].fillAmount = _timer01;
        }
    }

    private float _timer01 = 1;
    public void AddStick(int _touch)
    {
        if (!_gController.play)
        {
            return;
        }

        if (_timer01 < 1)
        {
            return;
        }

        Vector2 _pos = CnControls.CnInputManager.GetTouch(_touch).position;
        Vector3 _pos3 = cam.ScreenToWorldPoint(new Vector3(_pos.x, _pos.y, 0));
        // Picks a skin from 1 to 5, since the upper bound is exclusive.
        FindObjectOfType<PlayerSettings>()._skin = Random.Range(1, 6);

        GameObject _go = Instantiate(goStick[curStick]);
        _go.transform.position = _pos3;
        // Resetting z to 0 puts the spawn on the 2D plane rather than at the camera's depth.
        _go.transform.position = new Vector3(_go.transform.position.x, _go.transform.position.y, 0);
        Destroy(_go, 6);

        _timer01 = 0;
    }

    /// <summary>
    /// Skips the play and cooldown checks, always spawns the first prefab and keeps it for 5
    /// seconds.
    /// </summary>
    public void AddStickHelper(Vector3 pos)
    {
        GameObject _go = Instantiate(goStick[0]);
        _go.transform.position = pos;
        Destroy(_go, 5);
    }


    public void ChangeStick(int _int)
    {
        curStick = _int;
    }
}
