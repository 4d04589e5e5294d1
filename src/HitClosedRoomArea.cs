// HitClosedRoomArea.cs
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]

//=====================================================================
// クローズドエリアクラス
//=====================================================================
public class HitClosedRoomArea : MonoBehaviour
{
	//////////////////////////////////////////////////////////////////
	// 変数定義
	//////////////////////////////////////////////////////////////////
	private GameObject[] _closedRooms;				// ルームオブジェクト

	//////////////////////////////////////////////////////////////////
	// オブジェクト読み込み時に一度だけ呼ばれる
	//////////////////////////////////////////////////////////////////
	virtual public void Awake()
	{
		// FindGameObjectsWithTag returns only active objects, so rooms already inactive at Awake
		// are never hidden or restored by this trigger; the list is taken once and not refreshed.
		_closedRooms = GameObject.FindGameObjectsWithTag("Room");
	}
	
	//////////////////////////////////////////////////////////////////
	// Colliderがこのオブジェクトに接触した時に毎回呼ばれる
	//////////////////////////////////////////////////////////////////
	virtual public void OnTriggerEnter(Collider collider)
	{
		// プレイヤーなら
		if (collider.gameObject.name == "Player" && _closedRooms != null) {
			// ルーム配列の数を取得
			int _roomLength = _closedRooms.Length;

			// On entry by the object named "Player", every cached room except this object itself
			// is deactivated. The instance-ID check keeps this room visible when this trigger sits
			// on a Room-tagged object.
			for (int i = 0; i < _roomLength; i++) {
				// 自身以外なら
				if (gameObject.GetInstanceID() != _closedRooms[i].GetInstanceID()) {
					_closedRooms[i].SetActive(false);
				}
			}
		}
	}
	
	//////////////////////////////////////////////////////////////////
	// Colliderがこのオブジェクトから抜けた時に毎回呼ばれる
	//////////////////////////////////////////////////////////////////
	virtual public void OnTriggerExit(Collider collider)
	{
		// プレイヤーなら
		if (collider.gameObject.name == "Player" && _closedRooms != null) {
			// ルーム配列の数を取得
			int _roomLength = _closedRooms.Length;
			
			for (int i = 0; i < _roomLength; i++) {
				// On exit every cached room is reactivated, including ones another trigger of this
				// kind may have hidden.
				_closedRooms[i].SetActive(true);
			}
		}
	}
}
