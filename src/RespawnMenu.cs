using UnityEngine;

public class RespawnMenu : MonoBehaviour {
	
	/// <summary>
	/// Puts the saved vehicle back, at the point.
	/// </summary>
	public void RespawnTracktor(GameObject _point)
	{
		TransportManager _tManager=FindObjectOfType<TransportManager>();
		_tManager.AddCarPose(PlayerPrefs.GetInt("curPlayer"));
		_tManager.curCar.transform.position=_point.transform.position;
	}
}
