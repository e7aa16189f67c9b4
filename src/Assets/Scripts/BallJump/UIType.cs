namespace BallJump
{
	/// <summary>
	/// 界面类型,与 BallJump/UI/ 下的预制体同名
	/// </summary>
	public enum UIType
	{
		BgUI,
		MenuUI,
		PlayUI,
		SkinUI,
	}
}
