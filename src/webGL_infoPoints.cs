/*
 * Shows an info icon in the scene that opens a dialog panel of product and company details when
 * clicked, and pauses a running camera animation until the panel is closed. MouseDown calls Setup
 * to build the panel from panelTemp under layer. CloseWindow closes it and starts DestroyPanel,
 * which removes the panel only after its close animation. The killed flag ties these together:
 * Setup clears it and DestroyPanel sets it again, so only one panel is open at a time. While the
 * icon is visible, Rotate and Scale run on timers to turn it to the current camera and size it by
 * distance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MaterialUI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[RequireComponent(typeof(EventTrigger), typeof(Collider), typeof(SpriteRenderer))]
public class webGL_infoPoints : MonoBehaviour {

    public GameObject panelTemp;
    public GameObject layer;
    private GameObject panel;
    private Text[] texts;
    private Image[] images;
    private Button[] buttons;
    /// <summary>
    /// Dialog component of the current panel; CloseWindow, BackgroundClick and DestroyPanel read
    /// it, so they depend on Setup having run first.
    /// </summary>
    private DialogBoxConfig windowConfig;

	[Header("Product and company info")]
	public string productName;
	[Header("Product and company info")]
	public string productType;
	[Header("Product and company info")]
	public string productDetails;
	[Header("Product and company info")]
	public string companyName;
	[Header("Product and company info")]
	public string companyAdress;
	[Header("Product and company info")]
	public string companyPhone;
	[Header("Product and company info")]
	public string companyPhoneTwo;
	[Header("Product and company info")]
	public string companyPhoneTwoPrefix;
	[Header("Product and company info")]
	public string companyFax;
	[Header("Product and company info")]
	public string companyEmail;
	[Header("Product and company info")]
	public string companyWebsite;
	[Header("Product and company info")]
	public string companyWebsiteTwo;
	[Header("Product and company info")]
	public string companyFacebook;
	public Sprite productImage1;
	public Sprite productImage2;
	public Sprite productImage3;
	public Sprite companyLogo;

	public Sprite info_normal;
	public Sprite info_hover;

	public AnimationEnabler playerManager;
	public ModeManagerSelection modeManager;

	public Option iconRotation;
	public Option iconScale;
	public float iconScaleMaxFactor;
	public float iconScaleMinFactor;
	public float area;

	public float rotateDelay;
	public float scaleDelay;
	Transform t_this;
	Transform t_camera;
	SpriteRenderer r_renderer;
	Vector3 startingScale;
	public CameraChecker camCheckerScript;

	/// <summary>
	/// True while no panel exists; it starts true so the first click can build one.
	/// </summary>
	private bool killed = true;

	void Start () {
		t_this = GetComponent<Transform>();
		startingScale = t_this.localScale;
		r_renderer = GetComponent<SpriteRenderer>();
		GetComponent<Collider>().isTrigger = true;	
	}

	void Setup() {
		panel = (GameObject)Instantiate(panelTemp);
		killed = false;
		if (panel) {
			panel.transform.SetParent(layer.transform, false);
			panel.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			windowConfig = panel.GetComponent<DialogBoxConfig>();
			// The panel's Awake and Start are called by hand so it is ready to Open in the same
			// frame it was created.
			windowConfig.Awake();
			windowConfig.Start();
			windowConfig.modeManager = modeManager;

			texts = panel.GetComponentsInChildren<Text>();
            images = panel.GetComponentsInChildren<Image>();
			buttons = panel.GetComponentsInChildren<Button>();
			// Buttons are chosen by their position in the panel's hierarchy: the first is the
			// background and the last is the close button.
			buttons[0].onClick.AddListener(BackgroundClick);
			buttons[buttons.Length - 1].onClick.AddListener(CloseWindow);

			// Text and image indices are fixed positions in the order GetComponentsInChildren
			// returns, so reordering the panel prefab's children changes which field lands in
			// which element.
			texts[13].text = productName;
			texts[2].text = productDetails;
			AssignItems(productType, texts[0]); // productType
			AssignItems(companyName, texts[4]); // companyName
			AssignItems(companyAdress, texts[5]); // companyAdress
			AssignItems(companyPhone, texts[6], "Tel. "); // companyPhone
			AssignItems(companyPhoneTwo, texts[7], companyPhoneTwoPrefix); // companyPhoneTwo
			AssignItems(companyFax, texts[8], "Fax: "); // companyFax
			AssignItems(companyEmail, texts[9]); // companyEmail
			AssignItems(companyWebsite, texts[10]); // companyWebsite
			AssignItems(companyWebsiteTwo, texts[11]); // companyWebsiteTwo
			AssignItems(companyFacebook, texts[12]); // companyFacebook
			AssignItems(productImage1, images[5]); // productImage1
			AssignItems(productImage2, images[6]); // productImage2
			AssignItems(productImage3, images[7]); // productImage3
			AssignItems(companyLogo, images[10]); // companyLogo

			windowConfig.Open();
		}
	}

	void AssignItems(string source, Text target) {
		// An empty value hides the text's parent, so the whole row with its label disappears, not
		// only the text.
		if (string.IsNullOrEmpty(source)) target.transform.parent.gameObject.SetActive(false);
		else target.text = source;
	}
	void AssignItems(string source, Text target, string prefix) {
		if (string.IsNullOrEmpty(source)) target.transform.parent.gameObject.SetActive(false);
		else target.text = prefix + source;
	}
	void AssignItems(Sprite source, Image target) {
		if (source == null) target.gameObject.SetActive(false);
		else target.sprite = source;
	}	

	public void MouseDown() {
		// A click while a panel is open, or still closing, does not build a second one, nor
		// pause the animation or set the hover icon.
		if (!panelTemp || !killed) {
			return;
		}
		Setup();

		// A camera animation is paused by disabling its animator only when it is playing in
		// animation mode; CloseWindow re-enables it under the same check.
		if (playerManager.animatedCameras[playerManager.currentCameraAnimation]._animationIsPlaying && playerManager._inAnimationMode) {
			playerManager.compAnimator[playerManager.currentCameraAnimation].enabled = false;
		}

		r_renderer.sprite = info_hover;
	}

	private void CloseWindow() {
		windowConfig.Close();
        // The panel is destroyed only after the close animation has had time to play, and killed
        // stays false until then.
        StartCoroutine("DestroyPanel");

		if (playerManager.animatedCameras[playerManager.currentCameraAnimation]._animationIsPlaying && playerManager._inAnimationMode) {
			playerManager.compAnimator[playerManager.currentCameraAnimation].enabled = true;
		}

		r_renderer.sprite = info_normal;
	}

	private void BackgroundClick() {
		if (windowConfig.canClickBackgroundToCancel)
			CloseWindow();
	}

	IEnumerator DestroyPanel() {
		yield return new WaitForSeconds(windowConfig.animationDuration);
		Destroy(panel);
		killed = true;
	}

	void OnBecameVisible() {
        if (iconRotation == Option.Enabled)
		    InvokeRepeating("Rotate", 0f, rotateDelay);
        if (iconScale == Option.Enabled)
		    InvokeRepeating("Scale", 0f, scaleDelay);
	}

	void OnBecameInvisible() {
		CancelInvoke();
	}


	void Rotate() {
		t_this.LookAt(camCheckerScript.currentCameraTransform);
	}

	void Scale() {
		float distance = Vector3.Distance(camCheckerScript.currentCameraTransform.position, t_this.position);
		// The factor grows with distance: with area 10 and the camera 25 units away it is 2.5, and
		// with a max factor of 2 it is clamped to 2, so the icon is twice its starting scale.
		float scale = Mathf.Clamp(distance / area, iconScaleMinFactor, iconScaleMaxFactor);
		t_this.localScale = startingScale*scale;	
	}

}
