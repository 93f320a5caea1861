using UnityEngine;

public class D4Controller : DieController
{
	private static Vector3[] faceCoordinates;

	/// <summary>
	/// Entry i holds the Euler angles (x, 0, z) that turn corner i + startingFace to the top, where
	/// a d4 reads its number.
	/// </summary>
	static D4Controller()
	{
		D4Controller.faceCoordinates = new Vector3[]
		{
			new Vector3(324.7f, 0f, 45f),
			new Vector3(35.3f, 0f, 135f),
			new Vector3(35.3f, 0f, 315f),
			new Vector3(324.7f, 0f, 225f),
		};
	}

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
