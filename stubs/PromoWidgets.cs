// Stand-in for the TJ SDK's cross-promotion widgets (PushIconPanel, ChannelPromoFatherControl): they show nothing.
public class PushIconPanel
{
    public static readonly PushIconPanel Instance = new PushIconPanel();

    public void PushIconShow()
    {
    }

    public void PushIconClose()
    {
    }
}

public class ChannelPromoFatherControl
{
    public static readonly ChannelPromoFatherControl mInstance = new ChannelPromoFatherControl();

    public void ShowChannelPromoFather()
    {
    }

    public void HideChannelPromoFather()
    {
    }
}
