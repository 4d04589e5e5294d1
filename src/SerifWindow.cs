// SerifWindow.cs
using System;
using Boo.Lang;
using UnityEngine;
using UnityEngine.UI;

[Serializable]

//=====================================================================
// テキストウィンドウクラス
//=====================================================================
public class SerifWindow : MonoBehaviour
{
	//////////////////////////////////////////////////////////////////
	// 変数定義
	//////////////////////////////////////////////////////////////////
	private TimerFunc _timerFunc;						// タイマー用
	private string _textStr = null;						// テキストを格納する
	private int _textAnimationCount = 0;				// アニメーションのカウント
	private int _textAnimationLength = 0;				// テキストの長さ
	private ICallable _tmpFunc;							// ウィンドウのアニメーション
	private ICallable _completeFunc;					// 完了時に通る関数(テキスト用)
	private bool _visibleFlag = true;					// 表示、非表示のフラグ
	private Image _windowImage;
	private Text _text;
	
	//////////////////////////////////////////////////////////////////
	// オブジェクト読み込み時に一度だけ呼ばれる
	//////////////////////////////////////////////////////////////////
	virtual public void Awake()
	{
		// Has its own TimerFunc with the default single slot, so each setFunc replaces any pending
		// call and stopAllFunc cancels a scheduled auto-hide.
		_timerFunc = gameObject.AddComponent(typeof(TimerFunc)) as TimerFunc;
		_windowImage = transform.FindChild("Window").GetComponent<Image>();		
		_text = transform.FindChild("Text").GetComponent<Text>();
		_text.text = string.Empty;
		
		_windowImage.gameObject.SetActive(true);
		_text.gameObject.SetActive(true);

		// At this point _textStr is null, which differs from string.Empty, so setVisible(false)
		// copies the empty text into it. From then on _textStr is "" and not null.
		setVisible(false);
		// The window image and text each follow the target set by setTarget independently.
		_windowImage.gameObject.AddComponent(typeof(UI_TargetTracking));
		_text.gameObject.AddComponent(typeof(UI_TargetTracking));
	}
	
	//////////////////////////////////////////////////////////////////
	// テキストを直に表示
	//////////////////////////////////////////////////////////////////
	virtual public void setText(string str)
	{
		_text.text = str;
		// Keeps the shown text so setVisible(true) can restore it after a hide has cleared the
		// Text component.
		_textStr = _text.text;

		setVisible(true);
	}

	//////////////////////////////////////////////////////////////////
	// テキストをアニメーションさせながら表示
	//
	// str   表示する文章
	// func  テキストアニメの後に仕掛けたい処理
	//////////////////////////////////////////////////////////////////
	virtual public void setTextAnimation(string str, ICallable func)
	{
		// Cancels any running typing step and pending auto-hide first, so callbacks from a
		// previous message cannot act on this one.
		iTween.Stop(gameObject);
		_timerFunc.stopAllFunc();
		
		_text.text = string.Empty;
		_textStr = str;
		_textAnimationCount = 0;
		_textAnimationLength = str.Length;
		_completeFunc = func;
		
		// The window fades in first, or at once if it is already visible, and typing starts only
		// from that completion callback.
		setWindowVisibleAnimation(true, new ActionCallable(() => textAnimation()));
	}

	//////////////////////////////////////////////////////////////////
	// テキストアニメ用
	//////////////////////////////////////////////////////////////////
	virtual protected void textAnimation()
	{
		// A zero-length MoveTo with a 0.005 second delay serves only as a short wait. Its
		// oncomplete calls _textAnimation by name, so each character appears after that delay.
		iTween.MoveTo(gameObject, iTween.Hash("time", 0, "delay", 0.005f, "oncomplete", "_textAnimation"));
	}

	//////////////////////////////////////////////////////////////////
	// テキストアニメ用
	//////////////////////////////////////////////////////////////////
	virtual protected void _textAnimation()
	{
		// Reveals one more character per step. For "Hi": count 0→1 shows "H", count 1→2 shows
		// "Hi", and the next step runs the completion callback.
		if (_textAnimationCount < _textAnimationLength) {
			_textAnimationCount++;

			_text.text = _textStr.Substring(0, _textAnimationCount);
			textAnimation();
		} else {
			if (_completeFunc != null) _completeFunc.Call(new object[0]);
			// After typing finishes, the window is scheduled to fade out 5 seconds later, unless a
			// new message or a hide cancels the timer first.
			_timerFunc.setFunc(new ActionCallable(() => setWindowVisibleAnimation(false, null)), 5);
		}
	}
	
