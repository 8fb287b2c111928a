/*
 * An editor action that bends a text mesh into an arc, turning each vertex's x distance from the
 * first vertex into an angle and its y into distance from the circle's centre.
 */
using UnityEngine;
public class RoundText : MonoBehaviour {
	public MeshFilter meshFilter = null;

	public float radius=20.0f;

    [ContextMenu("Apply")]
	public void Apply(){

		if (meshFilter != null) {

			Mesh mesh=meshFilter.sharedMesh;
		    Vector3[] vectors=mesh.vertices;
		    Vector3 firstVector=vectors[0];
		    Vector3 endVector=vectors[vectors.Length-1];
		    float length=endVector.x-firstVector.x;

		    float angle  =GetAngleByLength(length);
		    Vector3 oldVector=Quaternion.Euler(Vector3.forward*angle/2)*Vector3.up;
		    for(int i=0;i<vectors.Length;i++){
				Vector3 v=vectors[i];
				Vector3 r=Quaternion.Euler(Vector3.forward*GetAngleByLength(firstVector.x- v.x))*oldVector;

				vectors[i]=r*(radius+v.y)-Vector3.up*radius;
			}
			mesh.vertices=vectors;

			meshFilter.sharedMesh=mesh;



		}
	}

	float GetAngleByLength(float length){
		// Arc length to degrees: one circumference gives 360, so with radius 20 a length of about
		// 31.4 gives 90.
		return length/(2.0f*radius*Mathf.PI)*360.0f;
	}

}
