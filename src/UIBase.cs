/*
 * Subclasses supply the UI by overriding internalCreateUI, internalGetUIGetter and
 * internalSetUIGetterNull; the base versions do nothing and return null. show() creates the UI
 * when the getter is missing and runs onInternalUIInit once for each new getter instance. By
 * default that registers every MyButton under the getter with this screen's handlers, and then
 * showImp runs.
 */
using UnityEngine;

/// <summary>
/// A screen: show() creates its UI from prefabName when there is none, initialises it once and
/// shows the screen's object; hide() hides it and frees the UI, so the next show() starts anew.
/// </summary>
public abstract class UIBase : MonoBehaviour
{
    public string prefabName;
    public UICreator creator = new UICreator();
    /// <summary>
    /// The getter last initialised; a different getter, such as a new one after hide, is
    /// initialised again.
    /// </summary>
    private MonoBehaviour initedGetter;

    public virtual void show()
    {
        if (internalGetUIGetter() == null)
        {
            internalCreateUI();
        }
        if (internalGetUIGetter() != initedGetter)
        {
            initedGetter = internalGetUIGetter();
            onInternalUIInit();
        }
        showImp();
    }

    public virtual void hide()
    {
        hideImp();
        // The object is hidden before its UI is destroyed, and the getter reference is then
        // cleared so show() creates a new one.
        creator.destroyUI();
        internalSetUIGetterNull();
    }

    public virtual void showImp()
    {
        gameObject.SetActive(true);
    }

    public virtual void hideImp()
    {
        gameObject.SetActive(false);
    }

    protected virtual void internalCreateUI()
    {
    }

    protected virtual MonoBehaviour internalGetUIGetter()
    {
        return null;
    }

    protected virtual void internalSetUIGetterNull()
    {
    }

    protected virtual void onInternalUIInit()
    {
        // true includes inactive children, so buttons hidden at first also get handlers.
        MyButton[] buttons = internalGetUIGetter().gameObject.GetComponentsInChildren<MyButton>(true);
        for (int i = 0; i < buttons.Length; i++)
        {
            registerButtonEvent(buttons[i]);
        }
    }

    protected virtual void registerButtonEvent(MyButton bt)
    {
        bt.registerButtonDownEvent(onButtonDown);
        bt.registerButtonUpEvent(onButtonUp);
        bt.registerButtonClickEvent(onButtonClick);
    }

    public virtual void onButtonDown(MyButton bt)
    {
    }

    public virtual void onButtonUp(MyButton bt)
    {
    }

    public virtual void onButtonClick(MyButton bt)
    {
    }

    public static void AddBtnDelegateEvent(GameObject go, UIEventListener.VoidDelegate method)
    {
        UIEventListener.Get(go).onClick += method;
    }

    public static void RemoveBtnDelegateEvent(GameObject go, UIEventListener.VoidDelegate method)
    {
        UIEventListener.Get(go).onClick -= method;
    }
}
