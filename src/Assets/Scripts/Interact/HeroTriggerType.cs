/// <summary>
/// 英雄触发器类型
/// </summary>
public enum HeroTriggerType
{
    ball,
    foot,
}
