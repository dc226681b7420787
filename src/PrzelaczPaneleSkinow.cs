/*
 * Toggles between the ball-skin and shirt-skin tabs, starting on the ball tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrzelaczPaneleSkinow : MonoBehaviour
{
	public GameObject skinyPilka;
	public Text skinyPilkaText;
	public Image skinyPilkaImage;
	public GameObject skinyTshirt;
	public Text skinyTshirtText;
	public Image skinyTshirtImage;
	public Color aktywnyImage;
	public Color aktywnyText;
	public Color nieAktywnyImage;
	public Color nieAktywnyText;

	private void Start()
	{
		WlaczPilka(true);
	}

	/// <summary>
	/// Passing true shows the ball panel and gives its header the active colours, while the shirt
	/// header gets the inactive ones; false does the reverse.
	/// </summary>
	public void WlaczPilka(bool tak)
	{
		skinyPilka.SetActive(tak);
		skinyTshirt.SetActive(!tak);

		if(tak)
        {
			skinyPilkaText.color = aktywnyText;
			skinyPilkaImage.color = aktywnyImage;
			skinyTshirtText.color = nieAktywnyText;
			skinyTshirtImage.color = nieAktywnyImage;

			return;
		}
		skinyPilkaText.color = nieAktywnyText;
		skinyPilkaImage.color = nieAktywnyImage;
		skinyTshirtText.color = aktywnyText;
		skinyTshirtImage.color = aktywnyImage;
	}
}
