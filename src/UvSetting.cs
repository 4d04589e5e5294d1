/*
 * Shows one cell of the main texture, treating it as a grid of lengthX by lengthY cells picked by
 * offsetX and offsetY from the top left, and can mirror the object horizontally. Awake caches the
 * renderer's material and starting x scale, then each offset and length setter stores its field
 * and funnels into setTextureOffsetNums. That method compares against cached integers and writes
 * to the material only when the scale or cell changed.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class UvSetting : MonoBehaviour
{
	public virtual void Awake()
	{
		_material = GetComponent<Renderer>().material;
		_initScaleX = transform.localScale.x;
		setTextureOffsetNums(UnityBuiltins.parseInt(offsetX), UnityBuiltins.parseInt(offsetY), (int)lengthX, (int)lengthY);
	}

	public virtual void setMaterial(int num)
	{
		// An empty array or an out-of-range index is ignored, leaving the current material in
		// place.
		if (materials.Length > 0 && num >= 0 && num < materials.Length)
		{
			GetComponent<Renderer>().material = materials[num];
			// Re-reading material keeps _material on the renderer's own instance; clearing the
			// length cache writes the current scale and cell onto it.
			_material = GetComponent<Renderer>().material;
			_saveLengthX = -1;
			setTextureOffsetNums(UnityBuiltins.parseInt(offsetX), UnityBuiltins.parseInt(offsetY), (int)lengthX, (int)lengthY);
		}
	}

	public virtual void setTextureOffsetNums(int x, int y, int lengthX, int lengthY)
	{
		// Caches start at -1, so the first call writes the scale and offset even for a one-by-one
		// grid.
		if (_saveLengthX != lengthX || _saveLengthY != lengthY)
		{
			_saveLengthX = lengthX;
			_saveLengthY = lengthY;
			_scale.x = 1f / lengthX;
			_scale.y = 1f / lengthY;
			_material.SetTextureScale("_MainTex", _scale);
			_saveOffsetX = -1;
		}
		// The offset uses _scale, so the scale block above must run first and a new scale clears
		// the cell cache.
		if (_saveOffsetX != x || _saveOffsetY != y)
		{
			_saveOffsetX = x;
			_saveOffsetY = y;
			_offset.x = x * _scale.x;
			_offset.y = y * _scale.y;
			// The row is counted from the top, while texture offsets run from the bottom; with
			// lengthX 4, lengthY 2, x 1 and y 0 the scale is (0.25, 0.5) and the offset is (0.25,
			// 1 - 0 - 0.5 = 0.5), which is the upper half.
			_offset.y = 1f - _offset.y - _scale.y;
			_material.SetTextureOffset("_MainTex", _offset);
		}
	}

	public virtual void setTextureOffsetX(int x)
	{
		offsetX = x;
		setTextureOffsetNums(UnityBuiltins.parseInt(offsetX), UnityBuiltins.parseInt(offsetY), (int)lengthX, (int)lengthY);
	}

	public virtual void setTextureOffsetY(int y)
	{
		offsetY = y;
		setTextureOffsetNums(UnityBuiltins.parseInt(offsetX), UnityBuiltins.parseInt(offsetY), (int)lengthX, (int)lengthY);
	}

	public virtual void setTextureOffsetLengthX(int x)
	{
		lengthX = x;
		setTextureOffsetNums(UnityBuiltins.parseInt(offsetX), UnityBuiltins.parseInt(offsetY), (int)lengthX, (int)lengthY);
	}

	public virtual void setTextureOffsetLengthY(int y)
	{
		lengthY = y;
		setTextureOffsetNums(UnityBuiltins.parseInt(offsetX), UnityBuiltins.parseInt(offsetY), (int)lengthX, (int)lengthY);
	}

	public virtual void setReverseImage(bool flag)
	{
		if (!flag)
		{
			Vector3 scale = transform.localScale;
			// Mirroring flips only the sign of the x scale taken in Awake, so y and z are left as
			// they are.
			scale.x = _initScaleX;
			transform.localScale = scale;
		}
		else
		{
			Vector3 scale = transform.localScale;
			scale.x = -_initScaleX;
			transform.localScale = scale;
		}
	}

	public virtual bool checkReverseImage()
	{
		// Any x scale other than the one from Awake counts as reversed, not only the negated
		// value.
		return transform.localScale.x != _initScaleX;
	}

	public float offsetX;

	public float offsetY;

	public float lengthX;

	public float lengthY;

	public Material[] materials;

	[NonSerialized]
	private int _saveLengthX;

	[NonSerialized]
	private int _saveLengthY;

	[NonSerialized]
	private int _saveOffsetX;

	[NonSerialized]
	private int _saveOffsetY;

	[NonSerialized]
	private Vector2 _offset;

	[NonSerialized]
	private Vector2 _scale;

	[NonSerialized]
	private float _initScaleX;

	[NonSerialized]
	private Material _material;

	public UvSetting()
	{
		// Length 1 makes the whole texture a single cell until the fields are set.
		lengthX = 1f;
		lengthY = 1f;
		_saveLengthX = -1;
		_saveLengthY = -1;
		_saveOffsetX = -1;
		_saveOffsetY = -1;
		_offset = default(Vector2);
		_scale = default(Vector2);
	}
}
