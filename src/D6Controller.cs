using UnityEngine;

public class D6Controller : DieController
{
	private static Vector3[] faceCoordinates;

	/// <summary>
	/// Entry i holds the Euler angles (x, 0, z) that turn face i + startingFace up; opposite faces
	/// sit at i and N-1-i.
	/// </summary>
	static D6Controller()
	{
		D6Controller.faceCoordinates = new Vector3[]
		{
			new Vector3(0f, 0f, 0f),
			new Vector3(0f, 0f, 90f),
			new Vector3(270f, 0f, 0f),
			new Vector3(90f, 0f, 0f),
			new Vector3(0f, 0f, 270f),
			new Vector3(0f, 0f, 180f),
		};
	}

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
