// Stand-in for 2D Toolkit (tk2d): sprites keep the name SetSprite gave them; a UI item raises its click events when the host clicks it.
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField] protected string spriteName;
    public Color color = Color.white;

    public string CurrentSpriteName
    {
        get { return spriteName; }
    }

    public void SetSprite(string name)
    {
        spriteName = name;
    }
}

public class tk2dSprite : tk2dBaseSprite
{
    public Vector3 scale = Vector3.one;
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
}

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnClick;
    public event Action<tk2dUIItem> OnClickUIItem;

    public void SimulateClick()
    {
        if (!enabled || !gameObject.activeInHierarchy)
            return;
        if (OnClick != null)
            OnClick();
        if (OnClickUIItem != null)
            OnClickUIItem(this);
    }
}

public class tk2dUIScrollbar : MonoBehaviour
{
    public float Value;
}

public class tk2dCamera : MonoBehaviour
{
}

public class tk2dCameraAnchor : MonoBehaviour
{
    [SerializeField] tk2dCamera anchorCamera;

    public void SetCamera(tk2dCamera camera)
    {
        anchorCamera = camera;
    }
}
