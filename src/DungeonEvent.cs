// DungeonEvent.cs
using System;
using Boo.Lang;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A dungeon event object with a type string, an integer ID and a text. It can also own an effect
/// rig made of a spinning cube, a light, two particle systems and a quad. endAction fades that rig
/// out and then destroys the object.
/// </summary>
[Serializable]

//=====================================================================
// ダンジョンイベントクラス
//=====================================================================
public class DungeonEvent : MonoBehaviour
{
	//////////////////////////////////////////////////////////////////
	// 変数定義
	//////////////////////////////////////////////////////////////////
	public string _type = string.Empty;		// イベントタイプ
	public int _id = 0;						// イベントID
	public string _text = string.Empty;		// テキスト

	// 内部用
	private GameObject _cube;
	/// <summary>
	/// _cube and _light are set only when Awake finds Effect/Particle_A, so rotationImageObj,
	/// endAction and lightIntensity depend on that rig being present.
	/// </summary>
	private Light _light;

	//////////////////////////////////////////////////////////////////
	// オブジェクト読み込み時に一度だけ呼ばれる
	//////////////////////////////////////////////////////////////////
	virtual public void Awake()
	{
		// Whether Effect/Particle_A exists decides if the rest of the rig is wired up; without it,
		// _cube and _light stay unset and no spin is started.
		if (transform.FindChild("Effect/Particle_A")) {
			_cube = transform.FindChild("Effect/Cube").gameObject;
			_light = transform.FindChild("Effect/Light").gameObject.GetComponent(typeof(Light)) as Light;
			rotationImageObj();
		}
	}

	//////////////////////////////////////////////////////////////////
	// 画像を回転させる
	//
	// _cube 画像オブジェクト
	//////////////////////////////////////////////////////////////////
	virtual protected void rotationImageObj()
	{
		// Adds 180 degrees of local X rotation every 2 seconds at constant speed and loops, so the
		// cube turns once every 4 seconds until iTween.Stop is called on it.
		iTween.RotateAdd(_cube, iTween.Hash("x", 180, "time", 2, "islocal", true, "loopType", "loop", "easeType", "linear"));
	}

	//////////////////////////////////////////////////////////////////
	// 終了用アクション
	//////////////////////////////////////////////////////////////////
	virtual public void endAction()
	{
		// Both the cube spin and any tween already on this object are stopped first, so the light
		// fade below is the only tween left running here.
		iTween.Stop(_cube);
		iTween.Stop(base.gameObject);

		// Fades the light from 8 to 0 over half a second. iTween looks up lightIntensity and _end
		// by method name, calling the first with each value and the second at the end, so renaming
		// either breaks the fade or the destruction.
		iTween.ValueTo(base.gameObject, iTween.Hash("from", 8, "to", 0, "time", 0.5f, "onupdate", "lightIntensity", "oncomplete", "_end"));
		(transform.FindChild("Effect/Particle_A").gameObject.GetComponent(typeof(ParticleSystem)) as ParticleSystem).Stop();
		(transform.FindChild("Effect/Particle_B").gameObject.GetComponent(typeof(ParticleSystem)) as ParticleSystem).Stop();
		// The quad and cube vanish at once while the light is still fading; the particle systems
		// were only told to stop emitting.
		transform.FindChild("Effect/Quad").gameObject.SetActive(false);
		_cube.SetActive(false);
	}

	//////////////////////////////////////////////////////////////////
	// ライトの強さを設定
	//////////////////////////////////////////////////////////////////
	virtual protected void lightIntensity(float num)
	{
		_light.intensity = num;
	}

	//////////////////////////////////////////////////////////////////
	// 終了用
	//////////////////////////////////////////////////////////////////
	virtual protected void _end()
	{
		// Runs as the fade's oncomplete callback, so the event object and all its effect children
		// are destroyed about 0.5 seconds after endAction.
		GameObject.Destroy(base.gameObject);
	}

	//////////////////////////////////////////////////////////////////
	// イベントタイプ取得
	//////////////////////////////////////////////////////////////////
	virtual public string getType()
	{
		return _type;
	}

	//////////////////////////////////////////////////////////////////
	// イベントタイプ設定
	//////////////////////////////////////////////////////////////////
	virtual public void setType(string type)
	{
		_type = type;
	}

	//////////////////////////////////////////////////////////////////
	// イベントID取得
	//////////////////////////////////////////////////////////////////
	virtual public int getID()
	{
		return _id;
	}

	//////////////////////////////////////////////////////////////////
	// イベントID設定
	//////////////////////////////////////////////////////////////////
	virtual public void setID(int id)
	{
		_id = id;
	}

	//////////////////////////////////////////////////////////////////
	// テキスト取得
	//////////////////////////////////////////////////////////////////
	virtual public string getText()
	{
		return _text;
	}

	//////////////////////////////////////////////////////////////////
	// テキスト設定
	//////////////////////////////////////////////////////////////////
	virtual public void setText(string text)
	{
		_text = text;
	}

	//////////////////////////////////////////////////////////////////
	// 表示/非表示
	//
	// flag Trueなら表示、Falseなら非表示
	//////////////////////////////////////////////////////////////////
	virtual public void setActive(bool flag)
	{
		// Toggles the whole event object, effect rig included, not just its visuals.
		base.gameObject.SetActive(flag);
	}
}
