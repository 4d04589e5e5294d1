// HitCamera.cs
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]

//=====================================================================
// カメラ入口クラス
//=====================================================================
public class HitCamera : MonoBehaviour
{
	//////////////////////////////////////////////////////////////////
	// 変数定義
	//////////////////////////////////////////////////////////////////
	public bool trackingMode;
	/// <summary>
	/// trackingMode, controlMode and fieldOfView are passed unchanged to CameraControl.enterCamera,
	/// together with this object's child "Camera", when an object named exactly "Player" enters the
	/// trigger. Leaving calls exitCamera with no arguments.
	/// </summary>
	public bool controlMode;
	/// <summary>
	/// Passed as an int to enterCamera; 60 is the inspector default.
	/// </summary>
	public int fieldOfView = 60;						// FOV

	//////////////////////////////////////////////////////////////////
	// オブジェクト読み込み時に一度だけ呼ばれる
	//////////////////////////////////////////////////////////////////
	virtual public void Awake()
	{
		MeshRenderer meshRenderer = GetComponent(typeof(MeshRenderer)) as MeshRenderer;
		
		// Only objects with a MeshRenderer get the outline look; a trigger without one skips this
		// block.
		if (meshRenderer) {
			MeshFilter meshFilter = GetComponent(typeof(MeshFilter)) as MeshFilter;
			// Reuses submesh 0's index list but reinterprets it as a line strip, so the trigger
			// volume draws as connected lines instead of filled faces. Reading mesh here works on
			// this object's own mesh instance.
			meshFilter.mesh.SetIndices(meshFilter.mesh.GetIndices(0), MeshTopology.LineStrip, 0);
			// Colors the outline pure red through this renderer's own material instance.
			meshRenderer.material.color = new Color(1, 0, 0);
		}
	}
	
	//////////////////////////////////////////////////////////////////
	// Colliderがこのオブジェクトに接触した時に毎回呼ばれる
	//////////////////////////////////////////////////////////////////
	virtual public void OnTriggerEnter(Collider collider)
	{
		// プレイヤーなら
		if (collider.gameObject.name == "Player") {
			(Camera.main.GetComponent(typeof(CameraControl)) as CameraControl).enterCamera(transform.FindChild("Camera").gameObject,
				trackingMode, controlMode, fieldOfView);
		}
	}
	
	//////////////////////////////////////////////////////////////////
	// Colliderがこのオブジェクトから抜けた時に毎回呼ばれる
	//////////////////////////////////////////////////////////////////
	virtual public void OnTriggerExit(Collider collider)
	{
		// プレイヤーなら
		if (collider.gameObject.name == "Player") {
			(Camera.main.GetComponent(typeof(CameraControl)) as CameraControl).exitCamera();
		}
	}
}
