using TJ.DevKit;
using UnityEngine;

public class PhysicKey : MonoBehaviour
{
	private void Update()
	{
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            TJAds.Param __param = new TJAds.Param();
            __param.cbi.Add(TJ.DevKit.EventType.关闭, () => { TJApp.Quit(); });
            __param.cbi.Add(TJ.DevKit.EventType.没有广告, () => { TJApp.Quit(); });

            TJAds.ShowNormal(__param);
        }
	}
}
