/*
 * Animation event that ends the intro: enables the orbit camera, shows the top menu bar, removes
 * this object and fades out the skip button.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimationStartEvents : MonoBehaviour
{
    public GameObject orbitControler;

    public GameObject skipButton;

    public Animator topMenuBar;

    public void cameraTurnOn()
    {
        orbitControler.SetActive(true);
        topMenuBar.SetTrigger("show");
        // Destroy takes effect at frame end, so the skip button lines below still run.
        Destroy(gameObject);
        skipButton.GetComponent<FadeOutIn>().fadeDelay = 0;
        skipButton.GetComponent<FadeOutIn>().fadeDuration = 0.5f;
        skipButton.GetComponent<FadeOutIn>().RunFade(false);
    }
}
