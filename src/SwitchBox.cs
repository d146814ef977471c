/*
 * Runs in both edit and play mode to draw a multi-option switch as a cursor RectTransform sliding
 * across its parent. Setting value stores the choice in Settings and fires OnValueChanged. Update
 * then sees that the drawn value lags behind and animates the cursor; in the editor it snaps
 * immediately.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[ExecuteAlways]
public class SwitchBox : MonoBehaviour
{
    [System.Serializable]
    public class UnityEventInt : UnityEvent<int> { }

    [SerializeField] int _value;
    public int value { 
        get
        {
            return _value;
        }
        set
        {
            // Assigning the current value does nothing, so repeated assignments neither re-save
            // nor re-fire the event.
            if (_value != value)
            {
                _value = value;
                Settings.SetBool("enableSecondScreenDisplay", value == 1, true);
                OnValueChanged.Invoke(value);
            }
        }
    }
    public RectTransform cursor;
    public UnityEventInt OnValueChanged;

    public int optionCount = 2;
    int previousValue;
    private float delta;

    void Start()
    {
        SetValueFeedbackEditor();
        // With no stored value yet (a fresh settings file, or the editor, where Settings has not
        // woken), the serialized value stays.
        if (Settings.instance != null && Settings.Exists("enableSecondScreenDisplay"))
            value = Settings.GetBool("enableSecondScreenDisplay") ? 1 : 0;
    }

    void Update()
    {
        if (!Application.isPlaying)
        {
            SetValueFeedbackEditor();
            return;
        }
        
        if(previousValue != _value)
        {
            // Cancels any unfinished slide, so the new one starts from the current delta.
            StopAllCoroutines();
            StartCoroutine(MoveFeedBack(_value));
        }
    }

    public void ToggleValue()
    {
        Debug.Log("Value toggled !");
        // Wraps around: with two options, 1 goes back to 0.
        this.value = (this.value + 1) % this.optionCount;
    }

    IEnumerator MoveFeedBack(int value)
    {
        // Maps the option index onto 0 to 1: index 1 of 2 options gives 1, and index 1 of 3 gives
        // 0.5.
        yield return MoveFeedBack(optionCount <= 0 ? 0f : value / (optionCount - 1f));
    }

    IEnumerator MoveFeedBack(float toDelta)
    {
        var startDelta = delta;
        // A full sweep takes 0.1 seconds, scaled by distance. A zero distance finishes at once and
        // just records the value.
        var duration = 0.1f * Mathf.Abs(toDelta - startDelta);
        var time = 0f;

        if (duration == 0f)
        {
            previousValue = _value;
            yield break;
        }

        while (time <= duration)
        {
            delta = Mathf.Lerp(startDelta, toDelta, time / duration);
            SetValueFeedback(delta);
            yield return new WaitForEndOfFrame();
            time += Time.deltaTime;
        }
        delta = toDelta;
        SetValueFeedback(delta);

        previousValue = _value;
    }

    private void SetValueFeedbackEditor()
    {
        delta = optionCount <= 0 ? 0f : _value / (optionCount - 1f);
        SetValueFeedback(delta);
        previousValue = _value;
    }

    private void SetValueFeedback(float deltaPosition)
    {
        // The cursor is 1/optionCount of the parent's width, and the left anchor is scaled so that
        // delta 1 puts its right edge at 1. With two options, delta 1 gives anchors from 0.5 to 1.
        var sDelta = deltaPosition * ((optionCount-1f) / optionCount);
        cursor.anchorMin = new Vector2(sDelta, 0f);
        cursor.anchorMax = new Vector2(sDelta + 1f / optionCount, 1f);
        cursor.anchoredPosition = Vector2.zero;
        cursor.sizeDelta = Vector2.zero;
    }
}
