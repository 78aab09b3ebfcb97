/*
 * On Start, puts a Fury SDK save-file handler into the save system and initialises the platform
 * with platformSettings unless an SDK already exists. Static helpers sign in and show the
 * achievements UI.
 */
using FuryStudios.FurySDK;
using FuryStudios.FurySDK.Settings;
using UnityEngine;

namespace FuryStudios
{
  public sealed class PlatformManager : MonoBehaviour
  {
    [SerializeField] private PlatformSettings platformSettings;
    [SerializeField] private PlatformSettings demoSettings;

    private void Start()
    {
      AC.SaveSystem.SaveFileHandler = new SaveFileHandler_FurySdk();
      if (Platform.SDK == null)
      {
        Platform.Init(platformSettings);
      }
    }

    public static IAsyncRequest SignIn()
    {
      return Platform.SDK.SignIn(SignInOptions.SignIn);
    }

    public static void ShowAchievementsUI()
    {
      // Showing needs a signed-in user; otherwise a sign-in starts, unless one is running, and the
      // UI is retried on completion.
      if (!TryShowAchievementsUI() && !Platform.SDK.IsUserSigningIn)
      {
        SignIn().OnComplete += () => TryShowAchievementsUI();
      }
    }

    private static bool TryShowAchievementsUI()
    {
      if (Platform.SDK.User != null)
      {
        Platform.SDK.ShowAchievementsUI();
        return true;
      }
      else
      {
        return false;
      }
    }
  }
}
