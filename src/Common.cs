/*
 * Static helpers that forward on, off or action to a GameObject's Action_Base and do nothing when
 * it has none. inputFlag is a global switch that event scripts set and clear.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Common : MonoBehaviour {
	
	//Inputが使えるかどうか
	static public bool inputFlag = true;
	
	//オブジェクトのAction_Baseを呼び出す
	static public void objON(GameObject obj){
		if(obj.GetComponent(typeof(Action_Base)))
			((Action_Base)obj.GetComponent(typeof(Action_Base))).on();
	}    
	static public void objOFF(GameObject obj){
		if(obj.GetComponent(typeof(Action_Base)))
			((Action_Base)obj.GetComponent(typeof(Action_Base))).off();
	}    
	static public void objAction(GameObject obj){
		if(obj.GetComponent(typeof(Action_Base)))
			((Action_Base)obj.GetComponent(typeof(Action_Base))).action();
	}
}
