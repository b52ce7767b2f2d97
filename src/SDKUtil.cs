/*
 * Rewrites the SDK plugin configuration files under Application.dataPath. Each read method scans a
 * file line by line, swaps whole matching lines for freshly built ones and returns the full text,
 * which saveFile then writes back over the same path. AndriodConfig patches the Android manifest
 * and writes the share texture beside it. IOSConfig patches the iOS parameter header.
 */
using System;
using System.IO;
using UnityEngine;

public class SDKUtil {

	public static void AndriodConfig(Texture2D shareimg, string umengAppKey, string weixinAppId, string weixinAppSecret, string qqAppId, string qqAppSecret, string orientationStr){
		string path = Application.dataPath + "/Plugins/Android/AndroidManifest.xml";
		// readAndriodFile runs and closes its reader before saveFile opens the path with
		// FileMode.Create, which empties the file first.
		saveFile(path, readAndriodFile(path, umengAppKey, weixinAppId, weixinAppSecret, qqAppId, qqAppSecret, orientationStr));
		if (shareimg != null) {
			string sharepath = Application.dataPath + "/Plugins/Android/res/drawable-ldpi/shareimg.jpg";
			// The texture must be readable for EncodeToPNG, and the bytes replace any existing
			// file at that path.
			using(BinaryWriter bw = new BinaryWriter(new FileStream(sharepath,FileMode.Create))){   
				bw.Write(shareimg.EncodeToPNG());   
				bw.Flush();   
				bw.Close();   
			}
			Debug.Log("commit succuss");
		} else {
			Debug.LogError("请先把要分享的图片设置成readable，然后拖到EasySDK的shareimg");
		}
	}

	public static void IOSConfig(string umengAppKey, string weixinAppId, string weixinAppSecret, string qqAppId, string qqAppSecret, string shareTitle, string shareUrl, string adsMogoKey){
		string path = Application.dataPath + "/Plugins/iOS/MyParameters.h";
		saveFile(path, readIOSFile(path, umengAppKey, weixinAppId, weixinAppSecret, qqAppId, qqAppSecret, shareTitle, shareUrl, adsMogoKey));
	}

	public static string readAndriodFile(string path, string umengAppKey, string weixinAppId, string weixinAppSecret, string qqAppId, string qqAppSecret, string orientationStr){
		StreamReader sr = File.OpenText(path);
		string newStr = string.Empty;
		string str = null;
		while((str=sr.ReadLine()) != null){
			// A match replaces the whole line, so each meta-data element must sit on a single
			// line. Its indentation is dropped, and the name must appear exactly as written.
			if(str.Contains("UMENG_APPKEY") && str.Contains("meta-data")){
				str = "<meta-data android:name=\"UMENG_APPKEY\" android:value=\"" + umengAppKey + "\"/>";
			}
			if(str.Contains("weixinAppID") && str.Contains("meta-data")){
				str = "<meta-data android:name=\"weixinAppID\" android:value=\"" + weixinAppId + "\"/>";
			}
			if(str.Contains("weixinAppSecret") && str.Contains("meta-data")){
				str = "<meta-data android:name=\"weixinAppSecret\" android:value=\"" + weixinAppSecret + "\"/>";
			}
			// Only the two QQ entries are skipped on a null value. The other keys are written even
			// when null, and their value then comes out empty.
			if(str.Contains("qqAppID") && str.Contains("meta-data") && qqAppId != null){
				str = "<meta-data android:name=\"qqAppID\" android:value=\"" + qqAppId + "\"/>";
			}
			if(str.Contains("qqAppSecret") && str.Contains("meta-data") && qqAppSecret != null){
				str = "<meta-data android:name=\"qqAppSecret\" android:value=\"" + qqAppSecret + "\"/>";
			}
			if(str.Contains("android:screenOrientation")){
				// Unity orientation names are mapped: LandscapeLeft or AutoRotation becomes
				// landscape, and PortraitUpsideDown becomes portrait. Any other value is written
				// unchanged, and the mapped value is kept for later matching lines.
				if(orientationStr.Contains("Landscape") || orientationStr.Contains("AutoRotation")){
					orientationStr = "landscape";
				}
				if(orientationStr.Contains("Portrait")){
					orientationStr = "portrait";
				}
				str = "android:screenOrientation=\"" + orientationStr + "\"";
			}
			// Every line is rejoined with a single newline, so the output always ends with one.
			newStr = newStr + str + "\n";
		}
		sr.Close();
		sr.Dispose();
		return newStr;
	}

	public static string readIOSFile(string path, string umengAppKey, string weixinAppId, string weixinAppSecret, string qqAppId, string qqAppSecret, string shareTitle, string shareUrl, string adsMogoKey){
		string newStr = string.Empty;
		StreamReader sr = File.OpenText(path);
		string str;
		while((str=sr.ReadLine()) != null){
			// Each replacement needs a non-empty value; otherwise the header line is kept as it
			// is.
			if(str.Contains("*umengAppKey") && umengAppKey != null && umengAppKey != string.Empty){
				str = "NSString *umengAppKey = @\"" + umengAppKey + "\";";
			}
			if(str.Contains("*weixinAppId") && weixinAppId != null && weixinAppId != string.Empty){
				str = "NSString *weixinAppId = @\"" + weixinAppId + "\";";
			}
			if(str.Contains("*weixinAppSecret") && weixinAppSecret != null && weixinAppSecret != string.Empty){
				str = "NSString *weixinAppSecret = @\"" + weixinAppSecret + "\";";
			}
			if(str.Contains("*qqAppId") && qqAppId != null && qqAppId != string.Empty){
				str = "NSString *qqAppId = @\"" + qqAppId + "\";";   
			}
			if(str.Contains("*qqAppSecret") && qqAppSecret != null && qqAppSecret != string.Empty){
				str = "NSString *qqAppSecret = @\"" + qqAppSecret + "\";";   
			}
			if(str.Contains("*shareTitle") && shareTitle != null && shareTitle != string.Empty){
				str = "NSString *shareTitle = @\"" + shareTitle + "\";";   
			}
			if(str.Contains("*shareUrl") && shareUrl != null && shareUrl != string.Empty){
				str = "NSString *shareUrl = @\"" + shareUrl + "\";";   
			}
			// The match is on the pointer name exactly as written here, *adsMogokey with a
			// lower-case k.
			if(str.Contains("*adsMogokey") && adsMogoKey != null && adsMogoKey != string.Empty){
				str = "NSString *adsMogokey = @\"" + adsMogoKey + "\";";   
			}
			newStr = newStr + str + "\n";
		}
		sr.Close();
		sr.Dispose();
		return newStr;
	}

	public static void saveFile(string path, string text){
		// FileMode.Create creates or overwrites the file, so the text fully replaces the old
		// content.
		StreamWriter sw = new StreamWriter(new FileStream(path,FileMode.Create,FileAccess.Write));   
		sw.Write(text);   
		sw.Flush();   
		sw.Close();  
	}
}
