using UnityEngine;

public class D10Controller : DieController
{
	private static Vector3[] faceCoordinates;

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
