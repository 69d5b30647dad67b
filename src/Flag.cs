/*
 * Stores up to 32 on/off flags in one 32-bit integer, and each value of T picks its bit by its
 * integer value. ErrorCheck rejects bit positions outside 0 to 31: the setters then skip the write
 * and the getter returns false. The bulk methods read the values of flag_max's enum type through
 * reflection, so T must be an enum type.
 */
using System;

/// <summary>
/// ビットフラグで何かを判定する時用のクラス
/// Enum宣言して使ってね。
/// </summary>
public class Flag<T> where T : IConvertible
{
	private UInt32 flag;
	private uint BASE_FLAG = 0x1;
	private T flag_max;
	
	/// <summary>
	/// Example: for an enum of A, B, C and Max passed as Max (3), GetFlags returns three entries
	/// for A to C, and the bulk SetFlag and ShowAllFlag skip Max.
	/// </summary>
	public Flag(T arg_flag_max)
	{
		this.flag_max = arg_flag_max;
	}
	
	/// <summary>
	/// Returns true when the value is out of range, so callers act only on a false result.
	/// </summary>
	private bool ErrorCheck(T num)
	{
		int max = 32;
		
		//32以上ダメ
		if(num.ToInt32(null) >= max)
		{
			return true;
		}
		
		//0未満ダメ
		if(num.ToInt32(null) < 0)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// 指定したフラグをONにします。
	/// </summary>
	/// <param name="num">フラグの番号</param>
	public void OnFlag(T num)
	{
		if(!ErrorCheck(num))
		{
			flag |= BASE_FLAG << (num.ToInt32(null) & 0x1F);
		}
		else
		{
			UnityEngine.Debug.LogWarning("Not able to turn ON the " + num);
		}
	}
	
	/// <summary>
	/// 指定したフラグをOFFにします。
	/// </summary>
	/// <param name="num">フラグの番号</param>
	public void OffFlag(T num)
	{
		if(!ErrorCheck(num))
		{
			flag &= ~(BASE_FLAG << (num.ToInt32(null) & 0x1F));
		}
		else
		{
			UnityEngine.Debug.LogWarning("Not able to turn OFF the " + num);
		}
	}
	
	/// <summary>
	/// フラグを設定します。
	/// </summary>
	/// <param name="num">フラグの番号</param>
	/// <param name="arg_flag">設定値</param>
	public void SetFlag(T num, bool arg_flag)
	{
		if(arg_flag)
		{
			if(!ErrorCheck(num))
			{
				flag |= BASE_FLAG << (num.ToInt32(null) & 0x1F);
			}
		}
		else
		{
			if(!ErrorCheck(num))
			{
				flag &= ~(BASE_FLAG << (num.ToInt32(null) & 0x1F));
			}
		}
	}
	
	public void SetFlag(bool arg_flag)
	{
        // The loop covers every value GetValues returns except the last one.
        string[] enumarray = Enum.GetNames(flag_max.GetType());
        Array valuesArray = Enum.GetValues(flag_max.GetType());

		//フラグを全て初期化
		for(int i = 0; i < (enumarray.Length - 1); i++)
		{
			SetFlag((T)valuesArray.GetValue(i), arg_flag);
		}
	}
	
	/// <summary>
	/// 現在設定されているフラグを返します。
	/// </summary>
	/// <param name="num">フラグの番号</param>
	/// <returns>フラグ</returns>
	public bool GetFlag(T num)
	{
		// The bit is tested before the range check. C# masks a uint shift count to five bits, so
		// an out-of-range value can land on a real bit, and the check then turns that case into
		// false.
		if((flag & (BASE_FLAG << num.ToInt32(null))) != 0)
		{
			if(!ErrorCheck(num))
			{
				//getしたフラグをはく
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// フラグ達を返します。
	/// </summary>
	/// <returns>フラグ達</returns>
	public bool[] GetFlags()
	{
        // The array length is flag_max's integer value, and index i holds the flag of the i-th
        // value from GetValues.
        bool[] flaglist = new bool[flag_max.ToInt32(null)];

		//Tの要素数を配列の長さにする
        Array valuesArray = Enum.GetValues(flag_max.GetType());

		//フラグを全て取得して、返す
		for(int i = 0; i < flaglist.Length; i++)
		{
			flaglist[i] = GetFlag((T)valuesArray.GetValue(i));
		}
		
		return flaglist;
	}

	/// <summary>
	/// フラグの状態をデバッグに出力します。
	/// </summary>
	public void ShowFlag(T num)
	{
		UnityEngine.Debug.Log(num.GetType().Name + "."+ num.ToString() +": " + GetFlag(num));
	}
	
	/// <summary>
	/// フラグの状態をデバッグに出力します。
	/// </summary>
	public void ShowAllFlag()
	{
        string[] enumarray = Enum.GetNames(flag_max.GetType());
        Array valuesArray = Enum.GetValues(flag_max.GetType());
		
		for(int i = 0; i < (enumarray.Length - 1); i++)
		{
			UnityEngine.Debug.Log(flag_max.GetType().Name + "."+ enumarray[i] +": " + GetFlag((T)valuesArray.GetValue(i)));
		}
	}
}
