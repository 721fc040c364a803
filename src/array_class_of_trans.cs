using UnityEngine;

/// <summary>
/// The wandering points of each spawned enemy, indexed by its spawn id.
/// </summary>
public class array_class_of_trans : MonoBehaviour {

	public class_of_trans[] class_of_trans_array;
}

[System.Serializable]
public class class_of_trans {

	public Transform[] trasn;
}
