/*
 * Writes the application version into the attached Text at start, in the editor too, and replaces
 * any serialized currentVersion.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
[ExecuteInEditMode]
public class versionChecker : MonoBehaviour {
	
	[SerializeField] public string currentVersion;
	
	Text versionText;
	
	void Start () {
		versionText = GetComponent<Text>(); 
		
		currentVersion = Application.version;
		versionText.text = currentVersion;
	}

}
