/*
 * Makes a UILabel pulse by easing its alpha toward 0 until it drops under 0.1, then toward 1 until
 * it passes 0.9.
 */
using UnityEngine;

public class label_effect : MonoBehaviour {

    private UILabel label;

    private float alpha;
    private bool change_alpha = true;
    [SerializeField]private float speed = 2f;
	void Start () {
        label = transform.GetComponent<UILabel>();
	}
	
	void Update () {

        Loop_effect();

	}

    void Loop_effect(){

        alpha = label.alpha;
       if(alpha < 0.1)
        {
            change_alpha = false;
        }else
            if (alpha > 0.9)
        {
            change_alpha = true;
        }
       if(change_alpha)
        {
            // Lerp with speed times deltaTime covers that fraction of the remaining gap each
            // frame: speed 2 at 60 fps moves about 3.3 percent.
            label.alpha = Mathf.Lerp(alpha,0f,speed* Time.deltaTime);
        }else
        {
            label.alpha = Mathf.Lerp(alpha, 1f, speed * Time.deltaTime);
        }
    }
}
