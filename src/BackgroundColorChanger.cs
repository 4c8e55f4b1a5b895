/*
 * Picks a random color pack for the background sprite, steering away from the pack used last time,
 * then a random color from inside that pack.
 */
using UnityEngine;

public class BackgroundColorChanger : MonoBehaviour {

    [System.Serializable]
    public class ColorPack {
        public Color[] colors;
    }

    SpriteRenderer backgroundSprite;
    public ColorPack[] colors;

    int lastColorIndex;

	void Awake () {
		backgroundSprite = GetComponent<SpriteRenderer>();
	}

	public void ChangeBackgroundColor(){
        int rand = Random.Range(0, colors.Length);
        // A roll that repeats the previous pack moves to the next pack, wrapping around: with
        // packs 0 to 2, a last pick of 2 and a roll of 2 gives 0. Because lastColorIndex starts at
        // 0, the first call skips pack 0 whenever there are two or more packs.
        if(rand == lastColorIndex)
            rand = (rand + 1) % colors.Length;
        lastColorIndex = rand;
        backgroundSprite.color = colors[rand].colors[Random.Range(0, colors[rand].colors.Length)];
	}
}
