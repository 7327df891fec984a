/*
 * Turns the attached mesh inside out at Start, so it renders from the opposite side.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]


public class ReverseNormals : MonoBehaviour 
{
	void Start()
	{
		 
		 
		MeshFilter meshFilter = (MeshFilter)GetComponent(typeof(MeshFilter));
		if(meshFilter != null) 
		{
			Mesh mesh = meshFilter.mesh;
			Vector3[] normals = mesh.normals;
			for (int i = 0; i < normals.Length; i++)
			normals[i] = -normals[i];
			mesh.normals = normals;
			
			for(int m = 0; m < mesh.subMeshCount; m++) 
			{
				int[] triangles = mesh.GetTriangles(m);
				for(int i = 0; i < triangles.Length; i += 3) 
				{
					// Swapping two indices of each triangle reverses its winding, which flips the
					// culled face to match the negated normals.
					int temp = triangles[i + 0];
					triangles[i + 0] = triangles[i + 1];
					triangles[i + 1] = temp;
				}
				mesh.SetTriangles(triangles, m);
			}
		}
	}
		 
		 
		 
}
