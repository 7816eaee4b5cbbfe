using UnityEngine;
using AC;

public class TextScrollRandomizer : MonoBehaviour {

	public AudioClip[] syllables;

	private int currentSyllable;
	private Char thisChar;

	// Use this for initialization
	void Start () {
		thisChar = GetComponent<Char>();
		// With no syllables, the component removes itself.
		if(syllables.Length<1) Destroy(this);
	}
	
	// Update is called once per frame
	void Update () {
		if(thisChar.isTalking) {
			// A new random clip is picked every frame while talking.
			currentSyllable = Random.Range(0, syllables.Length);
			thisChar.textScrollClip = syllables[currentSyllable];
		}
	}
}
