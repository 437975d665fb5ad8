/*
 * Captures the screen into a shared share image and saves it as a PNG. A caller first hands a
 * one-shot callback to Setting on the static instance, then calls captureToImg. The coroutine
 * waits for the frame to finish, reads rect, shrinks the read to 350 pixels wide and pastes it
 * into the static shareTemplate. It then writes the file at GetFilePath(false) and runs the
 * callback once. The scaled capture stays in tex for Get截图缩略图 until the next capture replaces it.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.SceneManagement;

public class CaptureScreen : MonoBehaviour {
	public static CaptureScreen instance;
	
	public UnityEngine.Events.UnityAction callback;
	public Rect rect;
	private Texture2D tex;
	
	public static Texture2D shareTemplate;
	
	void Awake(){
		instance = this;
		rect = new Rect(0, 0, Screen.width, Screen.height);
	}
	
	void OnDestroy(){
		instance = null;
	}
	
	public void Setting(UnityEngine.Events.UnityAction callback)
	{
		this.callback=callback;
	}
	
	public void captureToImg(){
		StartCoroutine (GetCapture());
	}
	
	IEnumerator GetCapture(){
		// Reading before the end of the frame would copy a frame buffer that is not finished.
		yield return new WaitForEndOfFrame();
		// The last capture's thumbnail, and below this capture's full-size read, are released.
		if (tex != null) Destroy(tex);
		tex = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
		tex.ReadPixels(rect, 0, 0, true);
		Texture2D full = tex;
		// Height keeps the aspect ratio with integer division: a 1080x1920 read becomes 350x622.
		tex=ScaleTexture(tex,350,350*tex.height/tex.width);
		Destroy(full);
		// build pixel data
		int offsetY;
		// Centres the capture vertically: a 1000-pixel template and a 622-pixel capture give
		// offsetY 189.
		offsetY=shareTemplate.height-tex.height;
		offsetY/=2;
		
		int texWidth= tex.width;
		Color32[] pix = tex.GetPixels32();
		for(int i=0;i<pix.Length;i++)
		{
			if(pix[i].a!=0)
			{
				int x_=10+i%texWidth;
				int y_=offsetY+i/texWidth;
				if(y_>=0 && y_<shareTemplate.height)
				{
					// Writes into the static template itself, so pixels from one capture stay
					// under the next. Rows outside the template are skipped, and columns start 10
					// pixels in from the left.
					shareTemplate.SetPixel(x_,y_,pix[i]);
				}
			}
		}
		
		//--------------------
		
		byte[] bytes=shareTemplate.EncodeToPNG();
		string filename = GetFilePath (false);
		File.WriteAllBytes(filename, bytes);
		
		// callback
		if (callback != null) {
			callback();
			callback=null;
		}
	}
	
	
	
	private Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
	{
		Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, false);

		for (int i = 0; i < result.height; ++i)
		{
			for (int j = 0; j < result.width; ++j)
			{
				// Samples the source bilinearly at the same relative position, so any target size
				// works from one source.
				Color newColor = source.GetPixelBilinear((float)j / result.width, (float)i / result.height);
				result.SetPixel(j, i, newColor);
			}
		}
		
		result.Apply();
		return result;
	}
	
	
	public Sprite Get截图缩略图()
	{
		// The sprite shares tex, which the next capture destroys.
		return Sprite.Create(tex,new Rect(0f,0f,tex.width,tex.height),new Vector2(0.5f,0.5f));
	}
	
	public string GetFilePath(bool isThumbImage)
	{
		string fileName = isThumbImage ? "screencapture_t.jpg" : "screencapture.png";
		string folderPath = string.Empty;
		
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			folderPath = Application.persistentDataPath; // path of android and ios
		}
		else if(Application.platform == RuntimePlatform.WindowsPlayer)
		{
			folderPath = Application.dataPath;
		}
		else if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			folderPath = Application.dataPath;
			// Turns ".../Project/Assets" into ".../Project", so the editor saves beside the Assets
			// folder. Every "/Assets" in the path is replaced.
			folderPath = folderPath.Replace("/Assets", "");
		}
		else
		{
			folderPath = Application.persistentDataPath;   // other platforms, path is same with Android
		}
		
		folderPath = folderPath + "/" + fileName;
		return folderPath;
	}
}
