// UI_StartButton.cs
using System;
using Boo.Lang;
using UnityEngine;
using UnityEngine.UI;

[Serializable]

//=====================================================================
// ボタンクラス
//=====================================================================
public class UI_StartButton : MonoBehaviour
{
	//////////////////////////////////////////////////////////////////
	// このスクリプトをアタッチしてあるUIが押されたら
	//////////////////////////////////////////////////////////////////
	virtual public void click()
	{
		// Passes the object named "Main" to Common.objAction and then hides this button.
		Common.objAction(GameObject.Find("Main").gameObject);
		gameObject.SetActive(false);
	}
}
