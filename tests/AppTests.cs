using System.Collections.Generic;
using MaterialUI;
using SmartLocalization;
using SmartLocalization.Editor;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class AppTests : SceneTest
{
	[Fact]
	public void CloseAppAndEmailReachTheDevice()
	{
		int quits = 0;
		Application.quitting += () => quits++;
		GameObject go = new GameObject("Menu", typeof(AppExit), typeof(Email));
		go.GetComponent<AppExit>().CloseApp();
		Assert.Equal(1, quits);
		go.GetComponent<Email>().SendEmail();
		// Only the prefix is compared. In it, spaces are encoded as %20 and the line break as
		// %0D%0A.
		Assert.StartsWith("mailto:me@example.com?subject=My%20Subject&body=My%20Body%0D%0AFull%20of", Application.openedURL);
	}

	/// <summary>
	/// Flags are set before SetActive(true) and a 0.1-second step, so the checker sees them when it
	/// runs. getBundleID is always on, and the version case uses the URLOpener on the same object.
	/// </summary>
	static Text AppInfo(bool year, bool name, bool version)
	{
		GameObject go = Make("Info", typeof(Text), typeof(URLOpener), typeof(AppInfoChecker));
		go.GetComponent<Text>().text = "©";
		AppInfoChecker a = go.GetComponent<AppInfoChecker>();
		(a.getYear, a.getAppName, a.getAppVersion, a.getBundleID) = (year, name, version, true);
		go.SetActive(true);
		Engine.Step(0.1f);
		return go.GetComponent<Text>();
	}

	[Fact]
	public void AppInfoAndVersionFillTheirTexts()
	{
		(Application.companyName, Application.productName, Application.version, Application.bundleIdentifier) = ("Firm", "Tour", "1.2", "com.firm.tour");
		// With Firm and Tour set, the year flag alone gives "© " plus the current year, and year
		// with name gives "Firm Tour". Name with version gives "1.2", and the opener then builds
		// the store URL from the bundle identifier.
		Assert.Equal("© " + System.DateTime.Now.Year, AppInfo(true, false, false).text);
		Assert.Equal("Firm Tour", AppInfo(true, true, false).text);
		Text text = AppInfo(false, true, true);
		Assert.Equal("1.2", text.text);
		text.GetComponent<URLOpener>().OpenURL();
		Assert.Equal("market://details?id=com.firm.tour", Application.openedURL);
		versionChecker v = new GameObject("Version").AddComponent<versionChecker>();
		Engine.Step(0.1f);
		Assert.Equal(("1.2", "1.2"), (v.GetComponent<Text>().text, v.currentVersion));
	}

	/// <summary>
	/// Four calls leave the icon hidden. The fifth, with doneTutorial at 1, shows the icon at alpha
	/// 1 and writes 0, and Steps(6) with the 0.5-second fadeDuration brings alpha to 0. With
	/// doneTutorial now 0, five more calls leave the icon hidden.
	/// </summary>
	[Fact]
	public void EveryFifthCallResetsADoneTutorial()
	{
		resetTutorial r = new GameObject("Logo").AddComponent<resetTutorial>();
		r.resetIcon = Make("Icon", typeof(FadeOutIn));
		r.resetIcon.GetComponent<FadeOutIn>().fadeDuration = 0.5f;
		PlayerPrefs.SetInt("doneTutorial", 1);
		for (int i = 0; i < 4; i++)
			r.ResetTutorial();
		Assert.False(r.resetIcon.activeSelf);
		r.ResetTutorial();
		Assert.True(r.resetIcon.activeSelf && r.resetIcon.GetComponent<CanvasGroup>().alpha == 1);
		Assert.Equal(0, PlayerPrefs.GetInt("doneTutorial"));
		Steps(6);
		Assert.Equal(0, r.resetIcon.GetComponent<CanvasGroup>().alpha);
		r.resetIcon.SetActive(false);
		for (int i = 0; i < 5; i++)
			r.ResetTutorial();
		Assert.False(r.resetIcon.activeSelf);
	}

	[Fact]
	public void MuteSoundTogglesSnapshots()
	{
		DisableMusicAndSound d = new GameObject("Sound").AddComponent<DisableMusicAndSound>();
		(d.muted, d.normal, d.duration) = (new AudioMixerSnapshot(), new AudioMixerSnapshot(), 2);
		d.muteSound();
		// Calls alternate. The first goes to muted over duration 2, the second goes back to normal
		// over 0.5, and the third goes to muted again. Each is read from the last pair recorded on
		// the stub snapshot.
		Assert.Equal((d.muted, 2f), AudioMixerSnapshot.lastTransition);
		d.muteSound();
		Assert.Equal((d.normal, 0.5f), AudioMixerSnapshot.lastTransition);
		d.muteSound();
		Assert.Same(d.muted, AudioMixerSnapshot.lastTransition.snapshot);
	}

	/// <summary>
	/// Under "de", the image has no entry and gets a null sprite, item 0 becomes "Gehen", and the
	/// unselected box shows the default "Wählen". After selecting item 0, switching to "pl" gives
	/// the pl sprite, "Wybierz" as defaultItem and "Spacer" as the shown text. Once the
	/// LocalizedImage is destroyed and a step has run, a further language change no longer touches
	/// the sprite.
	/// </summary>
	[Fact]
	public void LocalizedImageAndSelectionBoxFollowTheLanguage()
	{
		LanguageManager.Instance.ChangeLanguage("de", new Dictionary<string, string> { ["a"] = "Gehen", ["d"] = "Wählen" });
		Sprite pl = new Sprite();
		GameObject go = Make("Flag", typeof(LocalizedImage), typeof(LocalizedTextSelectionBox));
		go.GetComponent<LocalizedImage>().language = new[] { new LanguagesOptions { languageCode = "pl", languageSprite = pl }, new LanguagesOptions { languageCode = "en" } };
		SelectionBoxConfig box = go.GetComponent<SelectionBoxConfig>();
		(box.listItems, box.listLocalization, box.defaultLocalization, box.selectedText) = (new string[1], new[] { "a" }, "d", go.AddComponent<Text>());
		go.SetActive(true);
		Engine.Step(0.1f);
		Assert.Equal(((Sprite)null, "Gehen", "Wählen"), (go.GetComponent<Image>().sprite, box.listItems[0], box.selectedText.text));
		box.currentSelection = 0;
		LanguageManager.Instance.ChangeLanguage("pl", new Dictionary<string, string> { ["a"] = "Spacer", ["d"] = "Wybierz" });
		Assert.Equal((pl, "Wybierz", "Spacer"), (go.GetComponent<Image>().sprite, box.defaultItem, box.selectedText.text));
		Object.Destroy(go.GetComponent<LocalizedImage>());
		Engine.Step(0.1f);
		LanguageManager.Instance.ChangeLanguage("en", new Dictionary<string, string>());
		Assert.Same(pl, go.GetComponent<Image>().sprite);
	}

	/// <summary>
	/// Passing false skips restoring the world position, so each child keeps a zero local position
	/// under its parent.
	/// </summary>
	static GameObject Child(GameObject parent, string name, params System.Type[] components)
	{
		var go = new GameObject(name, components);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>
	/// The template has a background button, 14 rows each holding a Text, 11 images and a close
	/// button, so component arrays follow that child order. A second MouseDown while open adds no
	/// second panel. Row 13 gets the product name, row 6 gets "Tel. 123", and row 5 is hidden.
	/// Image 5 gets productImage1 and image 6 is hidden. The background button cannot close the
	/// panel because canClickBackgroundToCancel is false. After Close and another press, the panel
	/// is inactive, the camera animator is back on, and the panel is destroyed after one step
	/// beyond Steps(4).
	/// </summary>
	[Fact]
	public void InfoPointOpensOneFilledDialogAndClosesIt()
	{
		GameObject template = new GameObject("Dialog", typeof(RectTransform), typeof(DialogBoxConfig));
		template.GetComponent<DialogBoxConfig>().canClickBackgroundToCancel = false;
		Child(template, "Background", typeof(Button));
		for (int i = 0; i < 14; i++)
			Child(Child(template, "Row " + i), "Text", typeof(Text));
		for (int i = 0; i < 11; i++)
			Child(template, "Image " + i, typeof(Image));
		Child(template, "Close", typeof(Button));

		GameObject go = Make("Info", typeof(webGL_infoPoints));
		webGL_infoPoints p = go.GetComponent<webGL_infoPoints>();
		(p.panelTemp, p.layer, p.productName, p.companyPhone, p.productImage1, p.info_normal, p.info_hover) =
			(template, new GameObject("Layer"), "Chair", "123", new Sprite(), new Sprite(), new Sprite());
		p.playerManager = Player(1);
		Animator cam = p.playerManager.compAnimator[0];
		p.playerManager.animButtonPress(0);
		go.SetActive(true);
		Engine.Step(0.1f);

		p.MouseDown();
		p.MouseDown();
		Assert.Equal(1, p.layer.transform.childCount);
		GameObject panel = p.layer.transform.GetChild(0).gameObject;
		Text[] texts = panel.GetComponentsInChildren<Text>(true);
		Image[] images = panel.GetComponentsInChildren<Image>(true);
		Assert.True(panel.activeSelf && !cam.enabled && go.GetComponent<SpriteRenderer>().sprite == p.info_hover);
		Assert.Equal(("Chair", "Tel. 123", false, true), (texts[13].text, texts[6].text, texts[5].transform.parent.gameObject.activeSelf, texts[6].transform.parent.gameObject.activeSelf));
		Assert.Equal((p.productImage1, false), (images[5].sprite, images[6].gameObject.activeSelf));

		Button[] buttons = panel.GetComponentsInChildren<Button>();
		buttons[0].onClick.Invoke();
		Assert.True(panel.activeSelf);
		buttons[1].onClick.Invoke();
		p.MouseDown();
		Assert.True(!panel.activeSelf && cam.enabled && go.GetComponent<SpriteRenderer>().sprite == p.info_normal);
		Steps(4);
		Assert.True(panel);
		Engine.Step(0.1f);
		Assert.False(panel);
	}

	/// <summary>
	/// The icon turns to face the camera: yaw 180 for a camera at z -8, and 270 for a camera at x
	/// -40. The scales fit distance divided by area, clamped to the factors: 8 / 10 gives 0.8, and
	/// 40 / 10 gives 4, capped at 1.5. After OnBecameInvisible, a camera 5 away would give 0.5, but
	/// the scale stays 1.5.
	/// </summary>
	[Fact]
	public void VisibleInfoPointTurnsToAndScalesWithTheCamera()
	{
		GameObject go = Make("Info", typeof(webGL_infoPoints));
		webGL_infoPoints p = go.GetComponent<webGL_infoPoints>();
		(p.rotateDelay, p.scaleDelay, p.area, p.iconScaleMinFactor, p.iconScaleMaxFactor) = (0.2f, 0.2f, 10, 0.5f, 1.5f);
		p.camCheckerScript = new GameObject("Checker").AddComponent<CameraChecker>();
		Transform cam = new GameObject("Camera", typeof(Camera)).transform;
		cam.position = new Vector3(0, 0, -8);
		go.SetActive(true);
		Engine.Step(0.1f);
		Send(go, "OnBecameVisible");
		Engine.Step(0.1f);
		Assert.Equal(("(0.00, 180.00, 0.00)", 0.8f), (go.transform.eulerAngles.ToString(), go.transform.localScale.x));
		cam.position = new Vector3(-40, 0, 0);
		Steps(2);
		Assert.Equal(("(0.00, 270.00, 0.00)", 1.5f), (go.transform.eulerAngles.ToString(), go.transform.localScale.x));
		Send(go, "OnBecameInvisible");
		cam.position = new Vector3(0, 0, 5);
		Steps(3);
		Assert.Equal(1.5f, go.transform.localScale.x);
	}
}
