using UnityEngine;

public class D4Controller : DieController
{
	private static Vector3[] faceCoordinates;

	public override Vector3[] FaceCoordinates
	{
		get
		{
			return D4Controller.faceCoordinates;
		}
	}

	/// <summary>
	/// A face counts as up when within 30 degrees of its entry.
	/// </summary>
	public override float AcceptableMargin
	{
		get
		{
			return 30f;
		}
	}
}
