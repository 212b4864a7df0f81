/*
 * Handlers are combined with +=, so every registered handler runs in the order it was added, and
 * one added twice runs twice. A press fires the down handlers, a release fires the up handlers.
 */
using UnityEngine;

/// <summary>
/// Hands NGUI's OnPress and OnClick messages on to the handlers registered for this button.
/// </summary>
public class MyButton : MonoBehaviour
{
    public delegate void ButtonEvent(MyButton bt);

    private ButtonEvent onButtonDown;
    private ButtonEvent onButtonUp;
    private ButtonEvent onButtonClick;

    public void registerButtonDownEvent(ButtonEvent method)
    {
        onButtonDown += method;
    }

    public void registerButtonUpEvent(ButtonEvent method)
    {
        onButtonUp += method;
    }

    public void registerButtonClickEvent(ButtonEvent method)
    {
        onButtonClick += method;
    }

    private void OnPress(bool isPressed)
    {
        // isPressed true selects the down handlers, and false the up handlers.
        ButtonEvent method = isPressed ? onButtonDown : onButtonUp;
        // Null until a handler is registered.
        if (method != null)
        {
            method(this);
        }
    }

    private void OnClick()
    {
        if (onButtonClick != null)
        {
            onButtonClick(this);
        }
    }
}
