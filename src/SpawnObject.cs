/*
 * Serializable spawn rule, used by GridManager to copy ObjectInst onto DragParent children whose
 * names contain ID_name.
 */
using UnityEngine;

[System.Serializable]
public class SpawnObject {
	public GameObject DragParent;
	public string ID_name;
	public GameObject ObjectInst;
	public SpawnObject(string id,GameObject obj)
	{
		ID_name = id;
		ObjectInst = obj;
	}
	public SpawnObject()
	{
	}
}
