/*
 * Makes a light flicker by moving a level back and forth between random targets drawn from min% to
 * max%. On each timer tick the level scales the child Light's range and intensity and the
 * renderer's emission colour. Each tick schedules the next through startAnimation, so the loop
 * runs until action stops it or the budget of time*30 ticks runs out; a time of 0 means no limit.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Action_LightFlash : MonoBehaviour {
	//ライトに瞬きをさせるスクリプト
	
	//発動開始判定
	public bool actionStart = true;

	//速度
	public float speed = 0.03f;
	
	//最低値の調整
	public float min;
	//最大値の調整
	public float max;
	//加算の調整
	public float add;

	//発光の色を変える
	public Color emissionColor = new Color();
	//発光の明るさの調整
	public float addEmissionBoost;


	//アニメーターの動作時間
	public int time;
	bool _endlessFlag=false;
	bool _flag;
	//タイマーの為にハコを用意する
	TimerFunc _timerFunc;
	
	Material _material;
	Light _light;
	float _num;
	float _emissionNum;
	//割合
	float _percentEmissionAdd;
	float _percentAdd;
	float _percentMin;
	float _percentMax;
	float _next;
	bool _mode;
	//初期値で使う変数
	float _defaultRange;
	float _defaultIntensity;

	public void Awake(){	//スクリプトの処理を追加する場所
		//マテリアルの変更
		_material = GetComponent<Renderer>().material;
		_material.EnableKeyword ("_EMISSION");
		//エミッションの色情報を取得
		Color initEmission = _material.GetColor("_EmissionColor");
		//変数の値が定義されて無ければ
		if(emissionColor.r == 0 && emissionColor.g == 0 && emissionColor.b == 0)//一色一色調べる
			//最初はGameObjectにある初期値を設定
			emissionColor = initEmission;


		//アタッチ
		_timerFunc = (TimerFunc)gameObject.AddComponent(typeof(TimerFunc));
		//timeの調整
		time *= 30;
		//ライトのパラメーターの保存
		_light = (Light)transform.FindChild("Light").GetComponent(typeof(Light));
		_defaultRange = _light.range;
		_defaultIntensity = _light.intensity;
		
		//パーセンテージの計算
		_percentMin = min*0.01f;//最小値
		_percentMax = max*0.01f;//最大値
		_percentAdd = add*0.01f;
		// Emission changes addEmissionBoost times as fast as the light. For example, add 5 and
		// boost 2 give 0.05 per tick for range and intensity and 0.1 for emission.
		_percentEmissionAdd = _percentAdd * addEmissionBoost;
		//初期値　次
		_next = UnityEngine.Random.Range(_percentMin,_percentMax);
		_num = _next;
		_emissionNum = _next;
		//各初期値の計算
		_light.range = _defaultRange * _num;
		_light.intensity = _defaultIntensity * _num;
		_material.SetColor("_EmissionColor", emissionColor*_num);

		//無限ループフラグ管理
		if(time==0)_endlessFlag=true;
		//ループ開始
		if(actionStart)
			startAnimation();
	}
	//動作の開始と停止を切り替える
	public void action(){
		actionStart = !actionStart;
		if(actionStart){
			startAnimation();
		}else{
			_timerFunc.stopAllFunc();//すべての関数の呼び出しを停止
		}
	}
	//アニメーションを一回分起動させる
	public void startAnimation(){
		//無限ループか確認
		if(_endlessFlag){
			_startAnimation();
		}else{
		//無限ループで無い場合は時間制限をつける
			if(time>0){
				time--;
				_startAnimation();
			}
		}
	}
	protected void _startAnimation(){
		//タイマー設置
		_timerFunc.setFunc(new CallableAction(delegate(){
			if(!_mode) {
				_num -= _percentAdd;
				_emissionNum -= _percentEmissionAdd;
				// Once the level passes the target, a new target is drawn and the direction flips.
				// The new target is not compared with the level first, so the next phase can end
				// after a single step.
				if(_num < _next){
					_next = UnityEngine.Random.Range(_percentMin,_percentMax);
					_mode = true;
				}
			}else{
				_num += _percentAdd;
				_emissionNum += _percentEmissionAdd;
				if(_num > _next){
					_next = UnityEngine.Random.Range(_percentMin,_percentMax);
					_mode = false;
				}
			}
			_light.range = _defaultRange * _num;
			_light.intensity = _defaultIntensity * _num;
			float _color = _emissionNum;
			// Only the emission factor is clamped to 0..1, so _emissionNum can drift past that
			// range while the visible emission stays bounded.
			if(_color > 1)_color = 1;
			else if(_color < 0)_color = 0;
			_material.SetColor("_EmissionColor", emissionColor*_color);
			
			//再スタート
			startAnimation();
		}),speed);
	}
}
