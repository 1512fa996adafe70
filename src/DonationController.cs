/*
 * Switches between the home panel and the in-app purchase panel, activating one and hiding the
 * other.
 */
using UnityEngine;

public class DonationController : MonoBehaviour
{
    public GameObject HomePanel;
    public GameObject IAPPanel;

    public void DonationEnable()
    {
        HomePanel.SetActive(false);
        IAPPanel.SetActive(true);
    }

    public void DonationDisable()
    {
        IAPPanel.SetActive(false);
        HomePanel.SetActive(true);
    }
}
