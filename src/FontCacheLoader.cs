/*
 * On load, fills every child Text with a string of letters, digits and punctuation, assigns each
 * font size from 10 to 199 in turn, and then destroys its own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class FontCacheLoader : MonoBehaviour {

	public Text[] fontsToLoad;

	void Awake () {

		fontsToLoad = GetComponentsInChildren<Text>();
		for (int i = 0; i < fontsToLoad.Length; i++) {
			fontsToLoad[i].text = "zxcvbnmlkjhgfdsaqwertyuiopQWERTYUIOPLKJHGFDSAZXCVBNM1234567890,./';[]=-_+";
			for (int y = 10; y < 200; y++) {
				fontsToLoad[i].fontSize = y;
			}
		}
		// Removes the whole object, children included, after every Text has been processed.
		Destroy(gameObject);
	}
}
