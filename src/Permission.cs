/*
 * Takes a screenshot and shares it through ShareAPI with localized title and message, but only
 * once the write-external-storage permission is held. AskWritePermission shares at once when
 * NativeActivity already reports the permission, and otherwise requests it. The answer arrives
 * later through NativeActivity's static events, which are subscribed in OnEnable and removed in
 * OnDisable, so the component must still be enabled when the answer comes. A grant shares the
 * screenshot; a denial, plain or permanent, opens a localized error pop-up instead.
 */
using Services.API;
using UnityEngine;

/// <summary>
/// Asks for the storage permission that sharing a screenshot needs, and shares once granted.
/// </summary>
public class Permission : MonoBehaviour
{
    public static Permission Instance;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    private void OnEnable()
    {
        NativeActivity.OnPermissionGranted += OnPermissionGranted;
        NativeActivity.OnPermissionDenied += OnPermissionDenied;
        NativeActivity.OnPermissionDeniedForever += OnPermissionDenied;
    }

    private void OnDisable()
    {
        NativeActivity.OnPermissionGranted -= OnPermissionGranted;
        NativeActivity.OnPermissionDenied -= OnPermissionDenied;
        NativeActivity.OnPermissionDeniedForever -= OnPermissionDenied;
    }

    public void AskWritePermission()
    {
        if (NativeActivity.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
        {
            Share();
        }
        else
        {
            NativeActivity.RequestPermission(AndroidPermission.WRITE_EXTERNAL_STORAGE);
        }
    }

    private void OnPermissionGranted(string permission)
    {
        Share();
    }

    private void OnPermissionDenied(string permission)
    {
        Notification.Instance.OpenPopUp(Localize.Instance.GetTextValue("error"), Localize.Instance.GetTextValue("permission_denied"), Notification.TYPE.ERROR);
    }

    private void Share()
    {
        ShareAPI.ShareImage(Localize.Instance.GetTextValue("share_title"), Localize.Instance.GetTextValue("share_message"), ScreenCapture.CaptureScreenshotAsTexture());
    }
}
