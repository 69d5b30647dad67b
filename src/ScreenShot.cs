/*
 * Saves and reloads one screenshot file, Screenshot.png under Application.persistentDataPath.
 * ICaptureScreenshot uses Unity's built-in capture, while ITakeScreenShot reads the frame buffer
 * itself, resizes it to 500 pixels high and writes the PNG bytes; both are coroutines that call
 * the optional callback after the file is written. The LoadScreenShot overloads read a PNG back
 * into a new texture, by default 580 high with the screen's aspect ratio.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class ScreenShot {
	public static IEnumerator ICaptureScreenshot (System.Action action = null){
		yield return new WaitForEndOfFrame();
		// The capture is written later, so the old file goes first and the callback waits for the new one.
		File.Delete(FilePath);
		Application.CaptureScreenshot(FileName);
		yield return new WaitUntil(() => File.Exists(FilePath));
		Debug.Log("ScreenshotPath---->" + FilePath);
		if( action != null ){	action();	}
	}

	public static IEnumerator ITakeScreenShot (System.Action action = null){
		// ReadPixels needs the finished frame, so it waits for the end of the frame first.
		yield return new WaitForEndOfFrame();
		Texture2D shot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
		// The width keeps the screen's aspect ratio: a 1920×1080 screen gives (500 / 1080) × 1920
		// ≈ 888 wide.
		TextureScale.Bilinear(shot, (int)((500f / Screen.height) * Screen.width), 500);
		shot.Apply();
		yield return new WaitForEndOfFrame();
		byte[] bytes = shot.EncodeToPNG ();
		// The texture is destroyed once its PNG bytes are taken, so it is not kept in memory.
		Object.Destroy (shot);
		using (FileStream file = new FileStream (FilePath, FileMode.Create)) {
			try {
				BinaryWriter binaryWriter = new BinaryWriter (file);
		// BinaryWriterオブジェクトを使ってbyte配列をそのままファイルに出力
				binaryWriter.Write (bytes);
				Debug.Log ("ScreenshotPath---->" + FilePath);
				binaryWriter.Close ();

				// The callback runs only if writing did not throw; a thrown exception is logged
				// instead.
				if( action != null ){	action();	}
				
			} catch (System.Exception	e) {
				Debug.LogWarning ("ScreenshotPath---->" + FilePath);
				Debug.LogWarning (e.Message);
			}
		}
	}

	public static Texture LoadScreenShot (){
		return _ReadTexture(FilePath, (int)((580f / Screen.height) * Screen.width), 580);
	}

	public static Texture LoadScreenShot (string path){
		return _ReadTexture(path, (int)((580f / Screen.height) * Screen.width), 580);
	}

	public static Texture LoadScreenShot (int width, int height){
		return _ReadTexture(FilePath, width, height);
	}

	public static Texture LoadScreenShot (string path, int width, int height){
		return _ReadTexture(path, width, height);
	}

	private static Texture _ReadTexture(string path, int width, int height) {
		byte[] imageBytes			= ReadPngFile(path);
		Texture2D texture			= new Texture2D(width, height, TextureFormat.RGB24, false);
		// When LoadImage succeeds it resizes the texture to the PNG's own size. On failure the
		// blank texture is returned without these settings.
		if (texture.LoadImage(imageBytes)) {
			texture.name			= "スクショ";
			texture.filterMode		= FilterMode.Bilinear;
			texture.wrapMode		= TextureWrapMode.Clamp;
		}
		return texture;
	}

	private static byte[] ReadPngFile (string path) {
		byte[] readBinary = null;
		// The FileStream is opened outside the try, so a missing file throws out of this method;
		// read errors inside return null.
		using( FileStream fileStream = new FileStream (path, FileMode.Open, System.IO.FileAccess.Read)) {
		// BinaryReaderオブジェクトを使ってbyte配列に格納
			try {
				BinaryReader binaryReader = new BinaryReader( fileStream );
				readBinary = binaryReader.ReadBytes( (int) binaryReader.BaseStream.Length );
				binaryReader.Close ();
				Debug.Log ("ScreenshotPath---->" + path);
			} catch (System.Exception	e) {
				Debug.LogWarning ("ScreenshotPath---->" + path);
				Debug.LogWarning (e.Message);
			}
		} 
		return readBinary;

	}
	public static string	FilePath								{
		get{
			return filepath;
		}
	}
	public static string	FileName								{
		get{
			return Path.GetFileName (FilePath);
		}
	}
	/// <summary>
	/// Computed once when the class is first used.
	/// </summary>
	private static string 	filepath = Application.persistentDataPath + "/Screenshot.png";
}
