using System.Collections.Generic;
using UnityEngine;

public class ColliderCreator : MonoBehaviour
{
    void Start()
    {
        int[] oldTris = GetComponent<MeshFilter>().mesh.triangles;
        Vector3[] oldVerts = GetComponent<MeshFilter>().mesh.vertices;


        Dictionary<string, KeyValuePair<int, int>> boundary = new Dictionary<string, KeyValuePair<int, int>>(); //create a dictionary for the verticies 
        //track how many times the edge is hit by a triangle

        for (int i = 0; i < oldTris.Length; i += 3) //loop through triangles
        {
            for (int j = 0; j < 3; j++)
            {
                int vertA = oldTris[i + j];
                int vertB = oldTris[((i + j + 1) > i + 2) ? i : i + j + 1]; //get the pair of verticies that make up that side of the triangle (in j)

                //normalize name order - for instance a -> b is no different to b -> a
                string key = Mathf.Min(vertA, vertB) + ":" + Mathf.Max(vertA, vertB);



                if (boundary.ContainsKey(key))
                {
                    boundary.Remove(key);
                }
                else
                {
                    boundary.Add(key, new KeyValuePair<int, int>(vertA, vertB));
                }
            }
        }

        //create an empty dictionary
        Dictionary<int, int> lookup = new Dictionary<int, int>();
        foreach (KeyValuePair<int, int> edge in boundary.Values)
        {
            if (lookup.ContainsKey(edge.Key) == false)
            {
                lookup.Add(edge.Key, edge.Value);
            }
        }


        PolygonCollider2D p = gameObject.AddComponent<PolygonCollider2D>(); //get the collider

        p.pathCount = 0;
        int s = 0;
        int v0 = s;
        int vmax = s;
        List<Vector2> path = new List<Vector2>();

        while (true)
        {
            path.Add(oldVerts[v0]);
            v0 = lookup[v0];          //Travel round the edge by looking up the next vertex in the dictionary (lookup where key=a and add b ie set a = b)
            vmax = (v0 > vmax) ? v0 : vmax;
            if (v0 == s)                //if loop is about to close then there are no more edge, hence create new polygon collider 
            {
                p.pathCount++;
                p.SetPath(p.pathCount - 1, path.ToArray());             //Sets the path at index to the set of points in points. 
                path.Clear();

                if (lookup.ContainsKey(vmax + 1))
                {
                    s = vmax + 1;                       //this finds the next chunk of unlooped edges and repeats
                    v0 = s;
                }
                else
                    break;
            }
        }
        GetComponent<PolygonCollider2D>().sharedMaterial = FindObjectOfType<Terrain2D>()._mat;
    }
}
