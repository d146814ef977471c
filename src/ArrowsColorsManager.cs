/*
 * Every frame, recolours the arrow of the active foot from the feet-pressure checks and resets the
 * other arrow to the default material, so the idle arrow never keeps stale feedback.
 */
using UnityEngine;

public class ArrowsColorsManager : MonoBehaviour
{
    void Update()
    {
        if (Singleton<GameManager>.Instance.FootDirection.CurrentFootDirection == FootDirection.LEFT)
        {
            // The left arrow is judged only by the left-foot checks.
            ArrowChangeColors(
                Singleton<LevelDatas>.Instance.LeftArrow,
                Singleton<GameManager>.Instance.FeetPressure.CurrentLeftPressureIsInConfidenceInterval(),
                Singleton<GameManager>.Instance.FeetPressure.TooHighPressureCurrentLeftFootDetectionWithConfidenceInterval()
            );
            Singleton<LevelDatas>.Instance.RightArrow.GetComponent<MeshRenderer>().material = Singleton<LevelDatas>.Instance.DefaultColor;
        }
        else
        {
            ArrowChangeColors(
                Singleton<LevelDatas>.Instance.RightArrow,
                Singleton<GameManager>.Instance.FeetPressure.CurrentRightPressureIsInConfidenceInterval(),
                Singleton<GameManager>.Instance.FeetPressure.TooHighPressureCurrentRightFootDetectionWithConfidenceInterval()
            );
            Singleton<LevelDatas>.Instance.LeftArrow.GetComponent<MeshRenderer>().material = Singleton<LevelDatas>.Instance.DefaultColor;

        }
    }

    private void ArrowChangeColors(GameObject currentArrow, bool isInInterval, bool tooHigh)
    {
        // The in-interval result takes precedence over too-high. A pressure that is neither in the
        // interval nor too high gets the under-value material.
        if (isInInterval)
        {
            currentArrow.GetComponent<MeshRenderer>().material = Singleton<LevelDatas>.Instance.IsInIntervalColor;
        }
        else if (tooHigh)
        {
            currentArrow.GetComponent<MeshRenderer>().material = Singleton<LevelDatas>.Instance.TooHighColor;
        }
        else
        {
            currentArrow.GetComponent<MeshRenderer>().material = Singleton<LevelDatas>.Instance.UnderValueColor;
        }
    }
}
