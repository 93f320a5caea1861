using UnityEngine;

public class D12Controller : DieController
{
	private static Vector3[] faceCoordinates;

	/// <summary>
	/// Entry i holds the Euler angles (x, 0, z) that turn face i + startingFace up; opposite faces
	/// sit at i and N-1-i.
	/// </summary>
	static D12Controller()
	{
		D12Controller.faceCoordinates = new Vector3[]
		{
			new Vector3(301.7f, 0f, 0f),
			new Vector3(58.3f, 0f, 0f),
			new Vector3(0f, 0f, 31.7f),
			new Vector3(0f, 0f, 148.3f),
			new Vector3(328.3f, 0f, 90f),
			new Vector3(31.7f, 0f, 90f),
			new Vector3(328.3f, 0f, 270f),
			new Vector3(31.7f, 0f, 270f),
			new Vector3(0f, 0f, 328.3f),
			new Vector3(0f, 0f, 211.7f),
			new Vector3(301.7f, 0f, 180f),
			new Vector3(58.3f, 0f, 180f),
		};
	}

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
