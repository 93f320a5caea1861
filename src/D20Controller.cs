using UnityEngine;

public class D20Controller : DieController
{
	private static Vector3[] faceCoordinates;

	/// <summary>
	/// Entry i holds the Euler angles (x, 0, z) that turn face i + startingFace up; opposite faces
	/// sit at i and N-1-i.
	/// </summary>
	static D20Controller()
	{
		D20Controller.faceCoordinates = new Vector3[]
		{
			new Vector3(324.7f, 0f, 45f),
			new Vector3(35.3f, 0f, 45f),
			new Vector3(324.7f, 0f, 135f),
			new Vector3(35.3f, 0f, 135f),
			new Vector3(290.9f, 0f, 0f),
			new Vector3(69.1f, 0f, 0f),
			new Vector3(0f, 0f, 20.9f),
			new Vector3(0f, 0f, 159.1f),
			new Vector3(339.1f, 0f, 90f),
			new Vector3(20.9f, 0f, 90f),
			new Vector3(339.1f, 0f, 270f),
			new Vector3(20.9f, 0f, 270f),
			new Vector3(0f, 0f, 339.1f),
			new Vector3(0f, 0f, 200.9f),
			new Vector3(290.9f, 0f, 180f),
			new Vector3(69.1f, 0f, 180f),
			new Vector3(324.7f, 0f, 315f),
			new Vector3(35.3f, 0f, 315f),
			new Vector3(324.7f, 0f, 225f),
			new Vector3(35.3f, 0f, 225f),
		};
	}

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
