/*
 * On start, registers a result callback and then asks the Android license manager to check the app
 * with the configured public key.
 */
using UnityEngine;

public class csLicense : MonoBehaviour
{
    void Start()
    {
        AN_LicenseManager.OnLicenseRequestResult += LicenseRequestResult;
        AN_LicenseManager.Instance.StartLicenseRequest(AndroidNativeSettings.Instance.base64EncodedPublicKey);
    }
    void LicenseRequestResult(AN_LicenseRequestResult result)
    {
    }

}
