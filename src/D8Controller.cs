using UnityEngine;

public class D8Controller : DieController
{
	private static Vector3[] faceCoordinates;

	/// <summary>
	/// Entry i holds the Euler angles (x, 0, z) that turn face i + startingFace up; opposite faces
	/// sit at i and N-1-i.
	/// </summary>
	static D8Controller()
	{
		D8Controller.faceCoordinates = new Vector3[]
		{
			new Vector3(324.7f, 0f, 45f),
			new Vector3(35.3f, 0f, 45f),
			new Vector3(324.7f, 0f, 135f),
			new Vector3(35.3f, 0f, 135f),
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
			return D8Controller.faceCoordinates;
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
