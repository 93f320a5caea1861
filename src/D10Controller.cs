using UnityEngine;

public class D10Controller : DieController
{
	private static Vector3[] faceCoordinates;

	/// <summary>
	/// Entry i holds the Euler angles (x, 0, z) that turn face i + startingFace up; opposite faces
	/// sit at i and N-1-i.
	/// </summary>
	static D10Controller()
	{
		D10Controller.faceCoordinates = new Vector3[]
		{
			new Vector3(0f, 0f, 63.4f),
			new Vector3(301.7f, 0f, 31.7f),
			new Vector3(328.3f, 0f, 301.7f),
			new Vector3(31.7f, 0f, 301.7f),
			new Vector3(58.3f, 0f, 31.7f),
			new Vector3(301.7f, 0f, 211.7f),
			new Vector3(328.3f, 0f, 121.7f),
			new Vector3(31.7f, 0f, 121.7f),
			new Vector3(58.3f, 0f, 211.7f),
			new Vector3(0f, 0f, 243.4f),
		};
	}

	public override Vector3[] FaceCoordinates
	{
		get
		{
			return D10Controller.faceCoordinates;
		}
	}

	public override float AcceptableMargin
	{
		get
		{
			return 30f;
		}
	}

	/// <summary>
	/// A zero result reads as 10 only when MaxFace is 10.
	/// </summary>
	protected override int TranslateFace(int face)
	{
		if (face == 0 && base.MaxFace == 10)
		{
			face = 10;
		}
		return face;
	}
}
