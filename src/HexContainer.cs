/*
 * Pools Hexagon objects under a singleton set in Awake. GetEntity takes the first pooled item, or
 * instantiates the prefab when the list is empty, then reparents it with unit scale and no
 * rotation. UnUseItem adds an item at the list end and parents it back under this container.
 */
using UnityEngine;
using System.Collections.Generic;

public class HexContainer : MonoBehaviour {

	private static HexContainer instance;
	public static HexContainer Instance {
		get{
			return instance;
		}
	}

	#region Inspector Bindings
	[SerializeField]
	private GameObject entity;
	[SerializeField]
	private List<Hexagon> entityArray;

	#endregion

	#region Unity Reflection
	private void Awake()
	{
		instance = this;
	}
	#endregion

	public Hexagon GetEntity(Transform parent)
	{
		Hexagon newEntity;

		if (entityArray.Count > 0) {
			newEntity = entityArray [0];
			entityArray.RemoveAt (0);
		} else {
			newEntity = Instantiate (entity).GetComponent<Hexagon> ();
		}
		newEntity.transform.SetParent (parent);
		newEntity.transform.localScale = Vector3.one;
		newEntity.transform.localRotation = Quaternion.identity;
		return newEntity;
	}

	public void UnUseItem(Hexagon item) {
		entityArray.Add (item);
		item.transform.SetParent (transform);
		item.transform.localPosition = Vector3.zero;
		item.transform.localEulerAngles = Vector3.zero;
	}
}
