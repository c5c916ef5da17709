// Stand-in for 2D Toolkit: its sprites and texts draw nothing; they keep what they would show
// (colour, clip, committed text) for the player's show.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
	public Vector3 scale = new Vector3(1f, 1f, 1f);
}

public class tk2dAnimatedSprite : tk2dSprite {
	public float clipLength = 0.5f;
	public string clipName;
	double end = -1;

	public bool Playing { get { return Engine.time < end; } }

	public void Play (string name) {
		clipName = name;
		end = Engine.time + clipLength;
	}
}

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";

	// What the mesh shows: the text as of the last Commit.
	public string shownText { get; private set; } = "";

	public void Commit () { shownText = text; }
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public string clipName;

	public void Play (string name) { clipName = name; }
}
