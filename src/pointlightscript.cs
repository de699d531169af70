/*
 * Fades a flash light toward zero and removes it after one second.
 */
using UnityEngine;

public class pointlightscript : MonoBehaviour {
	void Start ()
	{
		Destroy(gameObject, 1);
	}
	void Update () 
	{
	GetComponent<Light>().intensity=Mathf.Lerp(GetComponent<Light>().intensity,0,Time.deltaTime*10);
	}
}
