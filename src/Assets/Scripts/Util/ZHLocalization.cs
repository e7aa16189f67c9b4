/*
 * Maps SystemLanguage to "CN" for each of the three Chinese values and to "EN" for every other
 * language, including Unknown.
 */
using UnityEngine;

/// <summary>
/// 本地化
/// </summary>
public static class ZHLocalization
{
    /// <summary>
    /// 语言缩写,用作本地化图片名的后缀: 中文为"CN",其他为"EN"
    /// </summary>
    public static string GetLanguageAB(SystemLanguage language)
    {
        switch (language)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                return "CN";
            default:
                return "EN";
        }
    }
}
