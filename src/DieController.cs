/*
 * Throws a physics die with a random orientation and force. Once the rigidbody sleeps, the die
 * reads its upper face by matching its Euler angles, with y dropped and rounded, against the
 * subclass's FaceCoordinates table within AcceptableMargin. The matching index becomes a value
 * through startingFace, faceMultiplier and TranslateFace. UpFace caches that value until the body
 * moves again. FixedUpdate clears the cache and shows effectOnMaxRoll while the die rests on
 * MaxFace. Touching dice push apart, dragging moves a die within screen limits, and shift-click
 * rethrows it.
 */
using System;
using UnityEngine;

public class DieController : MonoBehaviour
{
	public int DieNumber;

	private static int force = 1000;

	private static int correctionForceStrength = 300;

	private static int repelForceStrength = 400;

	private static int spawnRadius = 2;

	/// <summary>
	/// Compared with UpFace to decide when effectOnMaxRoll is shown.
	/// </summary>
	public int MaxFace = -1;

	/// <summary>
	/// The value is (index + startingFace) * faceMultiplier. For example, index 2 with startingFace
	/// 1 and multiplier 1 reads 3.
	/// </summary>
	public int startingFace = 1;

	public int faceMultiplier = 1;

	public bool CorrectAskew = true;

	public Transform effectOnMaxRoll;

	public Material[] availableMaterials;

	private Vector3 screenAreaLimits;

	private Transform playingMaxEffect;

	private bool justStarted = true;

	private string fullName = string.Empty;

	/// <summary>
	/// -1 means not resolved. It is reset whenever the body is awake or the die is respawned.
	/// </summary>
	private int cachedFace = -1;

	public virtual float AcceptableMargin
	{
		get
		{
			return 0f;
		}
	}

	public virtual Vector3[] FaceCoordinates
	{
		get
		{
			return null;
		}
	}

	public string FullName
	{
		get
		{
			if (this.fullName == string.Empty)
			{
				this.fullName = base.transform.GetInstanceID() + "-" + base.transform.name;
			}
			return this.fullName;
		}
	}

	public void Awake()
	{
		// Halves the world point of the top-right screen corner, then adds margins of 1 on x and 2
		// on z. OnMouseDrag clamps positions to plus or minus these values.
		this.screenAreaLimits = Camera.main.ScreenToWorldPoint(new Vector3(UnityEngine.Screen.width, UnityEngine.Screen.height, 0f));
		this.screenAreaLimits /= 2f;
		this.screenAreaLimits.x += 1f;
		this.screenAreaLimits.z += 2f;
	}

	public int UpFace
	{
		get
		{
			if (base.transform.rigidbody.IsSleeping())
			{
				if (this.cachedFace == -1)
				{
					int face = this.CalculateUpFace();
					// No face was within the margin. The die is tilted and pushed so it settles
					// again. The cached -1 makes the next read while asleep recalculate.
					if (face == -1)
					{
						if (this.CorrectAskew)
						{
							base.transform.Rotate(UnityEngine.Random.insideUnitSphere * 15f);
							base.transform.rigidbody.AddForce(DieController.correctionForceStrength * UnityEngine.Random.insideUnitCircle);
						}
					}
					else
					{
						face += this.startingFace;
						face *= this.faceMultiplier;
					}
					// TranslateFace also receives -1 when no face matched.
					face = this.TranslateFace(face);
					this.cachedFace = face;
				}
			}
			else
			{
				this.cachedFace = -1;
			}
			return this.cachedFace;
		}
	}

	private void Start()
	{
		this.Spawn();
	}

	public void ChangeMaterial(int materialIdx)
	{
		int lastIndex = this.availableMaterials.Length - 1;
		// A negative index is ignored. An index past the end picks a random material.
		if (materialIdx >= 0 && lastIndex >= 0)
		{
			if (materialIdx > lastIndex)
			{
				materialIdx = UnityEngine.Random.Range(0, lastIndex + 1);
			}
			base.transform.renderer.material = this.availableMaterials[materialIdx];
		}
	}

	private void TurnMaxEffectOnOff()
	{
		if (base.transform.rigidbody.IsSleeping())
		{
			// The playingMaxEffect check means only one effect is spawned per rest.
			if (this.playingMaxEffect == null && this.UpFace == this.MaxFace && this.effectOnMaxRoll != null)
			{
				this.playingMaxEffect = (Transform)UnityEngine.Object.Instantiate(this.effectOnMaxRoll, base.transform.position, Quaternion.identity);
				Vector3 position = this.playingMaxEffect.position;
				position.y = 0.09f;
				this.playingMaxEffect.position = position;
			}
		}
		else if (this.playingMaxEffect != null)
		{
			UnityEngine.Object.Destroy(this.playingMaxEffect.gameObject);
			this.playingMaxEffect = null;
		}
	}

