// Small working replacement for NGUI (the UI plug-in), written from the scripts' calls: widgets hold
// what they show, and UICamera.Click sends a click as NGUI's UICamera does, as OnPress and OnClick
// messages to the object, unless its UIButton is disabled.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISprite : UIWidget
{
    public float alpha = 1f;
    public int width;
    public int height;

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Disabled
    }

    public State state;

    public void SetState(State state, bool instant)
    {
        this.state = state;
    }
}

public class UIButton : UIButtonColor
{
    public string normalSprite;
    public bool isEnabled = true;
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }

    private void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}

public static class UICamera
{
    /// <summary>A touch on go: pressed, released, clicked; a disabled UIButton takes none.</summary>
    public static void Click(GameObject go)
    {
        UIButton button = go.GetComponent<UIButton>();
        if (button != null && !button.isEnabled)
        {
            return;
        }
        go.SendMessage("OnPress", true);
        go.SendMessage("OnPress", false);
        go.SendMessage("OnClick");
    }
}
