#region コメント部
/// MyLibrary_CSVLoadクラス
/// MyLibrary_CSVLoadクラスは、CSV読込に必要らしい物達をまとめたクラスだよ。
/// MyLibrary_CSVLoadクラスのstaticメソッドに値を渡し、CSV内を読取りましょうね。
#endregion

using UnityEngine;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace MyLibrary_CSVLoad
{
	/// <summary>
	/// Every member is static, so callers use the class name and need no instance.
	/// </summary>
	public class MyCSVLoad : MonoBehaviour
	{
		#region CSVLoadメソッド(CSVに必要な設定一切。レイヤー(描写順)0からで指定する。予め変数を用意する)隠蔽
		//引数:読み込むCSV代入変数、開発中のデバッグ用フラグ。
			public static string[,] CSVLoad(TextAsset CsvText, bool DebugFlg=false)
				{
					string[,] CSVLoadResult;

					// The raw text goes straight to SplitCsvGrid. DebugFlg does not affect the
					// result.
					CSVLoadResult = SplitCsvGrid(CsvText.text);//CSVファイルを読み込む
					return CSVLoadResult;
				}

		#endregion

		#region SplitCsvGridメソッド、csvに読み込んだのを解釈してSplitCsvLineに送る作業を行う。隠蔽
			private static string[,] SplitCsvGrid(string csvText)
				{
					// Splits on '\n' only, so a '\r' left at the end of a line is dropped later by
					// the field pattern.
					string[] lines = csvText.Split("\n"[0]);

					// A first pass over all lines finds the widest row, so the grid can hold every
					// field.
					int width = 0;
					for(int i=0;i<lines.Length;i++)
					{
						string[] row = SplitCsvLine(lines[i]);
						width = Mathf.Max(width,row.Length);
					}

					// The grid gets one row more than there are lines, and that last row stays all
					// null. Short rows leave null cells too. For example, "a,b\nc" gives a 3 by 2
					// grid where [1,1] and all of row 2 are null.
					string[,] outputGrid = new string[lines.Length+1, width];
					for(int y=0;y<lines.Length;y++)
					{
						string[] row = SplitCsvLine(lines[y]);
						for(int x=0;x<row.Length;x++)
						{
							outputGrid[y,x] = row[x];
							// Turns each doubled quote inside a field back into a single quote.
							outputGrid[y,x] = outputGrid[y,x].Replace("\"\"","\"");
						}
					}
					return outputGrid;
				}
		#endregion

		//====================================

			#region _TextReplacement(改行用文字を改行に置き換える)公開
			//内部の文字'@'が改行文字の代わりとなります。
			//引数の左は変数文字列、右は改行文字変数となっています。
			public static string _TextReplacement(string stText, char TargetText = '@')
				{
					//空文字チェック
					string StringResult = string.Empty;
					if(string.Empty != stText)
					{
						// Every occurrence of the marker character, '@' by default, becomes a
						// newline. Empty input returns an empty string.
						StringResult = stText.Replace(TargetText, '\n');
					}

					return StringResult;
				}
				#endregion

		//-------------

		#region SplitCsvLineメソッド(SplitCsvGridメソッドからくる物を、再度解釈する。)公開
			//項目分配、csv特有ファイルを変数の入った配列を作る
				private static string[] SplitCsvLine(string line)
					{
						// Each match is an empty field (a lookahead on a comma or line break), a
						// quoted field that may hold doubled quotes, or an unquoted run.
						// ExplicitCapture makes the named group x group 1.
						return (from Match m in Regex.Matches(line, "(((?<x>(?=[,\\r\\n]+))|\"(?<x>([^\"]|\"\")+)\"|(?<x>[^,\\r\\n]+)),?)", RegexOptions.ExplicitCapture)
						     select m.Groups[1].Value).ToArray<string>();
					}
		#endregion
	}
}
