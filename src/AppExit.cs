/*
 * Wraps Application.Quit in a public method so a UI event can close the application.
 */
using UnityEngine;

public class AppExit : MonoBehaviour
{
    public void CloseApp()
    {
    	Application.Quit();
    }
}
