using UnityEngine;

/// <summary>
/// Setting play shows the frames once on the SpriteRenderer, then gives back the first sprite and
/// turns play off.
/// </summary>
public class MAnimationOnce : MonoBehaviour {
	public Sprite[] frames;
	const float frameTime = 0.05f;
	public bool play;

	Sprite restSprite;
	float elapsed;

	void Update () {
		if (!play) return;
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		if (elapsed == 0) restSprite = sprite.sprite;
		int frame = (int)(elapsed / frameTime);
		elapsed += Time.deltaTime;
		if (frame < frames.Length) {
			sprite.sprite = frames[frame];
		} else {
			sprite.sprite = restSprite;
			elapsed = 0;
			play = false;
		}
	}
}
