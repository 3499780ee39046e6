/*
 * Dialog shown at a match break with purchase options. Awake grows the dialog in, pauses the game
 * once the animation ends, and moves AdController to the half-summary ad state when a UI-tagged
 * object exists. A successful purchase unlocks the matching item and closes the dialog; destroying
 * the dialog always sets time back to 1.
 */
using UnityEngine;

public class RemoveBreakTimeVideoDialogListener : MonoBehaviour
{

    public GameObject alertBoxBody;


    void Awake()
    {



        iTween.ScaleFrom(alertBoxBody, iTween.Hash("x", 0, "y", 0, "z", 0, "Time", 0.6f, "ignoretimescale", true));
        // Invoke uses scaled time, so with time running the pause lands as the 0.6 s grow-in
        // finishes.
        Invoke("pauseGame", 0.6f);

        GameObject ui = GameObject.FindGameObjectWithTag("UI");
        if (ui != null)
        {
            AdConstants.currentState = AdConstants.States.OnHalfSummaryMenu;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
        }
    }

    void Start()
    {

    }

    void pauseGame()
    {
        Time.timeScale = 0.0f;
    }
    public void closeDialogButtonClicked()
    {
        Destroy(gameObject.transform.parent.gameObject);
    }

    public void confirmPurchaseButtonClicked()
    {
        if (gameObject.transform.parent.gameObject.name == "UnlimitedEnergyDialog(Clone)")
        {
        }
        else if (gameObject.transform.parent.gameObject.name == "RemoveAdsDialog(Clone)")
        {
        }
    }


    public void InappPurchaseSuccessfull(string itemKey)
    {
        Debug.Log("InAppSuccessfull KEY " + itemKey);

        // Both keys are tested independently; an unknown key unlocks nothing but still closes the
        // dialog.
        if (itemKey.Equals(GameConstants.INAPPKEY_UNLIMITED_ENERGY))
        {
            StoreItemsManagerScript.unlockUnlimitedEnergy();
        }

        if (itemKey.Equals(GameConstants.INAPPKEY_REMOVEADS))
        {
            StoreItemsManagerScript.turnOffAds();
        }

        Destroy(this.gameObject.transform.root.gameObject);
    }

    void OnDestroy()
    {
        // Runs however the dialog is removed, so the pause from Awake never outlives it.
        Time.timeScale = 1;
    }
}
