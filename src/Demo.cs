/*
 * Test GUI whose two buttons call the EasySDK share and feedback statics; on Android, releasing
 * Escape (the back key) calls EasySDK.CallExit.
 */
using UnityEngine;
public class Demo:MonoBehaviour
{
    void OnGUI()
    {
        if (GUI.Button(new Rect(200, 0, 150, 80), "Share"))
        {
			EasySDK.CallShare("分享内容", "标题");
        }
		if (GUI.Button(new Rect(200, 90, 150, 80), "Feedback"))
        {
            EasySDK.CallFeedBack();
        }
    }
	
	void Update() {
		
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyUp(KeyCode.Escape)) {
				EasySDK.CallExit();
			}
		}
	}
	
}
