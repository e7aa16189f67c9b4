/*
 * Receives payment results and forwards them to ShopMgr.
 */
using UnityEngine;

public class TjSdk : MonoSingleton<TjSdk> {
    
    public void OnPayResult(string result)
    {
		// A result of "0" passes code 0 and a result of "1" passes code 1. Any other string is
		// ignored.
		if ("0" == result)
		{
			ShopMgr.PayCallBack(0);
            Debug.Log("TJSDK  支付成功");
		}
		else if ("1" == result)
		{
            Debug.Log("TJSDK  支付失败");
			ShopMgr.PayCallBack(1);
		}
    }
}
