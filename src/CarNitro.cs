/*
 * Shows the nitro object only while the CnControls "Boom" button is held, checked every frame.
 */
using UnityEngine;

public class CarNitro : MonoBehaviour
{
    [SerializeField]
    private GameObject _nitro;

    void Start()
    {
        _nitro.SetActive(false); 
	}
	
	void Update()
    {
        if (CnControls.CnInputManager.GetButton("Boom"))
        {
            _nitro.SetActive(true);
        } else
        {
            _nitro.SetActive(false);
        }
	}
}
