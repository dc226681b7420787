/*
 * Drives the options animator with alternating values and collapses the option buttons when play
 * begins.
 */
using UnityEngine;

public class OpcjeOnOff : MonoBehaviour
{
    public Animator opcje;
    int wlacz = 1;
	public RectTransform[] buttony;
    /// <summary>
    /// Sends the current value and then flips it, so successive calls send 1, 2, 1, 2.
    /// </summary>
    public void WlaczOpcje()
    {
        opcje.SetInteger("Opcje", wlacz);
        if (wlacz == 1)
        {
            wlacz = 2;
        }
        else
        {
            wlacz = 1;
        }
    }
	public void ZacznijGre()
	{
		// Resets the toggle so the next open sends 1, and hides the buttons by scaling them to
		// zero.
		wlacz = 1;
		for (int i = 0; i < buttony.Length; i++)
		{
			buttony[i].localScale = Vector3.zero;
		}
	}
}
