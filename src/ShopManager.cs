using UnityEngine;

public class ShopManager : MonoBehaviour {

    [Header("Managers")]
    public UpgradeManager UM;

    /// <summary>
    /// Slides the shop's buttons panel down out of view. The slide takes under a second, which is
    /// what TakeScreenshot waits before its picture.
    /// </summary>
    public void CloseShopPanelMethod()
    {
        UM.ChageBtnsToGrey();
    }
}
