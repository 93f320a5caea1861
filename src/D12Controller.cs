using UnityEngine;

public class D12Controller : DieController
{
	private static Vector3[] faceCoordinates;

	public override Vector3[] FaceCoordinates
	{
		get
		{
			return D12Controller.faceCoordinates;
		}
	}

	/// <summary>
	/// A face counts as up when within 25 degrees of its entry.
	/// </summary>
	public override float AcceptableMargin
	{
		get
		{
			return 25f;
		}
	}
}
