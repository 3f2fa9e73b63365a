/*
 * Wraps a slider component. The constructor attaches a slider callback component, and InitUI
 * subscribes that callback's OnSliderChange to the slider's change event. The remaining properties
 * pass straight through to the slider and throw if no slider was found.
 */
using System;
using UnityEngine;

public class UIObjectSlider : UIObject
{
    public UIObjectSlider(string name, GameObject gameObject, UIBase parent)
        : base(name, gameObject)
    {
        _callback = gameObject.AddComponent<UICallbackSlider>();
        _callback.UIObject = this;
        _parent = parent;
    }

    public override void InitUI()
    {
        base.InitUI();

        _slider = Object.GetComponent<UISlider>();
        // Without a slider component nothing is subscribed, and the pass-through properties below
        // fail.
        if (_slider != null)
        {
            UICallbackSlider callback = this.GetCallback<UICallbackSlider>();
            EventDelegate eventdel = new EventDelegate(callback.OnSliderChange);
            eventdel.target = callback;//幹了個reference, 可能機會造成memory leak
            _slider.onChange.Add(eventdel);
        }
    }

    protected override void DeInitUI()
    {
        // Drops the slider reference before the base teardown; the change subscription is not
        // removed here.
        _slider = null;

        base.DeInitUI();
    }

    public UICallbackSlider CallbackSlider
    {
        get { return (UICallbackSlider)_callback; }
    }

    public UISlider Slider
    {
        get { return _slider; }
    }

    public float Value
    {
        get { return _slider.value; }
        set { _slider.value = value; }
    }

    public int Step
    {
        get { return _slider.numberOfSteps; }
        set { _slider.numberOfSteps = value; }
    }

    public Transform Foreground
    {
        // Reads the transform of the slider's foreground widget.
        get { return _slider.foregroundWidget.transform; }
    }

    public Transform Thumb
    {
        get { return _slider.thumb; }
        set { _slider.thumb = value; }
    }

    protected UISlider _slider;
}
