/*
 * Backs one cart tile on the cart-selection screen. A cart counts as owned when the PlayerPrefs
 * string "coaster" plus cartIndx equals "unlock". Start shows or hides the lock image from that
 * key. When the cart is selected, CheckIndx tells the shared CoasterSlection instance which cart
 * is current, sets the continue button's alpha, and picks which buy, share and video buttons to
 * show. It then stores cartIndx as the cart to continue with.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadCurrentCart : MonoBehaviour
{
	/// <summary>
	/// currentCart is passed to CoasterSlection.CheckCurrentIndx, while cartIndx builds the
	/// PlayerPrefs key and picks the button set. The two fields are set independently.
	/// </summary>
	public int currentCart;
	public int cartIndx;
	public GameObject lockImg;


	void Start ()
	{
		// Any value other than exactly "unlock", including a missing key, leaves the lock image
		// showing.
		if (PlayerPrefs.GetString ("coaster" + cartIndx) == "unlock") {
			lockImg.SetActive (false);
			print ("unlock num+++ " + cartIndx);
		} else {
			lockImg.SetActive (true);
		}
		Debug.Log (PlayerPrefs.GetString ("coaster2"));
	}

	public void CheckIndx ()
	{  
		CoasterSlection._instance.CheckCurrentIndx (currentCart);
		if (PlayerPrefs.GetString ("coaster" + cartIndx) == "unlock") {
			// An owned cart brings the continue button to full opacity over 0.2 s, ignoring the
			// time scale.
			CoasterSlection._instance.continueBtn.GetComponent<Image> ().CrossFadeAlpha (1, 0.2f, true);
			// Cart 1 never offers buy, share or video buttons, and the same block appears again in
			// the locked branch.
			if (cartIndx == 1) {
				CoasterSlection._instance.buyBtn.SetActive (false);
				CoasterSlection._instance.shareBtn.SetActive (false);
				CoasterSlection._instance.watchVideoBtn.SetActive (false);
				CoasterSlection._instance.watchVideoBtn2.SetActive (false);
				CoasterSlection._instance.watchVideoBtn3.SetActive (false);
				CoasterSlection._instance.watchVideoBtn4.SetActive (false);
				CoasterSlection._instance.watchVideoBtn5.SetActive (false);
				CoasterSlection._instance.watchVideoBtn6.SetActive (false);
			} else if (cartIndx == 2 && PlayerPrefs.GetString ("coaster2") != "unlock") {
				FalseAll ();
				CoasterSlection._instance.buyBtn.SetActive (true);
				CoasterSlection._instance.watchVideoBtn2.SetActive (true);
			} else if (cartIndx == 3 && PlayerPrefs.GetString ("coaster3") != "unlock") {
				FalseAll ();
				CoasterSlection._instance.buyBtn.SetActive (true);
				CoasterSlection._instance.watchVideoBtn3.SetActive (true);
			} else if (cartIndx == 4 && PlayerPrefs.GetString ("coaster4") != "unlock") {
				FalseAll ();
				CoasterSlection._instance.buyBtn.SetActive (true);
				CoasterSlection._instance.watchVideoBtn4.SetActive (true);
			} else if (cartIndx == 5 && PlayerPrefs.GetString ("coaster5") != "unlock") {
				FalseAll ();
				CoasterSlection._instance.buyBtn.SetActive (true);
				CoasterSlection._instance.watchVideoBtn5.SetActive (true);
			} else if (cartIndx == 6 && PlayerPrefs.GetString ("coaster6") != "unlock") {
				FalseAll ();
				CoasterSlection._instance.buyBtn.SetActive (true);
				CoasterSlection._instance.watchVideoBtn6.SetActive (true);
			} else {
				CoasterSlection._instance.shareBtn.SetActive (false);
				CoasterSlection._instance.buyBtn.SetActive (false);
				CoasterSlection._instance.watchVideoBtn.SetActive (false);
				CoasterSlection._instance.watchVideoBtn2.SetActive (false);
				CoasterSlection._instance.watchVideoBtn3.SetActive (false);
				CoasterSlection._instance.watchVideoBtn4.SetActive (false);
				CoasterSlection._instance.watchVideoBtn5.SetActive (false);
				CoasterSlection._instance.watchVideoBtn6.SetActive (false);
			}

		} else {
			// A locked cart dims the continue button to 0.4 alpha rather than hiding it.
			CoasterSlection._instance.continueBtn.GetComponent<Image> ().CrossFadeAlpha (0.4f, 0.2f, true);


			if (cartIndx == 1) {
				CoasterSlection._instance.buyBtn.SetActive (false);
				CoasterSlection._instance.shareBtn.SetActive (false);
				CoasterSlection._instance.watchVideoBtn.SetActive (false);
				CoasterSlection._instance.watchVideoBtn2.SetActive (false);
				CoasterSlection._instance.watchVideoBtn3.SetActive (false);
				CoasterSlection._instance.watchVideoBtn4.SetActive (false);
				CoasterSlection._instance.watchVideoBtn5.SetActive (false);
				CoasterSlection._instance.watchVideoBtn6.SetActive (false);
			} else if (cartIndx == 2 && PlayerPrefs.GetString ("coaster2") != "unlock") {
				FalseAll ();
				CoasterSlection._instance.buyBtn.SetActive (true);
				CoasterSlection._instance.watchVideoBtn2.SetActive (true);
			} else if (cartIndx == 3 && PlayerPrefs.GetString ("coaster3") != "unlock") {
				FalseAll ();
				CoasterSlection._instance.buyBtn.SetActive (true);
				CoasterSlection._instance.watchVideoBtn3.SetActive (true);
			} else if (cartIndx == 4 && PlayerPrefs.GetString ("coaster4") != "unlock") {
				FalseAll ();
				CoasterSlection._instance.buyBtn.SetActive (true);
				CoasterSlection._instance.watchVideoBtn4.SetActive (true);
			} else if (cartIndx == 5 && PlayerPrefs.GetString ("coaster5") != "unlock") {
				FalseAll ();
				CoasterSlection._instance.buyBtn.SetActive (true);
				CoasterSlection._instance.watchVideoBtn5.SetActive (true);
			} else if (cartIndx == 6 && PlayerPrefs.GetString ("coaster6") != "unlock") {
				FalseAll ();
				CoasterSlection._instance.buyBtn.SetActive (true);
				CoasterSlection._instance.watchVideoBtn6.SetActive (true);
			} else {
				CoasterSlection._instance.shareBtn.SetActive (false);
				CoasterSlection._instance.buyBtn.SetActive (true);
				CoasterSlection._instance.watchVideoBtn.SetActive (false);
				CoasterSlection._instance.watchVideoBtn2.SetActive (false);
				CoasterSlection._instance.watchVideoBtn3.SetActive (false);
				CoasterSlection._instance.watchVideoBtn4.SetActive (false);
				CoasterSlection._instance.watchVideoBtn5.SetActive (false);
				CoasterSlection._instance.watchVideoBtn6.SetActive (false);
			}
		}
		// Stored after the buttons are set, whether or not the cart is owned.
		CoasterSlection._instance.continueIndx = cartIndx;

	}

	/// <summary>
	/// Hides only the six video buttons and leaves buy and share for the caller to set.
	/// </summary>
	public void FalseAll ()
	{
		CoasterSlection._instance.watchVideoBtn.SetActive (false);
		CoasterSlection._instance.watchVideoBtn2.SetActive (false);
		CoasterSlection._instance.watchVideoBtn3.SetActive (false);
		CoasterSlection._instance.watchVideoBtn4.SetActive (false);
		CoasterSlection._instance.watchVideoBtn5.SetActive (false);
		CoasterSlection._instance.watchVideoBtn6.SetActive (false);
	}
}
