/*
 * At start-up, merges every enabled mesh under this object into one mesh per material. It collects
 * each child's mesh and transform and groups them by material. It then disables the source
 * renderers and builds the combined meshes through MeshCombineUtility. If only one material is
 * found, the result goes on this object. Otherwise one child object is created for each material.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour {
	
	public bool generateTriangleStrips = true;
	
	// Use this for initialization
	void Start () {
		Component[] filters  = GetComponentsInChildren (typeof(MeshFilter)) ;
		// Combined vertices are placed in this object's local space: worldToLocal of this object
		// multiplied by each filter's localToWorld.
		Matrix4x4 myTransform = transform.worldToLocalMatrix;
		Hashtable materialToMesh = new Hashtable();
		
		for (int i=0;i<filters.Length;i++) {
			MeshFilter filter = (MeshFilter)filters[i];
			Renderer curRenderer =  filters[i].renderer;
			MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance ();
			instance.mesh = filter.sharedMesh;
			// Filters with no renderer, a disabled renderer or no mesh are skipped and left
			// untouched.
			if (curRenderer != null && curRenderer.enabled && instance.mesh != null) {
				instance.transform = myTransform * filter.transform.localToWorldMatrix;
				
			Material[] materials = curRenderer.sharedMaterials;
			for (int m=0;m<materials.Length;m++) {				
				// Material slots beyond the mesh's submesh count reuse the last submesh; for
				// example, 3 materials on a 2-submesh mesh map to submeshes 0, 1 and 1.
				instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);

				
				// The Hashtable maps each material to the list of instances that use it, and
				// creates the list the first time that material is seen.
				ArrayList objects  = (ArrayList)materialToMesh[materials[m]];
				if (objects != null) {
					objects.Add (instance);
				} else {
					objects = new ArrayList ();
					objects.Add (instance);
					materialToMesh.Add (materials[m], objects);
				}
			}		
			
			// The source renderer is hidden so that only the combined copy is drawn.
			curRenderer.enabled = false;
			}
		}
		
		foreach (DictionaryEntry de in materialToMesh) {
			ArrayList  elements  = (ArrayList)de.Value;
			MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));
				// With a single material, the mesh goes on this object, adding a MeshFilter and
				// MeshRenderer if they are missing. If there are no filters at all, the loop does
				// not run and nothing is created.
				if( materialToMesh.Count == 1 )
				{
					if (GetComponent(typeof(MeshFilter)) == null)
						gameObject.AddComponent(typeof(MeshFilter));
					if (!GetComponent("MeshRenderer"))
						gameObject.AddComponent("MeshRenderer");
	
					MeshFilter filter = (MeshFilter)GetComponent(typeof(MeshFilter));
					filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
					renderer.material = (Material)de.Key;
					renderer.enabled = true;			
				}
				else
				{			
					// Each child has an identity local transform, so vertices already expressed in
					// this object's local space line up correctly.
					GameObject go = new GameObject("Combined mesh");
					go.transform.parent = transform;
					go.transform.localScale = Vector3.one;
					go.transform.localRotation = Quaternion.identity;
					go.transform.localPosition = Vector3.zero;
					go.AddComponent(typeof(MeshFilter));
					go.AddComponent("MeshRenderer");
					go.renderer.material = (Material)de.Key;
					MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));
					filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
				}
		}		
	}
}
