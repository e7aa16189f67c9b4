/*
 * On Android, the Back key (Escape) shows a normal ad and quits the app when the ad closes or no
 * ad is available.
 */
using TJ.DevKit;
using UnityEngine;

public class PhysicKey : MonoBehaviour
{
	private void Update()
	{
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            TJAds.Param param = new TJAds.Param();
            param.cbi.Add(TJ.DevKit.EventType.关闭, () => { TJApp.Quit(); });
            param.cbi.Add(TJ.DevKit.EventType.没有广告, () => { TJApp.Quit(); });

            TJAds.ShowNormal(param);
        }
	}
}
