/*
 * Static helpers shared across the game. They round numbers, set a GameObject's scale, position or
 * rotation, derive a tween duration from distance, parent a child with scale and position,
 * instantiate prefabs, configure a BtnMng, destroy by tag, and add or find food entries in a List
 * of ObjFoodType. The setParrent overloads all end in setParrentExec, and addListLastFood builds
 * on setInstantiate and the same BtnMng fields that setBmExec writes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MyLibrary
{
	/// <summary>
	/// MyMethod
	/// 自身で書いた汎用メソッドを記述したスクリプト。
	/// </summary>
	public class MyMethod : MonoBehaviour {
		// 四捨五入メソッド メソッド名は雰囲気で (たまにちゃんとした値を計算してくれない場合があるから気を付けて使うように)
		public static double ToHalfAdjust(double dValue, int iDigits)
		{
			// Rounds half away from zero at iDigits decimals. For example, 1.25 with 1 digit gives
			// floor(12.5 + 0.5) / 10 = 1.3, and -2.5 with 0 digits gives ceiling(-2.5 - 0.5) / 1 =
			// -3. A negative iDigits rounds to tens, hundreds and so on.
			double iRet;
			double temp = System.Math.Pow(10, iDigits);

			if (dValue > 0) {
				iRet = System.Math.Floor(dValue * temp + 0.5) / temp;
			}
			else {
				iRet = System.Math.Ceiling(dValue * temp - 0.5) / temp;
			}
			return iRet;
		}

		// UnityEngine.GameOvject用
		////////////////////
		// GameObjectのScaleを変更する
		////////////////////
		public static void setLocalScale(ref GameObject goObj, Vector3 v3Scale)
		{
			goObj.transform.localScale = v3Scale;
		}
		////////////////////
		// GViewのPositionを変更する
		////////////////////
		public static void setLocalPosition(ref GameObject goObj, Vector3 v3Pos)
		{
			goObj.transform.localPosition = v3Pos;
		}
		////////////////////
		// GameObjectのRotateを変更する
		////////////////////
		public static void setLocalRotate(ref GameObject goObj, Vector3 v3Rotate)
		{
			// Sets the world rotation from Euler angles in degrees, while the two setters above
			// write local values.
			goObj.transform.rotation = Quaternion.Euler(v3Rotate);
		}

		////////////////////
		// Twp表示時間算出メソッド
		////////////////////
		public static float getTwpDurationTime( float fXStartPos,
												float fXEndPos,
												float fYStartPos,
												float fYEndPos,
												float fBaseTime )
		{
			float	fSum = 0.0f;
			float	fDistance = 0.0f;
			
			// Adds the absolute X and Y differences, rounds the sum to a whole number and
			// multiplies it by fBaseTime: from (0,0) to (3.4,4.3) the sum 7.7 rounds to 8, giving
			// 8 times fBaseTime.
			if( fYStartPos < fYEndPos )
			{
				fSum += ( fYEndPos - fYStartPos );
			}
			else
			{
				fSum += ( fYStartPos - fYEndPos );
			}
			
			if( fXStartPos < fXEndPos )
			{
				fSum += ( fXEndPos - fXStartPos );
			}
			else
			{
				fSum += ( fXStartPos - fXEndPos );
			}

			fSum = Mathf.RoundToInt( fSum );

			return ( fSum * fBaseTime );
		}

		////////////////////
		// setParrent
		// 親子付け　大体これで使える
		////////////////////
		public static void setParrent
		(
			ref GameObject 	goChild,
			ref GameObject 	goParrent,
			Vector3 		v3Scale,
			Vector3 		v3Pos,
			string			strAdjustType = "Under"
		)
		{
			// A null adjust type falls back to Under, the same as leaving it out.
			if(null == strAdjustType)
			{
				strAdjustType = "Under";
			}
			setParrentExec(ref goChild, ref goParrent, v3Scale, v3Pos, strAdjustType);
		}
		public static void setParrent
		(
			ref GameObject 	goChild,
			ref GameObject 	goParrent,
			string			strAdjustType = "Under"
		)
		{
			if(null == strAdjustType)
			{
				strAdjustType = "Under";
			}
			// The position is read before reparenting, so the child keeps its old local
			// coordinates under the new parent and its scale is reset to one.
			setParrentExec(ref goChild, ref goParrent, Vector3.one, goChild.transform.localPosition, strAdjustType);
		}
		public static void setParrent
		(
			ref List<MyLibrary.MyDataType.ObjFoodType> refList,		// FialeListの参照渡し
			ref GameObject 						goParrent,
			Vector3 							v3Scale,
			Vector3 							v3Pos,
			string								strAdjustType = "Under"
		)
		{
			// Only the last entry is used, and an empty list throws here. The entry is a struct
			// copy, but goObj is a reference, so the real GameObject is the one that gets
			// parented.
			MyDataType.ObjFoodType TempObjFileType = refList[refList.Count - 1];
			if(null == strAdjustType)
			{
				strAdjustType = "Under";
			}
			setParrentExec(ref TempObjFileType.goObj, ref goParrent, v3Scale, v3Pos, strAdjustType);
		}

		public static void setParrentExec
		(
			ref GameObject 	goChild,
			ref GameObject 	goParrent,
			Vector3 		v3Scale,
			Vector3 		v3Pos,
			string			strAdjustType
		)
		{
			// Childオブジェクトの親をRootオブジェクトに
			goChild.transform.parent = goParrent.transform;
			// Scale and position are set after the parent change, so they are in the parent's
			// local space.
			setLocalScale(ref goChild, v3Scale);			// scaleを指定値に
			setLocalPosition(ref goChild, v3Pos);			// positionを指定値に
			// Scalableで調整
			MyNgui.Scalable.execAdjustPos(goChild, strAdjustType);
		}

		public static GameObject setInstantiate(ref GameObject goPrefab)
		{
			return Instantiate(goPrefab) as GameObject;
		}
		public static GameObject setInstantiate(string strPrefabPath)
		{
			return Instantiate(Resources.Load(strPrefabPath)) as GameObject;
		}
		////////////////////
		// Btnにメソッドを設定する
		////////////////////
		public static void setBm
		(
			ref GameObject	goTarget,
			string 			strFuncName,
			MyDataType.EnumBtnTarget	BtnTarget = MyDataType.EnumBtnTarget.MainPanel,
			string[] strArrArg = null,
			bool bWait = false
		)
		{
			setBmExec(ref goTarget, ref strFuncName, ref BtnTarget, ref strArrArg, ref bWait);
		}
		public static void setBmExec
		(
			ref GameObject	goTarget,
			ref string 		strFuncName,
			ref MyDataType.EnumBtnTarget	BtnTarget,
			ref string[] strArrArg,
			ref bool bWait
		)
		{
			// メソッド名が設定されていなかったら、何もせずに処理を終える
			if(null == strFuncName)
			{
				return;
			}

			// goTarget must carry a BtnMng. A null strArrArg keeps the button's existing
			// arguments, while bWait is always overwritten.
			BtnMng script = goTarget.GetComponent<BtnMng>();
			script.strFuncName = strFuncName;
			script.BtnTarget = BtnTarget;
			if(null != strArrArg)
			{
				script.strArrArg = strArrArg;
			}
			script.bWait = bWait;
			// 解放
			script = null;
			strFuncName = null;
			strArrArg = null;
			bWait = false;
		}
		////////////////////
		// Destroy
		////////////////////
		public static void setDestroyTag(string strArg)
		{
			// Destroy takes effect at the end of the frame, so these objects can still be found
			// until then.
			GameObject[] goArr = GameObject.FindGameObjectsWithTag(strArg);
			foreach(GameObject goObj in goArr)
			{
				Destroy(goObj);
			}
		}

		////////////////////
		// 餌リストに挿入、及び設定
		////////////////////
		public static void addListLastFood(ref List<MyDataType.ObjFoodType> refList, int iNum, int iFoodType, string strPrefabPath)
		{
			// The list holds structs, so the new entry is copied out, filled, and written back on
			// the last line; without that write the list would keep the empty value. The prefab
			// must carry Food and BtnMng, since both are used right away.
			refList.Add(new MyDataType.ObjFoodType());

			MyDataType.ObjFoodType TempObjFoodType = refList[refList.Count - 1];
			TempObjFoodType.goObj = MyLibrary.MyMethod.setInstantiate(strPrefabPath);
			TempObjFoodType.iNum = iNum;						// 設定される通し番号
			TempObjFoodType.iFoodType = iFoodType;
			TempObjFoodType.bcObj = TempObjFoodType.goObj.GetComponent<BoxCollider>();
			TempObjFoodType.uiwObj = TempObjFoodType.goObj.GetComponent<UIWidget>();
			TempObjFoodType.uisObj = TempObjFoodType.goObj.GetComponent<UISprite>();
			TempObjFoodType.uisaObj = TempObjFoodType.goObj.GetComponent<UISpriteAnimation>();
			TempObjFoodType.twpObj = TempObjFoodType.goObj.GetComponent<TweenPosition>();
			TempObjFoodType.twsObj = TempObjFoodType.goObj.GetComponent<TweenScale>();
			TempObjFoodType.foodscriptObj = TempObjFoodType.goObj.GetComponent<Food>();
			TempObjFoodType.bmObj = TempObjFoodType.goObj.GetComponent<BtnMng>();
			// A click on the food sends scFoodEat to whatever target its BtnMng already has, and
			// the same number goes into the Food component.
			TempObjFoodType.bmObj.strFuncName = "scFoodEat";
			TempObjFoodType.foodscriptObj.iFoodNum = iNum;
			refList[refList.Count - 1] = TempObjFoodType;	
		}

		////////////////////
		// listから指定されたiNum(No)と一致している要素番号取る。
		// 一致していた場合は、その要素番号を返し
		// 一致しなかった場合は9999を返す
		////////////////////
		public static int getFoodTargetNum(ref List<MyDataType.ObjFoodType> refList, int iNum)
		{
			// A linear search that returns the first index whose iNum matches. 9999 means not
			// found, so callers must check for it before indexing the list.
			for(int ii = 0; ii < refList.Count; ++ii)
			{
				if(refList[ii].iNum == iNum)
				{
					return ii;
				}
			}
			return 9999;
		}
	}
}
