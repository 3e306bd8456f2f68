/*
 * Plays the purchase and shop-panel sounds through AudioSources that must be assigned before
 * either method is called.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

    [Header("Sounds")]
    public AudioSource PurchaseUpgradeSound;
    public AudioSource OpenShopPanelSound;

    public void PlayPurchaseUpgradeSound()
    {
        PurchaseUpgradeSound.Play();
    }

    public void PlayOpenShopPanelSound()
    {
        OpenShopPanelSound.Play();
    }
}
