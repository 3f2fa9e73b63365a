/*
 * A component that, on Awake, turns each direct child whose name maps to a UIObject subclass into
 * a wrapped widget. The widgets are stored by child name for GetWidget. Awake also adds a callback
 * component whose click and drag events reach the virtual OnEventClick and OnDrag, which
 * subclasses override along with InitData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIObjectListItem : MonoBehaviour
{
    protected virtual void Awake()
    {
        _callBack = gameObject.AddComponent<UICallbackBase>();
        _callBack.onClick = OnEventClick;
        _callBack.onDrag = OnDrag;

        _widgets = new Dictionary<String, UIObject>();
        CreateWidgets();
    }

    protected virtual void Start()
    {

    }

    virtual protected void OnDestroy()
    {
        _callBack = null;
        _widgets = null;
    }

    protected virtual void OnEventClick()
    {

    }

    protected virtual void OnDrag(Vector2 delta)
    {

    }

    /// <summary>
    /// An unknown name logs an error, pauses the editor and returns null; a widget of another type
    /// also gives null through the as cast.
    /// </summary>
    protected T GetWidget<T>(string widgetName) where T : UIObject
    {
        if (!_widgets.ContainsKey(widgetName))
        {
            Debug.LogError(widgetName + " is invalid");
            Debug.Break();
            return null;
        }

        return _widgets[widgetName] as T;
    }

    /// <summary>
    /// Stops at the first widget that cannot be built, leaving later children unregistered; two
    /// children with the same wrapped name make Dictionary.Add throw.
    /// </summary>
    private void CreateWidgets()
    {
        foreach (Transform child in this.transform)
        {
            String name = child.name;
            Type type = GetWidgetType(name);
            if (null == type)
            {
                continue;
            }
            UIObject widget = CreateWidget(name, child.gameObject, type);
            if (null == widget)
            {
                Debug.LogError("null == widget");
                Debug.Break();
                return;
            }
            _widgets.Add(name, widget);
        }

    }

    private UIObject CreateWidget(string name, GameObject widgetObject, Type type)
    {
        // Passes the name, the object and a null parent, so the type needs a public (string,
        // GameObject, UIBase) constructor.
        UIObject widget = (UIObject)Activator.CreateInstance(type, name, widgetObject, null);
        widget.InitUI();
        return widget;
    }

    private Type GetWidgetType(string widgetName)
    {
        // A child named "Sprite_Icon" resolves to UIObjectSprite in the global namespace, while a
        // name without an underscore, such as "Label", is looked up as UI.UIObjectLabel.
        String[] names = widgetName.Split('_');
        if (1 < names.Length)
        {
            return Type.GetType("UIObject" + names[0]);
        }
        return Type.GetType("UI.UIObject" + widgetName);

    }

    public virtual void InitData(object o)
    {

    }

    private UICallbackBase _callBack;
    private Dictionary<String, UIObject> _widgets;
}
