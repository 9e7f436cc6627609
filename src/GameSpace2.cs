/*
 * At start, scatters copies of every object tagged dec_par across a square grid from -70 to 70 on
 * x and z. Each copy is placed at a random point in its cell, with a random yaw and a random
 * scale. Copies are retagged decor, so a later search for dec_par finds only the templates.
 */
using UnityEngine;

public class GameSpace2 : MonoBehaviour {
	
	private float x1 = -70.0f;
	private float x2 = 70.0f;
	
	float dx,dz,radius;
	float x11,z1,z2;
	float koef_empt;
	float inty;
	float TerrY;
	
	
	
	GameObject[] Monster;
	
	bool startset=false;
	
	// Use this for initialization
	void Start () {
		x11 = x2;
		z1 = x1;
		z2 = x2;	

		InitiateObj(2);
		startset = true;
	}

	void StandObject2(int numline, GameObject obj,float minscale, float maxscale, float dxx){
		int k=0;
		Quaternion Rot=Quaternion.identity;
		
		GameObject newObj;
		float scale_;
		
		// quad is the number of cells squared. With 140 units and 4-unit cells it gives 35 × 35 =
		// 1225.
		float quad=2.0f * x11/dxx * (2.0f * x11/dxx);

    for(float z=z1;z<z2;z+=dxx){

     for(float x=x1;x<x2;x+=dxx){          
		// A cell is filled when a roll in [0, 1225) falls below 5, about 0.4 percent of cells.
		// There are at most 4 per row, because k is reset at the end of each row.
		if (k<numline && Random.Range(0.0f, quad)<numline+1){ 
               // Keeps the template's x and z tilt and randomises only the rotation around y.
               Rot.eulerAngles = new Vector3(obj.transform.eulerAngles.x,Random.Range(0,360),obj.transform.eulerAngles.z);
                newObj = Instantiate(obj,
                     new Vector3( x + Random.Range(0.1f*dxx, dxx*0.9f),  inty, z + Random.Range(0.1f*dxx, dxx*0.9f) ),
                     Rot) as GameObject;

               
                scale_=Random.Range(minscale, maxscale);
                // The random factor of 0.8 to 1.5 multiplies the template's own scale.
                newObj.transform.localScale=newObj.transform.localScale*scale_;
                newObj.name=obj.name+newObj.transform.position.x+""+newObj.transform.position.z;
                if(newObj.tag=="dec_par")	newObj.tag="decor";

		k++;
		};
		};
		k=0;
		};

	}

	void InitiateObj(int num)
	{	
		int numline=20;
		int numline_tree=4;
		inty=0.7f;

        GameObject[] dec_obj = GameObject.FindGameObjectsWithTag("dec_par"); // ищем все декорации
		for(int k=0; k<dec_obj.Length; k++)
			{	
			StandObject2(numline_tree,dec_obj[k], 0.8f, 1.5f, 4.0f);
			}
	}
	
}
