/*
 * At Start, adds a ColliderCreator to the second MeshFilter found on this object or its children,
 * tags it Concrete and sets layer 11, which WheelEffects checks. It needs at least two
 * MeshFilters.
 */
using UnityEngine;

public enum e2dVoronoiPeakType {
	LINEAR,
	SINE,
	QUADRATIC
}

public enum e2dGeneratorCurveMethod {
	PERLIN,
	MIDPOINT,
	VORONOI,
	WALK,
	PEAKS,
	NUM_METHODS
}

public class Terrain2D : MonoBehaviour {
	
	public PhysicsMaterial2D _mat;
	GameObject _mesh; 
	MeshFilter[] _filter;
	// Use this for initialization
	void Start () {
		
		
		
		_filter=GetComponentsInChildren<MeshFilter>();
		
		for(int i=1; i<2; i++)
		{
			_filter[i].gameObject.AddComponent<ColliderCreator>();
			
			_filter[i].gameObject.tag="Concrete";
			
			_filter[i].gameObject.layer=11;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
