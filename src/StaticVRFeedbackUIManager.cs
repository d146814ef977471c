/*
 * Each frame, draws a vertical gauge for each foot. A confidence band is centred on that foot's
 * maximum pressure with a total height of ConfidenceInterval, a too-high zone sits above the band
 * and an under-pressure zone below it, and an arrow and a label sit at the current pressure.
 * Pressures are treated as fractions of the gauge height and clamped to 0–1 before they become
 * anchors.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaticVRFeedbackUIManager : MonoBehaviour
{
    [Header("Left Side")]
    [SerializeField] private GameObject leftUnderPressure;
    [SerializeField] private GameObject leftTooHighPressure;
    [SerializeField] private GameObject leftConfidenceIntervalPressure;
    [SerializeField] private GameObject leftArrow;
    [SerializeField] private GameObject leftTextPosition;
    [SerializeField] private Text leftTextValue;

    [Header("Right Side")]
    [SerializeField] private GameObject rightUnderPressure;
    [SerializeField] private GameObject rightTooHighPressure;
    [SerializeField] private GameObject rightConfidenceIntervalPressure;
    [SerializeField] private GameObject rightArrow;
    [SerializeField] private GameObject rightTextPosition;
    [SerializeField] private Text rightTextValue;

    /// <summary>
    /// Scratch anchors shared by the setters: each one reads an anchor, changes only y and writes
    /// it back, so the x anchors from the layout are kept.
    /// </summary>
    private Vector2 anchorMin;
    private Vector2 anchorMax;

    private void Update()
    {
        SetConfidenceIntervalAnchors(leftConfidenceIntervalPressure, Singleton<Variables>.Instance.MaxLeftFootPressure);
        SetTooHighAnchors(leftTooHighPressure, Singleton<Variables>.Instance.MaxLeftFootPressure);
        SetUnderPressureAnchors(leftUnderPressure, Singleton<Variables>.Instance.MaxLeftFootPressure);
        // The arrow and the label get the same height, so the text follows the arrow.
        SetAnchorsPositions(leftArrow, Singleton<GameManager>.Instance.FeetPressure.CurrentLeftFootPressure);
        SetAnchorsPositions(leftTextPosition, Singleton<GameManager>.Instance.FeetPressure.CurrentLeftFootPressure);
        SetTextValue(leftTextValue, Singleton<GameManager>.Instance.FeetPressure.CurrentLeftFootPressure);

        SetConfidenceIntervalAnchors(rightConfidenceIntervalPressure, Singleton<Variables>.Instance.MaxRightFootPressure);
        SetTooHighAnchors(rightTooHighPressure, Singleton<Variables>.Instance.MaxRightFootPressure);
        SetUnderPressureAnchors(rightUnderPressure, Singleton<Variables>.Instance.MaxRightFootPressure);
        SetAnchorsPositions(rightArrow, Singleton<GameManager>.Instance.FeetPressure.CurrentRightFootPressure);
        SetAnchorsPositions(rightTextPosition, Singleton<GameManager>.Instance.FeetPressure.CurrentRightFootPressure);
        SetTextValue(rightTextValue, Singleton<GameManager>.Instance.FeetPressure.CurrentRightFootPressure);
    }

    private void SetConfidenceIntervalAnchors(GameObject obj, float maxPressure)
    {
        // With maxPressure 0.6 and ConfidenceInterval 0.2 the band spans 0.5 to 0.7; with
        // maxPressure 0.95 the top clamps to 1 instead of 1.05.
        anchorMin = obj.GetComponent<RectTransform>().anchorMin; anchorMin.y = Mathf.Clamp(maxPressure - Singleton<Variables>.Instance.ConfidenceInterval / 2, 0, 1);
        obj.GetComponent<RectTransform>().anchorMin = anchorMin;
        anchorMax = obj.GetComponent<RectTransform>().anchorMax; anchorMax.y = Mathf.Clamp(maxPressure + Singleton<Variables>.Instance.ConfidenceInterval / 2, 0, 1);
        obj.GetComponent<RectTransform>().anchorMax = anchorMax;
    }
    private void SetTooHighAnchors(GameObject obj, float maxPressure)
    {
        // Only the bottom moves, to the band's upper edge; the top anchor stays where the layout
        // put it.
        anchorMin = obj.GetComponent<RectTransform>().anchorMin; anchorMin.y = Mathf.Clamp(maxPressure + Singleton<Variables>.Instance.ConfidenceInterval / 2, 0, 1);
        obj.GetComponent<RectTransform>().anchorMin = anchorMin;
    }
    private void SetUnderPressureAnchors(GameObject obj, float maxPressure)
    {
        // Only the top moves, to the band's lower edge, so this zone ends where the band begins.
        anchorMax = obj.GetComponent<RectTransform>().anchorMax; anchorMax.y = Mathf.Clamp(maxPressure - Singleton<Variables>.Instance.ConfidenceInterval / 2, 0, 1);
        obj.GetComponent<RectTransform>().anchorMax = anchorMax;
    }
    private void SetAnchorsPositions(GameObject obj, float pressure)
    {
        // Giving min and max the same y pins the element at one height; a pressure of 0.42 places
        // it 42% of the way up its parent.
        anchorMin = obj.GetComponent<RectTransform>().anchorMin; anchorMin.y = Mathf.Clamp(pressure, 0, 1);
        obj.GetComponent<RectTransform>().anchorMin = anchorMin;
        anchorMax = obj.GetComponent<RectTransform>().anchorMax; anchorMax.y = Mathf.Clamp(pressure, 0, 1);
        obj.GetComponent<RectTransform>().anchorMax = anchorMax;
    }
    private void SetTextValue(Text text, float pressure)
    {
        // The value is not clamped here, so 0.42 shows "42%" and 1.3 shows "130%" while the arrow
        // stays at the top.
        text.text = (pressure * 100).ToString("0") + "%";
    }
}
