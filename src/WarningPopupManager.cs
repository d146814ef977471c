/*
 * Every frame, shows or hides a left-foot and a right-foot warning canvas to match the shared game
 * manager's too-high-pressure checks for each foot.
 */
using UnityEngine;

public class WarningPopupManager : MonoBehaviour
{
    [SerializeField] private Canvas leftPopup;
    [SerializeField] private Canvas rightPopup;

    // Update is called once per frame
    void Update()
    {
        // The check runs again every frame with no stored state, so each popup follows the latest
        // result at once; GameManager.Instance must already exist.
        if (GameManager.Instance.FeetPressure.TooHighPressureCurrentLeftFootDetectionWithConfidenceInterval())
        {
            leftPopup.gameObject.SetActive(true);
        }
        else
        {
            leftPopup.gameObject.SetActive(false);
        }

        if (GameManager.Instance.FeetPressure.TooHighPressureCurrentRightFootDetectionWithConfidenceInterval())
        {
            rightPopup.gameObject.SetActive(true);
        }
        else
        {
            rightPopup.gameObject.SetActive(false);
        }
    }
}