	//////////////////////////////////////////////////////////////////
	// テキストアニメを終了
	//////////////////////////////////////////////////////////////////
	virtual public void endTextAnimation()
	{
		iTween.Stop(gameObject);
		_timerFunc.stopAllFunc();
		
		// Shows the whole stored text at once and runs the completion callback. No auto-hide is
		// scheduled here, and any pending one was just cancelled.
		_text.text = _textStr;
		if (_completeFunc != null) _completeFunc.Call(new object[0]);
	}

	//////////////////////////////////////////////////////////////////
	// ウィンドウとテキストをすぐに表示、非表示する
	//
	// flag Trueなら表示、Falseなら非表示
	//////////////////////////////////////////////////////////////////
	virtual public void setVisible(bool flag)
	{
		if (flag == true) {
			// Restores the stored text and sets the window to its shown alpha of 0.6 without a
			// fade.
			if (_textStr != string.Empty) _text.text = _textStr;
			_windowImage.color = new Color(_windowImage.color.r, _windowImage.color.g, _windowImage.color.b, 0.6f);
		} else {
			iTween.Stop(gameObject);
			_timerFunc.stopAllFunc();

			if (_textStr != string.Empty) {
				// Hiding saves what is currently displayed, which may be a partly typed string, so
				// a later setVisible(true) shows that partial text.
				_textStr = _text.text;
				_text.text = string.Empty;
			}
			_windowImage.color = new Color(_windowImage.color.r, _windowImage.color.g, _windowImage.color.b, 0);
		}
		// Recorded after the alpha change so setWindowVisibleAnimation can tell whether a fade is
		// needed.
		_visibleFlag = flag;
	}

	//////////////////////////////////////////////////////////////////
	// テキストの色を変える
	//////////////////////////////////////////////////////////////////
	virtual public void setTextColor(int r, int g, int b)
	{
		// Each int is used directly as a 0–1 color channel, so 1 means full intensity; the current
		// alpha is kept.
		_text.color = new Color(r, g, b, _text.color.a);
	}

	//////////////////////////////////////////////////////////////////
	// ウィンドウのアニメーション
	//
	// flag Trueなら表示、Falseなら非表示
	// func
	//////////////////////////////////////////////////////////////////
	virtual public void setWindowVisibleAnimation(bool flag, ICallable func)
	{
		_tmpFunc = func;
		// An animated hide stores and clears the displayed text the same way setVisible(false)
		// does, before the window fade starts.
		if (flag == false && _textStr != string.Empty) {
			_textStr = _text.text;
			_text.text = string.Empty;
		}

		// If the window is already in the requested state, no tween runs and the callback fires
		// immediately. Otherwise alpha moves between 0 and 0.6 over 0.4 seconds.
		if (_visibleFlag != flag) {
			float from = 0;
			float to = 0;
			if (flag == true) {
				from = 0;
				to = 0.6f;
			} else {
				from = 0.6f;
				to = 0;
			}
			// iTween finds setWindowAlpha and tmpCompleteFunc by name, so both must keep these
			// names.
			iTween.ValueTo(gameObject, iTween.Hash("from", from, "to", to, "time", 0.4f, "onupdate", "setWindowAlpha", "oncomplete", "tmpCompleteFunc"));
		} else {
			tmpCompleteFunc();
		}
		// Set right away, before the fade ends, so a second call during a fade compares against
		// the new state.
		_visibleFlag = flag;
	}

	//////////////////////////////////////////////////////////////////
	// ウィンドウの透明度設定
	//////////////////////////////////////////////////////////////////
	virtual protected void setWindowAlpha(float a)
	{
		_windowImage.color = new Color(_windowImage.color.r, _windowImage.color.g, _windowImage.color.b, a);
	}

	//////////////////////////////////////////////////////////////////
	// アニメーションの最後に行う処理
	//////////////////////////////////////////////////////////////////
	virtual protected void tmpCompleteFunc()
	{
		// Runs the callback stored by the most recent setWindowVisibleAnimation call; a null
		// callback does nothing.
		if (_tmpFunc != null) _tmpFunc.Call(new object[0]);
	}

	//////////////////////////////////////////////////////////////////
	// このウィンドウを表示させたいキャラクターのオブジェクトを設定
	//
	// obj オブジェクト
	//////////////////////////////////////////////////////////////////
	virtual public void setTarget(GameObject obj)
	{
		(_windowImage.GetComponent(typeof(UI_TargetTracking)) as UI_TargetTracking).target = obj;
		(_text.GetComponent(typeof(UI_TargetTracking)) as UI_TargetTracking).target = obj;
	}
}
