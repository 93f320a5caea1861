using UnityEngine;

public class D20Controller : DieController
{
	private static Vector3[] faceCoordinates;

	public override Vector3[] FaceCoordinates
	{
		get
		{
			return D20Controller.faceCoordinates;
		}
	}

	/// <summary>
	/// A face counts as up when within 20 degrees of its entry.
	/// </summary>
	public override float AcceptableMargin
	{
		get
		{
			return 20f;
		}
	}
}
