/*
 * At Start, fills this object's Text or URLOpener with application information, chosen by flags
 * set in the inspector.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class AppInfoChecker : MonoBehaviour
{
    public bool getYear;
    public bool getAppName;
    public bool getAppVersion;
    public bool getBundleID;

    // Start is called before the first frame update
    void Start()
    {
        // Checks run in order, so getAppName or getAppVersion overwrite the year appended here,
        // and getAppVersion overwrites the name.
        if(getYear)
        {
            Text myText = GetComponent<Text>();
            myText.text += " " + System.DateTime.Now.Year;
        }

        if(getAppName)
        {
            Text toBeChanged = GetComponent<Text>();
            toBeChanged.text = Application.companyName + " " + Application.productName;
        }

        if(getAppVersion)
        {
            Text toBeChanged = GetComponent<Text>();
            toBeChanged.text = Application.version;
        }

        if(getBundleID)
        {
            URLOpener url = GetComponent<URLOpener>();
            // Builds a store link from the bundle identifier for URLOpener to open.
            url.adresUrl = "market://details?id=" + Application.bundleIdentifier;
        }
    }
}