	private void FixedUpdate()
	{
		this.TurnMaxEffectOnOff();
		if (!base.transform.rigidbody.IsSleeping())
		{
			this.cachedFace = -1;
		}
		if (Input.GetButtonDown("Jump"))
		{
			// Calls CalculateUpFace without using its result.
			this.CalculateUpFace();
		}
	}

	public void Spawn()
	{
		this.cachedFace = -1;
		if (this.justStarted)
		{
			// On its first spawn only, scatters the die within 2 units of its parent on the
			// horizontal plane, which needs a parent transform.
			Vector3 offset = UnityEngine.Random.insideUnitCircle * DieController.spawnRadius;
			// insideUnitCircle lies in x/y, so the offset is moved onto the x/z plane.
			offset.z = offset.y;
			offset.y = 0f;
			base.transform.position = base.transform.parent.position + offset;
			this.justStarted = false;
		}
		Vector3 throwForce = UnityEngine.Random.insideUnitSphere;
		// The throw always points upward or sideways, never down.
		throwForce.y = Mathf.Abs(throwForce.y);
		throwForce *= DieController.force;
		base.transform.eulerAngles = UnityEngine.Random.insideUnitSphere * 360f;
		base.transform.rigidbody.AddForceAtPosition(throwForce, UnityEngine.Random.insideUnitSphere);
	}

	protected virtual int TranslateFace(int face)
	{
		return face;
	}

	protected virtual int CalculateUpFace()
	{
		if (this.FaceCoordinates == null)
		{
			// With no face table, the die always reads 0 before offsets are applied.
			return 0;
		}
		int result = -1;
		Vector3 eulerAngles = base.transform.rotation.eulerAngles;
		eulerAngles.y = 0f;
		eulerAngles = DieController.RoundVector(eulerAngles, 360f);
		// The first entry within the margin wins.
		for (int i = 0; i < this.FaceCoordinates.Length && result == -1; i++)
		{
			if ((this.FaceCoordinates[i] - eulerAngles).magnitude < this.AcceptableMargin)
			{
				result = i;
			}
		}
		return result;
	}

	private void OnCollisionEnter(Collision collision)
	{
		if (base.transform.audio != null && base.transform.audio.enabled && !base.transform.audio.isPlaying)
		{
			// Volume scales with speed, so 10 units per second gives 0.5.
			base.transform.audio.volume = base.transform.rigidbody.velocity.magnitude / 20f;
			base.transform.audio.Play();
		}
	}

	private void OnCollisionStay(Collision collision)
	{
		// Comparing the two dice's transform ids makes one die of a touching pair apply the push.
		if (collision.gameObject.tag == "Die" && base.transform.GetInstanceID() < collision.transform.GetInstanceID())
		{
			Vector3 repelForce = collision.contacts[0].normal * DieController.repelForceStrength;
			base.transform.rigidbody.AddForceAtPosition(repelForce, collision.contacts[0].point);
		}
	}

	private void OnMouseDown()
	{
		if (Input.GetKey("right shift") || Input.GetKey("left shift"))
		{
			this.Spawn();
		}
	}

	private void OnMouseDrag()
	{
		Vector3 dragPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		dragPoint.y = base.transform.position.y;
		dragPoint.x = Mathf.Clamp(dragPoint.x, -this.screenAreaLimits.x, this.screenAreaLimits.x);
		dragPoint.z = Mathf.Clamp(dragPoint.z, -this.screenAreaLimits.z, this.screenAreaLimits.z);
		base.transform.position = dragPoint;
	}

	protected static Vector3 RoundVector(Vector3 vec)
	{
		return DieController.RoundVector(vec, 360f);
	}

	/// <summary>
	/// Rounds each component. Values within 1% of zeroDegrees (3.6 for 360) snap to it and then
	/// become 0. For example, 357.2 rounds to 357, which is 3 from 360 and so becomes 0.
	/// </summary>
	protected static Vector3 RoundVector(Vector3 vec, float zeroDegrees)
	{
		Vector3 result = default(Vector3);
		for (int i = 0; i <= 2; i++)
		{
			result[i] = Mathf.Round(vec[i]);
			double tolerance = zeroDegrees * 0.01;
			if (Mathf.Abs(result[i] - zeroDegrees) < tolerance)
			{
				result[i] = zeroDegrees;
			}
			if (result[i] == zeroDegrees)
			{
				result[i] = 0f;
			}
		}
		return result;
	}
}
