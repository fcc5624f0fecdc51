/*
 * Drives the shop screen: on start it logs a shop visit, fills the price labels from the IAP
 * listener's products and the pack amounts from GameConstants. Update keeps retrying prices until
 * products arrive and turns off every purchase button once energy is infinite. Purchases go to the
 * listener. A confirmation shows a toaster and a popup that fades in, blocks the store, then fades
 * out and turns the store back on, while a failure shows a connection-lost popup.
 */
using System.Collections;
using Project.Constants;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class StoreController : MonoBehaviour
{
    public Button StarterPackButton;
    public Button VeteranPackButton;
    public Button InfiniteEnergyButton;
    public CanvasGroup PopupCanvas;
    public CanvasGroup StoreCanvas;
    public CanvasGroup ConnectionLostCanvas;

    public Animator ToasterAnimator;

    private Text _toasterText;

    /// <summary>
    /// Set once a non-empty product list has been applied; until then Update retries every frame.
    /// </summary>
    private bool _pricesUpdated;

    private void Start()
    {
        EventManager.Instance.SendShopAccessedEvent();

        UpdatePrices();

        // Found in the animator's hierarchy; ShowConfirmation writes the amount gained into it.
        _toasterText = ToasterAnimator.GetComponentInChildren<Text>();

        StarterPackButton.transform.Find("TicketsAmount").GetComponentInChildren<Text>().text =
            GameConstants.EnergyPack1Amount.ToString();
        VeteranPackButton.transform.Find("TicketsAmount").GetComponentInChildren<Text>().text =
            GameConstants.EnergyPack2Amount.ToString();
    }

    private void Update()
    {
        if (!_pricesUpdated)
        {
            UpdatePrices();
        }

        // Checked every frame, so the buttons turn off as soon as infinite energy is granted.
        if (EnergyManager.Instance.EnergyData.IsInfinite)
        {
            StarterPackButton.interactable = false;
            VeteranPackButton.interactable = false;
            InfiniteEnergyButton.interactable = false;
        }
    }

    public void Purchase(string id)
    {
        UnityIAPStoreListener.Instance.Purchase(id);
    }

    public void UpdatePrices()
    {
        var products = UnityIAPStoreListener.Instance.GetProducts();

        // An empty list leaves the flag false, so the next Update tries again.
        if (products.Length == 0)
        {
            return;
        }

        foreach (var product in products)
        {
            // Products not available to purchase keep their current label, and unknown ids are
            // ignored.
            if (product.availableToPurchase)
            {
                switch (product.definition.id)
                {
                    case "StarterEnergyPack":
                        StarterPackButton.transform.Find("Price").GetComponent<Text>().text =
                            product.metadata.localizedPriceString;
                        break;
                    case "VeteranEnergyPack":
                        VeteranPackButton.transform.Find("Price").GetComponent<Text>().text =
                            product.metadata.localizedPriceString;
                        break;
                    case "InfiniteEnergyPack":
                        InfiniteEnergyButton.transform.Find("Price").GetComponent<Text>().text =
                            product.metadata.localizedPriceString;
                        break;
                }
            }
        }
        _pricesUpdated = true;
    }

    public void ShowFailedPopup()
    {
        StartCoroutine(ShowConnectionLostPopUp());
    }

    private IEnumerator ShowConnectionLostPopUp()
    {
        var fadeDuration = .3f;

        yield return StartCoroutine(CanvasFade.Fade(ConnectionLostCanvas, 0, 1, fadeDuration));

        // The popup takes input only after its fade finishes, and the store beneath stops
        // receiving clicks.
        ConnectionLostCanvas.interactable = true;
        ConnectionLostCanvas.blocksRaycasts = true;
        StoreCanvas.interactable = false;
        StoreCanvas.blocksRaycasts = false;
    }

    public void ShowConfirmation(string itemPurchased)
    {
        switch (itemPurchased)
        {
            case "StarterEnergyPack":
                _toasterText.text = "+" + GameConstants.EnergyPack1Amount;
                ToasterAnimator.SetTrigger("Up");
                break;
            case "VeteranEnergyPack":
                _toasterText.text = "+" + GameConstants.EnergyPack2Amount;
                ToasterAnimator.SetTrigger("Up");
                break;
            case "InfiniteEnergyPack":
                // The infinite pack clears the text and does not trigger the toaster.
                _toasterText.text = string.Empty;
                break;
        }
        StartCoroutine(ShowPopup());
    }

    private IEnumerator ShowPopup()
    {
        var fadeDuration = 0.3f;

        yield return StartCoroutine(CanvasFade.Fade(PopupCanvas, 0, 1, fadeDuration));

        PopupCanvas.interactable = true;
        PopupCanvas.blocksRaycasts = true;
        StoreCanvas.interactable = false;
        StoreCanvas.blocksRaycasts = false;

        // From purchase to a usable store again takes about 0.3 s fade in, 1.2 s hold, 0.3 s fade
        // out and 0.3 s pause, 2.1 s in all.
        yield return new WaitForSeconds(1.2f);

        StartCoroutine(HidePopup());
    }

    private IEnumerator HidePopup()
    {
        var fadeDuration = 0.3f;

        yield return StartCoroutine(CanvasFade.Fade(PopupCanvas, 1, 0, fadeDuration));

        PopupCanvas.interactable = false;
        PopupCanvas.blocksRaycasts = false;

        yield return new WaitForSeconds(.3f);

        StoreCanvas.interactable = true;
        StoreCanvas.blocksRaycasts = true;
    }
}
