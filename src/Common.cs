/*
 * Static helpers and constants shared across the game: PlayerPrefs key names, unlock price and
 * payment code tables, a CSV table loader for StreamingAssets, a helper that attaches a GameObject
 * under a parent, and level-to-payment lookups for Android and iOS. The payment helpers split a
 * level index into the buckets up to 12, 13 to 18, 19 to 24 and 25 to 28, matching
 * PLAYER_LEVEL_LIMIT. The remaining helpers open a range of campaign missions and keep a
 * persistent resurrection counter.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System;

public class Common 
{
	/**
     *  第一次打游戏选择关卡
     * 
     * */
	public static string TAG_FIRST_CHOOSE_1_GAME = "TAG_FIRST_CHOOSE_1_GAME";

	/**
     *  第一次修改昵称
     * 
     * */
	public static string TAG_FIRST_EDIT_NICKNAME = "TAG_FIRST_EDIT_NICKNAME";

	public static string TAG_RESURRECTION_NUM="TAG_RESURRECTION_NUM";

	public static int TAG_FIRST_CHOOSE_VALUE = 99;
	public static int[] PLAYER_PLANE_UNLOCK_PRICE= {6,10,15,18,20};

	/// <summary>
	/// These are the four amounts getPayMoneyAndroid returns for payIndex 0 to 3.
	/// </summary>
	public static int[] PLAYER_LEVEL_UNLOCK_PRICE={2,3,5,10};
	/// <summary>
	/// Upper level bounds of the four payment buckets.
	/// </summary>
	public static int[] PLAYER_LEVEL_LIMIT = {12,18,24,28};
	public static string LOCK_PLANE_TIP="get{0}medalISLock payfor{1}Direct access to";
	public static string DYNAIMC_GAMEOBJECT_NAME = "myDynamicObject";
	public static bool ENABLE_JOYSTICK=false;
	public static string ANDROID_KTPLAY_USERID="android_ktPlay_userID";
	public static string ANDROID_KTPLAY_RANK="android_ktPlay_rank";
	public static string ANDROID_KTPLAY_NAME="android_ktPlay_name";
	public static string ANDROID_KTPLAY_SCORE="android_ktPlay_score";
	/// <summary>
	/// Nine entries; getPayIndex returns a position in a table like this, or -1.
	/// </summary>
	public static string[] ANDROID_PAY_SDK_TABLE={"TOOL1","TOOL2","TOOL3","TOOL4","TOOL5","TOOL6","TOOL7","TOOL8","TOOL9"};
	public static string AIRPLANE_DATA_UNLOCK="AIRPLANE_DATA_UNLOCK_";
	public static string[] ANDROID_PAY_SDK_HGAME={"001","002","003","005","004","006","007","008","009"};
	public static int ANDROID_PAY_TYPE_ORIGINAL=0;
	public static int ANDROID_PAY_TYPE_A_GAME=1;
	public static int ANDROID_PAY_TYPE_H_GAME=2;
	public static int ANDROID_PAY_TYPE_BOTH_NET=3;
	/// <summary>
	/// Selects which pay type constant is active, here the H_GAME value 2.
	/// </summary>
	public static int ANDROID_PAY_TYPE=ANDROID_PAY_TYPE_H_GAME;


	public static bool GAME_LEVLE_OPEND=false;
	/// <summary>
	/// Sums the world x and y of the transform and each ancestor from getParent; e.g. a child at
	/// world (3,1) under a root at (2,2) gives (5,3).
	/// </summary>
	public static Vector2 getRealPosition(Transform _transform){
		
		List<Vector2> parents= getParent(_transform);
		
		Vector2 vect;
		vect=new Vector2();
		foreach (Vector2 vect2 in parents) {
			
			vect.x+=vect2.x;
			vect.y+=vect2.y;
		}

		
		return vect;
	}
    
    
	/// <summary>
	/// Recursion puts this transform's world x and y first and then its parent's list, stopping at
	/// a null parent, so the root comes last.
	/// </summary>
	private static List<Vector2> getParent(Transform _transform){

		if (_transform == null) {
			return null;
		}
		List<Vector2> parents=new List<Vector2> ();
		
		parents.Add(new Vector2(_transform.position.x,_transform.position.y));
		
		
		List<Vector2> list=getParent(_transform.parent);
		if (list!=null) {
			parents.AddRange(list);
		}
		
		
		return parents;
		
		
		
	}


	//解析表格CSV格式
	//_path 相对于StreamingAssets文件夹的路径
	//返回一个字典 
	//Key:指表格配置里的ID列，默认第0列
	//Valus(Dictionary<string,string>): 指Key对应的行配置,Dictionary<key,value>  key指列的定义 value指该行该列的值
	//使用方式 source[key][value] key指行ID，列定义
	public static Dictionary<string,Dictionary<string,string>> ParserCSV(string _path){
		string path=Application.streamingAssetsPath + "/"+_path;
		Dictionary<string,Dictionary<string,string>> source=new Dictionary<string, Dictionary<string,string>>();
		
		
		using StreamReader sr = new StreamReader(path, Encoding.UTF8); // 读取csv文件
		string line = string.Empty;
		
		//charMax 指数组的长度，可以当做每行有效长度 当作行数。
		int charMax=0;
		string[] values = null;
		string[] fieldstring = null;
		
		List<string> fieldArray = new List<string>();
		// 前面三行 都当做配置出现的数据 ，第二行是配置的列describe
		//line为空则认为读取完毕
		int k = 2;
		int j = 0;
		while((line = sr.ReadLine()) != null){
			if(j<=k){
				
				// j is incremented before the j==2 test, so column names come from the second
				// line, and charMax ends as the field count of the third header line.
				j++;
				fieldstring = line.Split(',');
				charMax = fieldstring.Length;
				for(int i =0;i<charMax; ++i){
					
					if(j==2){
						fieldArray.Add(fieldstring[i]);
					}
				}
				
				
				
			}else{
				
				values = line.Split(',');
				Dictionary<string,string> row=new Dictionary<string, string> ();
				string keyValue=null;
				// Data rows are split on every comma and read by position up to charMax fields, so
				// a row with fewer fields throws; e.g. names "id,name" and row "5,Foo" give
				// source["5"]["name"] = "Foo".
				for(int i =0;i<charMax; ++i){
					if (i==0) {
						keyValue=values[i];
					}
					row[fieldArray[i]]=values[i];
					
					
				}
				// A repeated ID overwrites the earlier row.
				source[keyValue]=row;
				
			}
		}
		
		sr.Close();  
		
		return source;
	}


	/// <summary>
	/// Reparents go and resets its local position, rotation and scale so it sits at the parent's
	/// origin, copying the parent's layer to go only; if either argument is null, go is returned
	/// unchanged.
	/// </summary>
	public static GameObject GameObjectAddChild(GameObject parent, GameObject go)
	{
		if(go!=null&&parent!=null){

			Transform t = go.transform;
            
			t.parent            = parent.transform;
            
			t.localPosition     = Vector3.zero;
            
			t.localRotation     = Quaternion.identity;
            
			t.localScale        = Vector3.one;
            
			go.layer            = parent.layer;
            
		}
		return go;
		
	}

	/// <summary>
	/// Returns the price and sets _payIndex to the bucket; e.g. 15 gives 3 with _payIndex 1. Zero
	/// or negative indexes fall in the first bucket, and above 28 returns 0 without touching
	/// _payIndex.
	/// </summary>
	public static int getPayMoneyAndroid(int _index, ref int _payIndex){

		int payMoney = 0;
		if (_index <= 12) {
			//2-12关
			_payIndex = 0;
			return 2;
		} else if (_index > 12 && _index <= 18) {
			//13-18 关
			_payIndex = 1;
			return 3;
		} else if (_index > 18 && _index <= 24) {
			//19-24关
			_payIndex = 2;
			return 5;
		} else if (_index > 24 && _index <= 28) {
			//25-28关
			_payIndex = 3;
			return 10;
		}
		return payMoney;
	}

	/// <summary>
	/// Sets _payIndex as a side effect through getPayMoneyAndroid before building the text.
	/// </summary>
	public static string getPayAndroidTip(int _index, ref int _payIndex){

		int payMoney = getPayMoneyAndroid(_index,ref _payIndex);
		string tip = string.Empty;
		if (_index <= 12) {
			//2-12关
			tip = "花费" + payMoney + "元，解锁1-12关";
		} else if (_index > 12 && _index <= 18) {
			//13-18 关
			tip = "花费" + payMoney + "元，解锁13-18关";
		} else if (_index > 18 && _index <= 24) {
			//19-24关
			tip = "花费" + payMoney + "元，解锁19-24关";
		} else if (_index > 24 || _index <= 28) {
			//25-28关
			tip = "花费" + payMoney + "元，解锁25-28关";
		}
		return tip;
	}

	/// <summary>
	/// Calls getPayMoneyIOS once inside the chosen branch to put the price in the text.
	/// </summary>
	public static string getPayIOSTip(int _index){
		string tip = string.Empty;
		if (_index <= 12) {
			//2-12关
			tip = "花费" + getPayMoneyIOS(_index) + "元，2-12关打包解锁";
		} else if (_index > 12 && _index <= 18) {
			//13-18 关
			tip = "花费" + getPayMoneyIOS(_index) + "元，13-18关打包解锁";
		} else if (_index > 18 && _index <= 24) {
			//19-24关
			tip = "花费" + getPayMoneyIOS(_index) + "元，19-24关打包解锁";
		} else if (_index > 24 || _index <= 28) {
			//25-28关
			tip = "花费" + getPayMoneyIOS(_index) + "元，立即解锁";
		}
		return tip;
	}

	/// <summary>
	/// Prices are 6, 15 and 25 for the first three buckets and 10 for every index above 24; e.g. 20
	/// gives 25.
	/// </summary>
	public static int getPayMoneyIOS(int _index){
		int payMoney = 0;
		if (_index <= 12) {
			//2-12关
			return 6;
		} else if (_index > 12 && _index <= 18) {
			//13-18 关
			return 15;
		} else if (_index > 18 && _index <= 24) {
			//19-24关
			return 25;
		} else if (_index > 24 || _index <= 28) {
			//25-28关
			return 10;
		}
		return payMoney;
	}

	/// <summary>
	/// Linear search by string equality, returning the first match or -1.
	/// </summary>
	public static int getPayIndex(string _id, string[] _arrayString){
		for (int i = 0; i < _arrayString.Length; i++) {
			if (_arrayString [i] == _id) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Opens missions from _begin inclusive to _end exclusive, e.g. (2,5) opens entries 2, 3 and 4;
	/// without CampaignData nothing happens.
	/// </summary>
	public static void openMissionData(int _begin,int _end){
		
		CampaignData campaignData  =CampaignData.Find();
		if (campaignData != null){
			for(int i=_begin;i<_end;i++){

				MissionData md=campaignData.missionData[i];
				md.status=MissionData.Status.Open;
			}
		}
	}

	public static int GetResurrectionNum(){
		// PlayerPrefs returns 0 for a key that was never stored.
		return PlayerPrefs.GetInt(TAG_RESURRECTION_NUM);
	}

	public static void SetResurrectionNum(int _num){
		// Adds _num to the stored count instead of replacing it, so a negative value spends.
		PlayerPrefs.SetInt(TAG_RESURRECTION_NUM,GetResurrectionNum() + _num);
	}

}
