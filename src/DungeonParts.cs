// DungeonParts.cs
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]

//=====================================================================
// ダンジョンパーツクラス
//=====================================================================
public class DungeonParts : MonoBehaviour
{
	//////////////////////////////////////////////////////////////////
	// 変数宣言
	//////////////////////////////////////////////////////////////////
	public string _address = string.Empty;			// アドレス

	/// <summary>
	/// Builds the address from grid coordinates joined by an underscore, so setAddress(3, -2) gives
	/// "3_-2"; each call replaces the previous address.
	/// </summary>
	virtual public void setAddress(int x, int z)
	{
		_address = x + "_" + z;
	}
}
