using UnityEngine;
//This class contains several external variables necessary for the management of every wheel. For exampe, in this class, you can select what wheel have torque in it, or you can select the Skid mark horizontal offset.
[System.Serializable]
public class WheelClass
{
	public Transform wheelMesh;
	public WheelCollider wheelCollider;
	/// <summary>
	/// Not shown in the Inspector. Nothing in this class sets it.
	/// </summary>
	[HideInInspector]
	public Vector3 wheelWorldPosition;
	[Tooltip("If this variable is true, this wheel will receive engine torque.")]
	public bool wheelTurn;
	/// <summary>
	/// The range only limits the Inspector slider. Values set from code are not clamped.
	/// </summary>
	[Range(-2.0f, 2.0f)]
	[Tooltip("In this variable you can set the horizontal offset of the sliding mark of this wheel.")]
	public float skidMarkShift;
}
