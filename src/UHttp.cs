/*
 * Loads images or text from Resources, from a local cache folder or from the web, and reports
 * through events. Success fires `EVENT_HTTP_LOCDCOMPLTE` (text arrives in a `TxtEvent`) and
 * failure fires `EVENT_HTTP_ERROR`. Images are kept for `GetTexture`. Web results are saved into
 * the cache under the URL's last path segment, so later `check` reads can find them. Resources
 * loads dispatch synchronously inside `Read`, so listeners must be attached before calling it.
 */
using UnityEngine;
using System;
using System.Collections;

public class UHttp : EventDispatcher
{
	public static string EVENT_HTTP_LOCDCOMPLTE = "http_locd_comleted";
	public static string EVENT_HTTP_ERROR = "http_locd_error";
	public static int image = 1;
	public static int json = 2;

	private Texture texture;
	
	/// <summary>
	/// Routing: `isResources` goes to Resources and ignores `check` and `Path`. Otherwise `check`
	/// tries the cache before the web. Without `check`, a json request goes to the web when `Path`
	/// is set and to the cache otherwise.
	/// </summary>
	public void Read(string FileName, int Type,bool check,bool isResources,string Path)
	{
		if (isResources){
			//资源加载
			if (Type == image){
				ReadResourcesImage(FileName);
			}else if (Type == json){
				ReadResourcesJSON(FileName);
			}
		}else{
			if (check){
				//先本地缓存加载
				if (Type == image){
					if (CheckLocalFile(FileName)){
						StartCoroutine (ReadLocalImage(FileName));
					}else{
						StartCoroutine (ReadWebImage(Path,FileName));
					}
				}else if (Type == json){
					if (CheckLocalFile(FileName)){
						StartCoroutine (GetLocalTxt(FileName));
					}else{
						StartCoroutine (GetWebTxt(Path,FileName));
					}
				}
			}else{
				if (Type == json){
					if (Path != null){
						StartCoroutine (GetWebTxt(Path,FileName));
					}else{
						StartCoroutine (GetLocalTxt(FileName));
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Creates a missing cache folder and reports a miss. The lookup uses `FileName` as given,
	/// while saving uses the URL's last segment, so the two match only when `FileName` has no "/".
	/// </summary>
	private bool CheckLocalFile(string fileName){
		string filePath = GetLocalDataPath();
		if(!System.IO.Directory.Exists(filePath))   
		{   			
			System.IO.Directory.CreateDirectory(filePath);  
			return false;
		}
		filePath += fileName;
		if (System.IO.File.Exists(filePath)){
			return true;
		}
		return false;
	}

	//读取图片
	IEnumerator ReadWebImage(string Path,string FileName)
	{
		string Url = string.Empty;
		if (Path != null) {
			Url = Path + FileName;
		}else{
			// A given `Path` is prefixed to `FileName`. Without it, a name containing "http" is
			// used as the URL and anything else gets the default image host and folder.
			if (FileName.IndexOf("http") == -1) {
				Url = GameData.ImageServiceHost + GameData.ImagesFilePath + FileName;
			}else {
				Url = FileName;
			}
			
		}

		
		WWW www = new WWW(Url);
		yield return www;
		// Success needs no error and a finished download. The texture is re-encoded as PNG before
		// caching, whatever its source format.
		if (www.error == null && www.progress >= 1) {
			byte[] pngData = www.texture.EncodeToPNG();
			SaveImageToLocal(GetFileName(Url,2),pngData);
			texture = www.texture;
			dispatch(UHttp.EVENT_HTTP_LOCDCOMPLTE);
		}else {
			dispatch(UHttp.EVENT_HTTP_ERROR);
		}
	}
	
	public void SaveImageToLocal(string fileName,byte[] pngData)
	{
		string filePath = GetLocalDataPath();
		if(!System.IO.Directory.Exists(filePath))   
		{   			
			System.IO.Directory.CreateDirectory(filePath);  
		}
		filePath += fileName;
		System.IO.File.WriteAllBytes(filePath, pngData);
	}

	IEnumerator ReadLocalImage(string fileName)
	{
		string filePath = GetLocalDataPath();
		if(!System.IO.Directory.Exists(filePath))   
		{   			
			System.IO.Directory.CreateDirectory(filePath);  
		}
		filePath += fileName;
		WWW www = new WWW("file://" + filePath);
		yield return www;
		if (www.error == null && www.progress >= 1) {
			texture = www.texture;
			dispatch(UHttp.EVENT_HTTP_LOCDCOMPLTE);
		}else {
			dispatch(UHttp.EVENT_HTTP_ERROR);
		}
	}

	IEnumerator GetLocalTxt(string fileName)
	{
		
		string filePath = GetLocalDataPath();
		if(!System.IO.Directory.Exists(filePath))   
		{   			
			System.IO.Directory.CreateDirectory(filePath);  
		}
		filePath += fileName;
		WWW www = new WWW("file://" + filePath);
		yield return www;
		if (www.error == null && www.progress >= 1) {
			TxtEvent tdata = new TxtEvent(www.text);
			dispatch(UHttp.EVENT_HTTP_LOCDCOMPLTE,tdata);
		}else {
			dispatch(UHttp.EVENT_HTTP_ERROR);
		}
	}

	IEnumerator GetWebTxt(string Path,string FileName)
	{
		string Url = string.Empty;

		if (Path != null) {
			Url = Path + FileName;
		}else{
			if (FileName.IndexOf("http") == -1) {
				Url = GameData.TxtServiceHost + GameData.ConfigFilePath + FileName;
			}else {
				Url = FileName;
			}
			
		}

		WWW www = new WWW(Url);
		yield return www;
		if (www.error == null && www.progress >= 1) {
			// The cache name is the text after the last "/": "…/cfg/a.json" is saved as "a.json".
			SaveTxtToLocal(GetFileName(Url,2),www.text);
			TxtEvent tdata = new TxtEvent(www.text);
			dispatch(UHttp.EVENT_HTTP_LOCDCOMPLTE,tdata);
		}else {
			dispatch(UHttp.EVENT_HTTP_ERROR);
		}
	}
	
	public void SaveTxtToLocal(string fileName,string txt)
	{
		string filePath = GetLocalDataPath();
		if(!System.IO.Directory.Exists(filePath))   
		{   			
			System.IO.Directory.CreateDirectory(filePath);  
		}
		filePath += fileName;
		System.IO.StreamWriter sw;    
		System.IO.FileInfo t = new System.IO.FileInfo(filePath);  
		// An existing file is deleted and rewritten. `WriteLine` adds a trailing newline that the
		// downloaded text did not have.
		if(t.Exists)   
		{   
			t.Delete();  
		}  
		
		sw = t.CreateText();   
		sw.WriteLine(txt);    
		sw.Close();  
		sw.Dispose();
	}
	
	
	//读取资源
	public void ReadResourcesImage(string Url){
		// Resources paths omit the extension, so "icons/a.png" loads "icons/a". Completion is
		// dispatched even if the load returned `null`.
		texture = Resources.Load(GetFileName(Url,1)) as Texture;
		dispatch(UHttp.EVENT_HTTP_LOCDCOMPLTE);
	}

	//读取资源
	public void ReadResourcesJSON(string Url){
		string txt = ((TextAsset)Resources.Load(GetFileName(Url,1))).text;
		TxtEvent tdata = new TxtEvent(txt);
		dispatch(UHttp.EVENT_HTTP_LOCDCOMPLTE,tdata);
	}

	public Texture GetTexture(){
		return texture;
	}
	
	public static string GetFileName (string Name,int Type) {
		if (Type == 1) {
			if (Name.Contains(".")){
				return Name.Substring(0,Name.LastIndexOf("."));
			}else{
				return Name;
			}
		}else if (Type == 2) {
			if (Name.Contains("/")) {
				return Name.Substring(Name.LastIndexOf("/")+1);
			}else {
				return Name;
			}
		}
		return null;
	}
	
	public static string GetLocalDataPath()
	{
		// In the editor the cache sits under the project's Assets/Resources folder; on devices it
		// goes under `persistentDataPath`.
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)  
		{  
			return Application.dataPath+"/Resources/";  
		}  
		else  
		{  
			return Application.persistentDataPath+"/Resources/";  
		} 
	}





	public void Dispose()
	{
		// Drops the texture reference before destroying the loader's `GameObject`.
		texture = null;
		Destroy(this.gameObject);
	}
}
