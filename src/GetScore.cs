using UnityEngine;
using UnityEngine.UI;

public class GetScore : MonoBehaviour {
    [SerializeField]   
    Text TextRenderer;
    [SerializeField]
    Score scoreObj;
    string value;
	// Use this for initialization
	void Start () {
        // Overwrites any inspector value with the Text on this same object, so that component must
        // be present.
        TextRenderer = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
        // Cast to int, so the shown score is whole seconds survived.
        value = "Your score: " + scoreObj.GetScore();
        TextRenderer.text = value;
	}
}
