/*
 * Stages a seven-runner race. action gives each of Runner1 to Runner7 a chain of short iTween
 * moves with random durations, and the runner whose chain ends first becomes the winner. Speech
 * lines, a camera move, the winner's move and the scene change are all queued in advance on one
 * Action_Base_Event. Start clears Common.inputFlag and fires the race at once when actionStart is
 * set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

[System.Serializable]
public class Action_Event_001 : MonoBehaviour {
	public bool actionStart;

	Action_Base_Event _eventBase;

	public void Awake(){
		//Base_Eventの初期設定
		_eventBase = (Action_Base_Event)gameObject.AddComponent(typeof(Action_Base_Event));
		//発動したときに実行させる関数を指定
		_eventBase.setActionFunc(new CallableAction(action));
	}
	
	public void Start(){
		//入力をキャンセル
		Common.inputFlag = false;
		//イベント起動がtrueならActionを手動で起動する
		if(actionStart) _eventBase.action();
	}

	//イベントのアクション
	public void action(){
		Common.inputFlag = true;
		//スタートの合図
		_eventBase.setSerif("Canvas/SerifWindow_Character","Cat" ,0,"よーい！\nスタート！！");
		
		//スピード管理
		float seconds = 2;
		//少しの誤差を用意
		float fluctuation = 0;
		float distance = 40;
		// Each of the 40 steps adds -27/40 = -0.675 to z, so the runner reaches z = -27 before the
		// final move to -28.
		float amountDis = -27 / distance;//走る距離/d
		//移動位置の保存
		float movePosition = 0;
		//一位確認変数
		float maxScore = 99;
		int winNum = -1;
		
		//走行
		for(int i=0; i<7; i++){
			Vector3 pos = _eventBase.getObjPosition("Runner" + (i+1));
			//移動位置の保存
			seconds= 2;
			movePosition = 0;
			for(int j=0; j<distance; j++){
				// The integer Random.Range excludes 100, so each step lasts 0.60 to 0.99. The next
				// step's delay grows by that same amount, so the moves run back to back.
				fluctuation = UnityEngine.Random.Range(60,100)*0.01f;
				movePosition += amountDis;
				_eventBase.setMove("Runner" + (i+1),seconds,new Vector3(pos.x,0,movePosition),fluctuation);
				seconds+=fluctuation;
			}
			//最後にゴール位置へ移動
			_eventBase.setMove("Runner" + (i+1),seconds ,new Vector3(pos.x,0,-28) ,2);
			//一位が何か？を確認してる処理
			if(seconds < maxScore){
				maxScore = seconds;
				winNum = i+1;
			}
		}
		string serifStart = "";
		if(winNum == 1)serifStart = "やったぁ！\n勝ったぁ！";
		else if(winNum == 2)serifStart = "かーちゃん\n勝ったよ！";
		else if(winNum == 3)serifStart = "うれしい！\n鶏先輩！";
		else if(winNum == 4)serifStart = "ふわふわ\nもこもこです！";
		else if(winNum == 5)serifStart = "ぴよ！\nコケコッコー！";
		else if(winNum == 6)serifStart = "ふっ！\nこのくらい余裕！";
		else if(winNum == 7)serifStart = "はぁーはぁー\nぜいぜい…！";

		//走行中のセリフ
		_eventBase.setSerif("Canvas/SerifWindow_Character","Runner" + (UnityEngine.Random.Range(1,8)) ,5 ,"うおー！");
		_eventBase.setSerif("Canvas/SerifWindow_Character","Runner" + (UnityEngine.Random.Range(1,8)) ,15 ,"はぁ…\nぜぇ…！");
		_eventBase.setSerif("Canvas/SerifWindow_Character","Runner" + (UnityEngine.Random.Range(1,8)) ,25 ,"負けない！");
		//mainカメラ移動
		_eventBase.setMove("Main Camera",2 ,new Vector3(1,3,-30),31);
		//勝者の移動
		_eventBase.setMove("Runner" + winNum,36,new Vector3(1,0,-29),3);
		_eventBase.setSerif("Canvas/SerifWindow_Character","Runner" + winNum,40 ,serifStart);
		_eventBase.setSerif("Canvas/SerifWindow_Character","Cat2" ,45,winNum + "枠の勝利です！");
		_eventBase.setSerif("Canvas/SerifWindow_Character","Cat2" ,50,"予想は当たったか\nにゃ？");
		
		//60秒後に自動遷移
		_eventBase.setTimerFunction(new CallableAction(delegate(){SceneManager.LoadScene("Main");}),60);
	}
}
