using UnityEngine;
using UnityEngine.UI;

public class ScroolViewLimitSpring : MonoBehaviour {
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update (){

        // Every frame, local x is kept within -104 to 180, and z is reset to 0.
        if (transform.localPosition.x < -104f)
        {
            
            transform.localPosition = new Vector3(-104f, transform.localPosition.y, 0);

        }
        else if (transform.localPosition.x > 180)
        {
            transform.localPosition = new Vector3(180f, transform.localPosition.y, 0);
        }

    }
}
