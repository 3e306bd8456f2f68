using UnityEngine;

public class PluginsManager : MonoBehaviour {

    public static PluginsManager Instance;

    [Header("Managers")]
    public UpgradeManager UM;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Refreshes the upgrade buttons' ad styling after the coins change.
    /// </summary>
    public void UpdateAdsText()
    {
        UM.UpdateButtonsOnAd();
    }
}
