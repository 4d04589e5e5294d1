// DungeonPartsSetting.cs
using System;
using Boo.Lang;
using UnityEngine;

/// <summary>
/// Holds only inspector-set values for a dungeon piece. No method in this class reads these fields,
/// and OnValidate, which Unity calls when they change in the editor, does nothing here.
/// </summary>
[Serializable]
public class DungeonPartsSetting : MonoBehaviour
{
	public bool _wallAdjust = true;
	public string _settingName = string.Empty;
	public float _settingX = 0;
	public float _settingZ = 0;
	public float _settingMargin = 0;
	public GameObject _settingObj;
	public GameObject _settingLidObj;
	public GameObject _eventObj;
	public bool _setEvent = true;
	public bool _create = true;

	//////////////////////////////////////////////////////////////////
	// create validate function.
	//////////////////////////////////////////////////////////////////
	virtual public void OnValidate()
	{

	}
}
