// UI_TargetTracking.cs
using System;
using Boo.Lang;
using UnityEngine;
using UnityEngine.UI;

[Serializable]

//=====================================================================
// ターゲット追跡クラス
//=====================================================================
public class UI_TargetTracking : MonoBehaviour
{
	//////////////////////////////////////////////////////////////////
	// 変数定義
	//////////////////////////////////////////////////////////////////
	public GameObject target;						// 追跡先オブジェクト

	private Camera _mainCamera;
	private RectTransform _rectTransform;
	private RectTransform _canvasRectTransform;
	private Vector3 _vec3 = new Vector3();
	private Vector2 _halfCanvasSize = new Vector2();

	//////////////////////////////////////////////////////////////////
	// 初期化
	//////////////////////////////////////////////////////////////////
	virtual public void Start()
	{
		_mainCamera = Camera.main;
		_rectTransform = GetComponent(typeof(RectTransform)) as RectTransform;
		// Requires an object named "Canvas" in the scene; its half-size is read once here.
		_canvasRectTransform = GameObject.Find("Canvas").GetComponent(typeof(RectTransform)) as RectTransform;
		_halfCanvasSize.x = _canvasRectTransform.sizeDelta.x * 0.5f;
		_halfCanvasSize.y = _canvasRectTransform.sizeDelta.y * 0.5f;
	}

	//////////////////////////////////////////////////////////////////
	// 物理計算の間隔で呼ばれる
	//////////////////////////////////////////////////////////////////
	virtual public void FixedUpdate()
	{
		move();
	}

	//////////////////////////////////////////////////////////////////
	// 移動
	//////////////////////////////////////////////////////////////////
	virtual public void move()
	{
		// Nothing moves while the target is unset or inactive, so the element stays where it last
		// was.
		if (target != null && target.activeInHierarchy == true) {
			Vector2 viewportPoint = _mainCamera.WorldToViewportPoint(target.transform.position);
			// Converts the viewport point (0 to 1) into an offset from the canvas centre. On an
			// 800×600 canvas, viewport (0.75, 0.5) gives 0.75×800−400=200 and 0.5×600−300=0, so
			// the position is (200, 0). This lines up when the element's anchors sit at the canvas
			// centre.
			_rectTransform.anchoredPosition = new Vector2(viewportPoint.x * _canvasRectTransform.sizeDelta.x - _halfCanvasSize.x, viewportPoint.y * _canvasRectTransform.sizeDelta.y - _halfCanvasSize.y);
		}
	}
}
