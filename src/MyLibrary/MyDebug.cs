using UnityEngine;
using MyLibrary;

namespace MyLibrary
{
	/// <summary>
	/// MyDebug
	/// 自身で書いたデバック用メソッドを記述したスクリプト。
	/// </summary>
	public class MyDebug : MonoBehaviour {
	}
}
