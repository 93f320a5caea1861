/*
 * Cycles the object's renderer material through the backgroundMaterials list, stepping forward,
 * stepping backward or picking at random. The stepping wraps at both ends. lastMaterial holds the
 * chosen index and is shared by every method. The Set methods pick a material through the matching
 * Get method, apply it if one came back, and return the index.
 */
using System;
using UnityEngine;

[AddComponentMenu("Background/Add background options")]
public class BackgroundOptions : MonoBehaviour
{
	public Material[] backgroundMaterials;

	/// <summary>
	/// -1 means nothing has been chosen yet, so the first GetNext gives index 0 and the first
	/// GetPrevious gives the last index.
	/// </summary>
	private int lastMaterial = -1;

	public Material GetNext()
	{
		return this.GetMaterialPos(1);
	}

	public Material GetPrevious()
	{
		return this.GetMaterialPos(-1);
	}

	public int CurrentIndex
	{
		get
		{
			return this.lastMaterial;
		}
		set
		{
			// The value is used unchecked, so it must be a valid index into backgroundMaterials.
			this.lastMaterial = value;
			base.transform.renderer.material = this.backgroundMaterials[this.lastMaterial];
		}
	}

	/// <summary>
	/// Steps by offset and wraps to the opposite end. With 3 materials, 2 + 1 becomes 0 and 0 - 1
	/// becomes 2. An empty list returns null and leaves the index unchanged.
	/// </summary>
	private Material GetMaterialPos(int offset)
	{
		Material result = null;
		int lastIndex = this.backgroundMaterials.Length - 1;
		if (lastIndex >= 0)
		{
			this.lastMaterial += offset;
			if (this.lastMaterial < 0)
			{
				this.lastMaterial = lastIndex;
			}
			else if (this.lastMaterial > lastIndex)
			{
				this.lastMaterial = 0;
			}
			result = this.backgroundMaterials[this.lastMaterial];
		}
		return result;
	}

	public Material GetRandom()
	{
		Material result = null;
		if (this.backgroundMaterials.Length != 0)
		{
			this.lastMaterial = UnityEngine.Random.Range(0, this.backgroundMaterials.Length);
			result = this.backgroundMaterials[this.lastMaterial];
		}
		return result;
	}

	/// <summary>
	/// If the list is empty, nothing is applied and the unchanged index is returned.
	/// </summary>
	public int SetNextMaterial()
	{
		Material next = this.GetNext();
		if (next != null)
		{
			base.transform.renderer.material = next;
		}
		return this.lastMaterial;
	}

	public int SetPreviousMaterial()
	{
		Material previous = this.GetPrevious();
		if (previous != null)
		{
			base.transform.renderer.material = previous;
		}
		return this.lastMaterial;
	}

	public int SetRandomMaterial()
	{
		Material random = this.GetRandom();
		if (random != null)
		{
			base.transform.renderer.material = random;
		}
		return this.lastMaterial;
	}
}
