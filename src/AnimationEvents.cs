/*
 * Receives animation event callbacks for a building walkthrough. ShowLayer toggles the building
 * layers and overlays, while openDoors and animReload pass work on to other components.
 * FPSFovChange swaps walk speed and field of view between indoor and outdoor values. audioState
 * starts a fade of the mixer's outdoorVol parameter, and Update advances that fade each frame
 * until duration has elapsed.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityStandardAssets.Characters.FirstPerson;


public class AnimationEvents : MonoBehaviour
{
    [Header ("Warstwy budynku")]
    public GameObject[] warstwy;
    [Header("Nakładki")]
    public GameObject nakladkiPietro;
    public GameObject nakladkiParter;

    [Header("Enter Door Animation")]
    public GameObject[] doorsToOpen;

    [Header("Outdoor Audio Sources")]
    public AudioMixer audioMaster;
    public float duration = 2.0f;

    /// <summary>
    /// Marks a fade in progress; Update returns immediately while this is false.
    /// </summary>
    private bool _turnOn;
    /// <summary>
    /// Picks the fade target: 0 dB when true, -80 dB when false.
    /// </summary>
    private bool _stateOn;
    private float _startTime;
    /// <summary>
    /// Read from the mixer when a fade starts, so each fade begins wherever the previous one left
    /// off, even mid-fade.
    /// </summary>
    private float _startVolume;

    [Header("FPS Camera Field of view")]
    public Camera FPSCamera;
    public FOVChanger FOVScript;

    public AnimationEnabler playerManager;
    public int animNumber;
    public bool _animationIsPlaying;

    [Header("FPS Controller Speed")]
    public FirstPersonController FPSController;

    /// <summary>
    /// Lower ids show more: 0 shows all three warstwy, 1 shows [1] and [2] plus nakladkiPietro, 2
    /// shows only [2] plus nakladkiParter, and any other id hides all five objects. warstwy needs
    /// at least three entries.
    /// </summary>
    public void ShowLayer(int id)
    {
        warstwy[0].SetActive(id==0);

        warstwy[1].SetActive(id==0 || id==1);
        warstwy[2].SetActive(id==0 || id==1 || id==2);

        nakladkiPietro.SetActive(id==1);
        nakladkiParter.SetActive(id==2);
    }

    public void animReload()
    {
        // Passes this object's animNumber so playerManager reloads that particular animation.
        playerManager.reloadAnim(animNumber);
    }

    public void openDoors(int doorNumber)
    {
        // doorNumber indexes doorsToOpen, and the chosen object must carry a Wyzwalacz component.
        doorsToOpen[doorNumber].GetComponent<Wyzwalacz>().OpenFromAnim();
    }

    /// <summary>
    /// Any string other than "disable" fades in. Each call fades from the current volume.
    /// </summary>
    public void audioState(string state)
    {
        if(state == "disable")
        {
            _stateOn = false;
        } else
        {
            _stateOn = true;
        }

        audioMaster.GetFloat("outdoorVol", out _startVolume);
        _turnOn = true;
        // Update measures fade progress from this moment.
        _startTime = Time.time;
    }

    void Update()
    {
        if (!_turnOn)
        {
            return;
        }

        float timeSinceStarted = Time.time - _startTime;
        // Example: with duration 2 and one second elapsed this is 0.5, so a fade-in starting from
        // -80 writes -40.
        float percentageComplete = timeSinceStarted / duration;
        float value;
        if(!_stateOn)
        {
            // Mathf.Lerp clamps the fraction at 1, so frames past the end land exactly on the
            // target.
            value = Mathf.Lerp(_startVolume, -80f, percentageComplete);
        } else
        {
            value = Mathf.Lerp(_startVolume, 0f, percentageComplete);
        }
        
        audioMaster.SetFloat("outdoorVol", value);

        // The target volume has already been written this frame before the fade is switched off.
        if (percentageComplete >= 1f)
        {
            _turnOn = false;
        }
    }

    public void FPSFovChange(string direction)
    {
        // Any value other than "enter" applies the outdoor settings.
        if(direction == "enter")
        {
            // Both speed fields get the same value from FOVScript.
            FPSController.m_WalkSpeed = FOVScript.insideSpeed;
            FPSController.m_deltaWalkSpeed = FOVScript.insideSpeed;
            FPSCamera.fieldOfView = FOVScript.targetFOV;
            FOVScript.location = "indoor";
        }
        else
        {
            FPSController.m_WalkSpeed = FOVScript.outsideSpeed;
            FPSController.m_deltaWalkSpeed = FOVScript.outsideSpeed;
            FPSCamera.fieldOfView = FOVScript.startFOV;
            FOVScript.location = "outdoor";
        }
    }
}
