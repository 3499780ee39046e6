using UnityEngine;

public class AlertDialogManager : MonoBehaviour
{
	public delegate void OnClickEvent ();

	public static event OnClickEvent AlertDialogConfirmButtonClicked;
	public static event OnClickEvent AlertDialogCancelButtonClicked;

	// set by the caller before the dialog is made
	public static string descriptionText;
	public static bool enableCloseButton;

	public UILabel descriptionLabel;
	public GameObject closeButton;

	void Start ()
	{
		descriptionLabel.text = descriptionText;
		closeButton.SetActive (enableCloseButton);
	}

	public void confirmButtonClicked ()
	{
		OnClickEvent confirmed = AlertDialogConfirmButtonClicked;
		closeDialog ();
		if (confirmed != null) {
			confirmed ();
		}
	}

	public void cancelButtonClicked ()
	{
		OnClickEvent cancelled = AlertDialogCancelButtonClicked;
		closeDialog ();
		if (cancelled != null) {
			cancelled ();
		}
	}

	// the listeners were for this dialog alone: a later dialog gets its own
	private void closeDialog ()
	{
		AlertDialogConfirmButtonClicked = null;
		AlertDialogCancelButtonClicked = null;
		Destroy (transform.root.gameObject);
	}
}
