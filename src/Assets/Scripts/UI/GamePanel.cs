/*
 * Shows GlobalData.shield as "X" followed by the count, once in Start and again each time ShowNum
 * is called through instance.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏中面板,显示护盾数
/// </summary>
public class GamePanel : MonoBehaviour
{
    public static GamePanel instance;

    public Text shieldText;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        ShowNum();
    }

    /// <summary>
    /// 显示护盾数
    /// </summary>
    public void ShowNum()
    {
        shieldText.text = "X" + GlobalData.shield.ToString();
    }
}
