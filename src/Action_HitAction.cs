/*
 * At Start, redraws the object's mesh as a red line strip. Whenever a trigger or collision
 * involves an object whose tag is listed in hitTags, it calls Common.objAction on its own object.
 * A tag listed twice runs action twice per contact.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Action_HitAction : MonoBehaviour {
	//衝突判定を行うタグを選択する
	public string[] hitTags;
	bool _flag;
	
	public void Start(){
		//メッシュレンダリングってコンポーネントあれば
		MeshRenderer rend = (MeshRenderer)GetComponent(typeof(MeshRenderer));
		if(rend){
			//メッシュフィルターを取得
			MeshFilter meshFilter = (MeshFilter)GetComponent(typeof(MeshFilter));
			//メッシュを線で表示する形式に変換
			meshFilter.mesh.SetIndices(meshFilter.mesh.GetIndices(0), MeshTopology.LineStrip, 0);
			//装飾
			rend.material.color = new Color(1, 0, 0);
		}
	}

	//コライダーの衝突処理（当たり判定だけど、壁にならない当たり判定のこと）
	public void OnTriggerEnter(Collider collider){
		//発生タグがnull以外なら
		if(hitTags != null){
			//取得するタグの判定ように一時的な変数を用意
			int _lng = hitTags.Length;
			//指定の数だけ処理をする
			for(int i = 0;i < _lng;i++){
				//指定されたタグを発見したら
				if(collider.gameObject.tag == hitTags[i])
					//指定のオブジェクトのアクションを実行する
					Common.objAction(gameObject);
			}
		}
	}
	//コライダーの衝突処理（壁になるやつ）
	public void OnCollisionEnter(Collision collision){
		//発生タグがnull以外なら
		if(hitTags != null){
			//取得するタグの判定ように一時的な変数を用意
			int _lng = hitTags.Length;
			//指定の数だけ処理をする
			for(int i = 0;i < _lng;i++){
				//指定されたタグを発見したら
				if(collision.gameObject.tag == hitTags[i])
					//指定のオブジェクトのアクションを実行する
					Common.objAction(gameObject);
			}
		}
	}
}
