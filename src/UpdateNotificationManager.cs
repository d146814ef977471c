/*
 * Shows a pop-up once per software version. It uses a lock file named after the version, next to
 * the data folder, as the marker that the pop-up was already shown.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

using System.IO;

public class UpdateNotificationManager : MonoBehaviour
{
    public GameObject NotificationPopUp;
    public SoftwareInformations softwareInformations;

    private string NotificationLockPath;

    private void Start()
    {
        if (softwareInformations == null)
        {
            Debug.LogError("MainMenu GameObject was not linked", gameObject);
            NotificationPopUp.SetActive(false);
            return;
        }

        // Get if lock file exists
        NotificationLockPath = Application.dataPath + "/../" + softwareInformations.softwareVersion + ".lock";
        
        // If the lock file exists, the pop-up was already shown for this version.
        if (File.Exists(NotificationLockPath))
        {
            NotificationPopUp.SetActive(false);
        }
        else
        {
            NotificationPopUp.SetActive(true);
            // This empty file is only a marker, so the next start hides the pop-up.
            File.WriteAllText(NotificationLockPath, "");
        }
    }
}
