/*
 * Slides a UI element left and right by moving its anchors as a looping hint animation, keeping
 * its width.
 */
using UnityEngine;


public class Tutorial : MonoBehaviour
{
    public RectTransform rt;

    bool lewo;
    float pozX = 0.5f;

    float szerX;
    float min = 0.2f;
    float max = 0.8f;

    float predkosc = 0.5f;
	private void Start()
	{
        szerX = (rt.anchorMax.x - rt.anchorMin.x);
        // Lowering max by the width keeps the right edge at 0.8. Example: a width of 0.1 gives the
        // left edge a range of 0.2 to 0.7.
        max -= szerX;

        rt.anchorMin = new Vector3(pozX, rt.anchorMin.y);
        rt.anchorMax = new Vector3(pozX + szerX, rt.anchorMax.y);
    }
	void Update ()
    {
		if(pozX>=max)
        {
            lewo = true;
        }
        if(pozX <= min)
        {
            lewo = false;
        }

        if(lewo)
        {
            // Moving 0.5 anchor units per second, a 0.5-wide range takes about one second per
            // sweep.
            pozX -= Time.deltaTime*predkosc;
        }
        else
        {
            pozX += Time.deltaTime * predkosc;
        }

        rt.anchorMin = new Vector3(pozX, rt.anchorMin.y);
        rt.anchorMax = new Vector3(pozX+szerX, rt.anchorMax.y);
	}
}
