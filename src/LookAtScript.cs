/*
 * Asset holding a target object and a list of registered objects. AddTransObject appends to the
 * list, objectList returns that same list, and LogObjects prints each object's world position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



[System.Serializable]
public class LookAtScript : ScriptableObject
{
	public GameObject target;

	[SerializeField] 
	private List<GameObject> translatableObjects=new List<GameObject>();


	public void AddTransObject(GameObject transObj) {
		translatableObjects.Add (transObj);
	}

	public void LogObjects() {
		for (int i = 0; i < translatableObjects.Count; i++) {
			Debug.Log (translatableObjects[i].transform.position);
		}
	}
		
	public List<GameObject> objectList
	{
		get { return translatableObjects; }

	}
}
