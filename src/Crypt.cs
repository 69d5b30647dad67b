/*
 * Stores strings and integers in PlayerPrefs with both the key and the value encrypted by Rijndael
 * (CBC, PKCS7, 256-bit key and block) and then base64-encoded. Every call uses the same static key
 * and IV, so a given text always encrypts to the same base64 string. That is why the encrypted key
 * can serve as a stable PlayerPrefs lookup name. Integers are stored as their encrypted decimal
 * text and parsed back on read.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.IO;
using System.Text;

// 暗号化クラス : PlayerPrefs代わりに使う

class Crypt: MonoBehaviour {
	static string sKy = "PLACEHOLDER_KEY_0123456789ABCDEF"; //XKey
	static string sIV = "PLACEHOLDER_IV__0123456789ABCDEF"; //XVector

	//	取得：値（暗号化してPreferenceに保存）を復号化して取得
	public static string GetString(string key, string def) {
		string hash = Encrypt(key);
		// Returns the default when the encrypted key is absent. Otherwise it returns the decrypted
		// stored value.
		return PlayerPrefs.HasKey(hash) ? Decrypt(PlayerPrefs.GetString(hash)) : def;
	}
    //文字列型で戻す
    public static string GetString(string key)
    {
        string hash = Encrypt(key);
        // Unlike the overload with a default, this does not check HasKey first.
        return Decrypt(PlayerPrefs.GetString(hash));
    }
    //整数型で戻す
    public static int GetInt(string key)
    {
        string hash = Encrypt(key);
        // int.Parse throws if the decrypted text is not a whole decimal number.
        return int.Parse(Decrypt(PlayerPrefs.GetString(hash)));
    }
    //定義した整数型で戻す
    public static int GetInt(string key, int def)
    {
        string hash = Encrypt(key);
        return PlayerPrefs.HasKey(hash) ? int.Parse(Decrypt(PlayerPrefs.GetString(hash))) : def;
    }
    //キーを元に値を取得
    public static string GetRaw(string key) {
		string hash = Encrypt(key);

		// Returns the value still encrypted and base64-encoded, or an empty string when the key is
		// absent.
		return PlayerPrefs.HasKey(hash) ? PlayerPrefs.GetString(hash) : string.Empty;
	}

	//		保存：値を暗号化してPreferenceに保存
    //key : val
	public static void SetString(string key, string val) {
		string hash = Encrypt(key);
		// Both key and value are encrypted, so the stored entries cannot be read back through
		// plain PlayerPrefs keys.
		PlayerPrefs.SetString(hash, Encrypt(val));
	}
    //キー : 整数値
    public static void SetInt(string key, int val)
    {
        string hash = Encrypt(key);
        PlayerPrefs.SetString(hash, Encrypt(val.ToString()));
    }

	//	判定：Preference内に指定のkeyが格納されているかをチェック
	public static bool HasKey(string key) {
		string hash = Encrypt(key);
		return PlayerPrefs.HasKey(hash);
	}
		
	//	暗号化
	public static string Encrypt(string prm_text_to_encrypt){

		RijndaelManaged aes = new RijndaelManaged ();
		aes.Padding = PaddingMode.PKCS7;
        aes.Mode = CipherMode.CBC;
        aes.KeySize = 256;
		aes.BlockSize = 256;

	

		byte[] src, encrypted;
		byte[] key = new byte[0];
		byte[] IV = new byte[0];

		// With 256-bit key and block sizes, these strings must each encode to exactly 32 UTF-8
		// bytes.
		key = System.Text.Encoding.UTF8.GetBytes (sKy); 
		IV = System.Text.Encoding.UTF8.GetBytes (sIV);

		ICryptoTransform encryptor = aes.CreateEncryptor (key, IV);

		MemoryStream ms = new MemoryStream ();
		CryptoStream cs = new CryptoStream (ms, encryptor, CryptoStreamMode.Write); 
		src = System.Text.Encoding.UTF8.GetBytes (prm_text_to_encrypt);
		cs.Write (src, 0, src.Length); 
		cs.FlushFinalBlock ();
		encrypted = ms.ToArray (); 
		// PKCS7 pads to whole 32-byte blocks. A 5-byte text becomes 32 bytes and 44 base64
		// characters, and a 32-byte text gains a full padding block, giving 64 bytes and 88
		// characters.
		return System.Convert.ToBase64String (encrypted);
	}
		
	//	復号化
	public static string Decrypt(string prm_text_to_decrypt ){ 
		RijndaelManaged aes = new RijndaelManaged ();

		aes.Padding = PaddingMode.PKCS7;
		aes.Mode = CipherMode.CBC;
        aes.KeySize = 256;
		aes.BlockSize = 256;

		// decrypt
		byte[] key = new byte[0];
		byte[] IV = new byte[0];

		key = System.Text.Encoding.UTF8.GetBytes (sKy); 
		IV = System.Text.Encoding.UTF8.GetBytes (sIV);

		ICryptoTransform decryptor = aes.CreateDecryptor (key, IV);

		byte[] encrypted = System.Convert.FromBase64String(prm_text_to_decrypt);
		// The buffer is as long as the ciphertext, which is at least the plaintext length, so the
		// unused tail stays zero.
		byte[] decrypted =  new byte[encrypted.Length]; 
		MemoryStream msDecrypt = new MemoryStream (encrypted);
		CryptoStream csDecrypt = new CryptoStream (msDecrypt, decryptor, CryptoStreamMode.Read);
		csDecrypt.Read (decrypted, 0, decrypted.Length);

		// TrimEnd strips the zero tail left in the buffer, which means a stored value that itself
		// ends in NUL characters loses them.
		return System.Text.Encoding.UTF8.GetString (decrypted).TrimEnd('\0');
	}		
}
