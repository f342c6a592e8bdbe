/*
 * Runs screen transitions on the camera's vignette: it fades the vignette out on start and fades
 * it in for a restart or before loading a scene. It also pulses a black overlay that respawns a
 * tractor at its darkest point. Each transition is a coroutine stepping by 0.1 every 0.01 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CamEffect : MonoBehaviour
{
    VignetteAndChromaticAberration _vig;
    public Image _black;

    private void Start()
    {
        _vig = GetComponent<VignetteAndChromaticAberration>();
        StartCoroutine(ShowScreen());
    }

    private void Update()
    {

    }

    IEnumerator ShowScreen()
    {
        // Steps the intensity 1, 0.9 and so on down to about 0.2, then sets exactly 0.15 after the
        // loop.
        for (float i = 1; i > 0.15f; i -= 0.1f)
        {
            _vig.intensity = i;
            if (i == 0)
            {
                
            }
            yield return new WaitForSeconds(0.01f);
        }
         _vig.intensity = 0.15f;
    }

    public void RestartLevel()
    {
        StartCoroutine(CloseScreen());
    }

    public void PlayLevel(int _level)
    {     
        StartCoroutine(CloseMainMenu(_level));
    }

    IEnumerator CloseScreen()
    {
        for (float i = 0.15f; i <= 1; i += 0.1f)
        {
            _vig.intensity = i;
            // Resets the time scale on each step. The waits use scaled time, so a paused or slowed
            // game would otherwise stall the fade.
            Time.timeScale = 1;
            yield return new WaitForSeconds(0.01f);
        }

        _vig.intensity = 1;
    }

    IEnumerator CloseMainMenu(int _level)
    {
        for (float i = 0.15f; i <= 1; i += 0.1f)
        {
            _vig.intensity = i;
            Time.timeScale = 1;
            yield return new WaitForSeconds(0.01f);
        }

        _vig.intensity = 1;
        // Loads the scene by build index once the vignette is closed.
        SceneManager.LoadScene(_level);
    }

    public void PlayScreenBlack(GameObject _go)
    {
        StartCoroutine(ScreenBlack(_go));
    }

    IEnumerator ScreenBlack(GameObject _go)
    {
        bool _activ = false;
        // The alpha 1 - |f| climbs to full black near f = 0 and falls back; for example, f = -0.5
        // gives 0.5. RespawnTracktor runs once, on the first step with f at or above 0.
        for (float f = -1.1f; f < 1.1f; f += 0.1f)
        {
            if (f>= 0 && !_activ)
            {
                FindObjectOfType<RespawnMenu>().RespawnTracktor(_go);
                _activ = true;
            }

            _black.color = new Color(0, 0, 0, 1 - Mathf.Abs(f));
            yield return new WaitForSeconds(0.01f);
        }
    }

}
