using UnityEngine;

public class D6Controller : DieController
{
	private static Vector3[] faceCoordinates;

	public override Vector3[] FaceCoordinates
	{
		get
		{
			return D6Controller.faceCoordinates;
		}
	}

	/// <summary>
	/// A face counts as up when within 40 degrees of its entry.
	/// </summary>
	public override float AcceptableMargin
	{
		get
		{
			return 40f;
		}
	}
}
