using UnityEngine;

public class PlayButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    // Sine on X and cosine on Y, 5 radians per second and amplitude 0.02, give a gentle
	    // breathing pulse between 0.98 and 1.02.
	    float xScaleAnim = 1f + 0.02f * Mathf.Sin(5f *Time.time);
        float yScaleAnim = 1f + 0.02f * Mathf.Cos(5f * Time.time);
        this.transform.localScale = new Vector3(xScaleAnim, yScaleAnim, 1);
    }
}
